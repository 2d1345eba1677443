/*
 * Only in the Select and Collection scenes, calls each listed effect's ParticleScaler with 0.3
 * times its particleScale, except any entry named 'Fire Mist', which is hidden and swapped for the
 * collection particles. In Collection every touched object moves to layer 10, and in Select one
 * named effect is repositioned.
 */
using UnityEngine;

public class SausageEffectController : MonoBehaviour {
	
	public GameObject[] particleList;
	public GameObject[] collectionParticleList;

	// Use this for initialization
	void Awake ()
	{
		if( Application.loadedLevelName == "Select" || Application.loadedLevelName == "Collection" )
		{
			for( int i = 0; i < particleList.Length; i++ )
			{
				ParticleScaler p = particleList[i].GetComponent<ParticleScaler>();
				if( particleList[i].name != "Fire Mist" )
				{
					p.ScaleLegacySystems( p.particleScale * 0.3f);
					p.ScaleShurikenSystems( p.particleScale * 0.3f);
				}
				else
				{
					particleList[i].SetActive( false );
					
					// This runs for each 'Fire Mist' entry, turning on every collection particle.
					for( int j = 0; j < collectionParticleList.Length; j++ )
					{
						collectionParticleList[j].SetActive( true );
						
						if( Application.loadedLevelName == "Collection")
						{
							collectionParticleList[j].layer = 10;
						}
					}
				}
				
				if( Application.loadedLevelName == "Collection")
				{
					particleList[i].layer = 10;
				}

				if( Application.loadedLevelName == "Select" && particleList[i].name == "WFXMR_Fire Natural Circle (No Smoke)" )
				{
					particleList[i].transform.localPosition = new Vector3( -0.33f, -2.14f, 1.0f );
				}
			}
		}
	}
}
