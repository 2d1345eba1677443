using UnityEngine;

public class NpcManager : MonoBehaviour
{
	float nextAttackTime;

	public PlayerInputManager playerInputManager;
	
	// Use this for initialization
	void Awake()
	{
		nextAttackTime = 0.0f;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( ManagerBase< BattleManager >.Instance.gameState != BattleManager.GameState.PLAY )
			return;

		nextAttackTime -= Time.deltaTime;
		if( nextAttackTime <= 0.0f )
		{
			// The computer attacks again after a random 2 to 4 seconds. With tapTime near zero
			// this gives a short jab unless Update has charged it.
			nextAttackTime = Random.Range( 2.0f, 4.0f );
			
			GetComponent< PlayerInputManager >().Action( );
		}
	}
}
