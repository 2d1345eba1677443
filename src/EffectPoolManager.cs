/*
 * Hands out the first inactive object in the HitEffect list; the caller must activate it to claim
 * it, and when every object is active it logs a warning and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectPoolManager : ManagerBase< EffectPoolManager >
{
	public enum EffectKind
	{
		HIT_EFFECT,
	}

	public List< GameObject > HitEffect;

	public override void Init( )
	{

	}

	public override void InitFinished()
	{

	}

	public GameObject GetEffectObject( EffectKind kind )
	{
		List< GameObject > pool = null;
		switch (kind)
		{
		case EffectKind.HIT_EFFECT:	pool = HitEffect;	break;
		}

		for( int i = 0; i < pool.Count; ++i )
		{
			if( pool[i].activeSelf == false )
				return pool[i];
		}

		Debug.LogWarning(kind + "のエフェクトが足りない");
		return null;
	}
}
