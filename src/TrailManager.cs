/*
 * ShowTrail turns on smoke and trail emission and schedules TrailEnd through Invoke to turn both
 * off 0.3 seconds later.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TrailManager : MonoBehaviour
{
	public SmokeTrail smokeTrail;
	public PigeonCoopToolkit.Effects.Trails.Trail trail;


	// フルチャージ時に残像出すのにつかうよ
	public void ShowTrail()
	{
		smokeTrail.Emit = true;
		trail.Emit = true;
		
		Invoke( "TrailEnd", 0.3f );
	}

	void TrailEnd()
	{
		smokeTrail.Emit = false;
		trail.Emit = false;
	}
}
