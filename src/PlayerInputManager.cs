/*
 * Runs one fighter: its HP, power gauge and attack state. SetSausage builds the player object and
 * sausage from the chosen sausage data and adds HitAttack to the hit body. While the press is held
 * Update charges power, and on release OnPress calls Action, which picks a jab or a charged swing
 * by hold time, stores the power as PrevPower and opens a short attack window. HitAttack reads
 * state, PrevPower and Attack from the attacker and calls Damage on the defender, which also sets
 * the round's result. In single-player mode the second fighter charges constantly and NpcManager
 * calls Action.
 */
using UnityEngine;

public class PlayerInputManager : MonoBehaviour
{
	public GameObject player;
	/// <summary>
	/// How long each attack state lasts: ChangeState starts this timer, Update returns to WAIT when
	/// it runs out, and HitAttack ignores hits in WAIT.
	/// </summary>
	const float ATTACKTIME = 0.3f;
	/// <summary>
	/// Hold-time limit: a tapTime at or below this makes Action jab, and above it Action swings
	/// with the charged power.
	/// </summary>
	const float FAKE_TIME = 0.5f;

	[SerializeField]
	private SausageData sausageData;
	
	[Header("現在のソーセージのデータ")]
	private float maxHp;
	[SerializeField]
	private float hp;
	
	
	[SerializeField]
	private float power;
	
	private float attack;

	private float swingPichValue;
	
	private int destroyCount;

	/// <summary>
	/// Power at the last Action, kept because Action then zeroes power; HitAttack scales damage and
	/// the defender's drain by it.
	/// </summary>
	private float prevPower;
	
	float tapTime;

	bool isTapDown;
	
	public PlayerKind playerKind;

	float nowAttackTime;
	
	public Vector3 playerPosition;

	public Vector3 attackDir;

	public Animation tutorialAnim;

	GameObject playerObj;
	
	Rigidbody tailRigid;

	Animator hand;

	TrailManager trailManager;
	
	GameObject sausage;

	/// <summary>
	/// Only ever set to true here, so the HP charge skill text shows once per component.
	/// </summary>
	bool isShowSkill;
	
	public enum State
	{
		WAIT      = 0,
		ATTACK1   = 1,
		ATTACK2   = 2,
		FULL_ATTACK
	}


	public float MaxHp
	{
		get
		{
			return maxHp;
		}
	}

	public float Hp
	{
		get
		{
			return hp;
		}
		set
		{
			hp = value;
		}
	}

	public float MaxPower
	{
		get
		{
			return sausageData.MaxPower;
		}
	}

	public float SwingPich
	{
		get
		{
			return sausageData.SwingPitch;
		}
	}

	public int DestroyCount
	{
		get
		{
			return sausageData.DestroyCount;
		}
	}
	

	/// <summary>
	/// Clamps at 0 from below only; charging in Update keeps power at or below MaxPower.
	/// </summary>
	public float Power
	{
		get
		{
			return power;
		}
		set
		{
			power = value;
			if( power < 0 )
				power = 0;
		}
	}

	public float Attack
	{
		get
		{
			return attack;
		}
	}

	public float PowerChargeSpeed
	{
		get
		{
			return sausageData.PowerChargeSpeed;
		}
	}

	public float PrevPower
	{
		get
		{
			return prevPower;
		}
	}

	public Animator Hand
	{
		get
		{
			return hand;
		}
	}

	public Rigidbody TailRigid
	{
		get
		{
			return tailRigid;
		}
	}
	
	State _state;
	public State state
	{
		get
		{
			return _state;
		}
	}

	public GameObject Sausage
	{
		get
		{
			return sausage;
		}
	}
	
	void Awake( )
	{
		_state = State.WAIT;
		tapTime = 0.0f;
		isTapDown = false;
	}
	
	/// <summary>
	/// Each attack state restarts the ATTACKTIME window; setting WAIT leaves the timer alone.
	/// </summary>
	void ChangeState( State value )
	{
		_state = value;
		
		if( _state != State.WAIT )
		{
			nowAttackTime = ATTACKTIME;
		}
	}

	// 回復
	public void Heal( int value )
	{
		hp += value;

		if( hp > MaxHp )
		{
			hp = MaxHp;
		}
	}

	public bool IsDead()
	{
		if( hp <= 0 )
			return true;

		return false;
	}
	
	// ダメージ
	public bool Damage( int damage )
	{
		// Returns true whenever HP ends at or below 0, even if it already was; HitAttack checks
		// IsDead on both sides first, so a round ends once.
		bool isDead = false;
		hp -= damage;

		if(GameMain.playMode == PlayMode.TUTORIAL && playerKind == PlayerKind.PLAYER2)
		{
			tutorialAnim.Play("LogHit");
		}
		
		// At 0 the round result depends on mode and on which side fell: player 1 falling gives
		// RESULT_LOSE in single-player mode and PLAYER_2_WIN otherwise; player 2 falling gives
		// RESULT_WIN, TUTORIAL_WIN or PLAYER_1_WIN. Leaving PLAY stops input, charging and hits.
		if( hp <= 0 )
		{
			hp = 0;
			if( playerKind == PlayerKind.PLAYER1 )
			{
				if( GameMain.playMode == PlayMode.SINGLE_MODE )
				{
					ManagerBase< BattleManager >.Instance.gameState = BattleManager.GameState.RESULT_LOSE;
				}
				else
				{
					ManagerBase< BattleManager >.Instance.gameState = BattleManager.GameState.PLAYER_2_WIN;
				}
			}
			else
			{
				if( GameMain.playMode == PlayMode.SINGLE_MODE )
				{
					ManagerBase< BattleManager >.Instance.gameState = BattleManager.GameState.RESULT_WIN;
				}
				else if(GameMain.playMode == PlayMode.TUTORIAL)
				{
					ManagerBase< BattleManager >.Instance.gameState = BattleManager.GameState.TUTORIAL_WIN;
				}else
				{
					ManagerBase< BattleManager >.Instance.gameState = BattleManager.GameState.PLAYER_1_WIN;
				}
			}

			isDead = true;

		}

		return isDead;


	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if( ManagerBase< BattleManager >.Instance.gameState != BattleManager.GameState.PLAY )
			return;

		// Attack window countdown; only the moment it crosses zero drops the state to WAIT.
		if( nowAttackTime > 0.0f)
		{
			nowAttackTime -= Time.deltaTime;
			if( nowAttackTime <= 0.0f)
			{
				_state = State.WAIT;
			}
		}
		
		float chargeValue = 0.0f;
		float normarizeHp = 0.0f;
		
		// タップダウン中は力を溜める
		if( isTapDown )
		{	
			tapTime += Time.deltaTime;

			// Plays the charge sound only on the frame that reaches MaxPower: e.g. with MaxPower
			// 100, power 98 and a step of 3, the charge passes 100 and the sound plays; power is
			// then clamped to 100, so the test fails on later frames.
			if( power < MaxPower &&
			   	power + Time.deltaTime * PowerChargeSpeed >= MaxPower )
			{
				ManagerBase< SoundManager >.Instance.PlaySe("MAGIC SPELL Distinct Thrust Bright Pad Subtle (stereo)");
			}
			chargeValue = Time.deltaTime * PowerChargeSpeed;

			// スキル判定
			if( sausageData.ConditionType == 2 && sausageData.SkillType == 3 )	// Hp残り少なくしたらのパワーアップ
			{
				normarizeHp = hp / maxHp;
				if( Mathf.RoundToInt( normarizeHp * 100) <= sausageData.ConditionValue )
				{
					// The boost adds SkillValue percent of this frame's charge, rounded to a whole
					// number: a step of 1.6 with SkillValue 50 adds 0.8, which rounds to 1, for
					// 2.6.
					chargeValue += Mathf.RoundToInt( chargeValue * sausageData.SkillValue / 100.0f );
					Debug.Log(playerKind + " 残りHpが一定以下のパワーチャージアップ");

					if( !isShowSkill )
					{
						ManagerBase< BattleManager >.Instance.ShowSkillText( playerKind, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ) );
						isShowSkill = true;
					}
				}
			}
			power += chargeValue;
			
			if( power > MaxPower )
				power = MaxPower;
		}

		// The single-player computer opponent charges every frame without pressing, so its jab or
		// swing depends on tapTime when NpcManager calls Action.
		if( playerKind == PlayerKind.PLAYER2 && GameMain.playMode == PlayMode.SINGLE_MODE )
		{
			tapTime += Time.deltaTime;
			chargeValue = Time.deltaTime * PowerChargeSpeed;

			if( sausageData.ConditionType == 2 && sausageData.SkillType == 3 )	// Hp残り少なくしたらのパワーアップ
			{
				normarizeHp = hp / maxHp;
				if( Mathf.RoundToInt( normarizeHp * 100) <= sausageData.ConditionValue )
				{
					chargeValue += Mathf.RoundToInt( chargeValue * sausageData.SkillValue / 100.0f );
					Debug.Log(playerKind + " 残りHpが一定以下のパワーチャージアップ");

					if( !isShowSkill )
					{
						ManagerBase< BattleManager >.Instance.ShowSkillText( playerKind, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ) );
						isShowSkill = true;
					}
				}
			}
			power += chargeValue;
			
			if( power > MaxPower )
				power = MaxPower;
		}
	}

	/// <summary>
	/// Swaps in the tutorial log's data and resets HP to full and power to 0 without spawning
	/// anything.
	/// </summary>
	public void SetTutorialLog()
	{
		// ソーセージのデータ変更
		sausageData = CommonConst.TUTORIAL_LOG;
		
		maxHp = sausageData.MaxHp;
		attack = sausageData.Attack;
		
		UISprite hpGauge = GetComponent<UISprite>();
        // Stretches the gauge anchor for the tutorial log, in the same way as player 1 in
        // single-player mode.
        hpGauge.rightAnchor.absolute = 960;

		hp = sausageData.MaxHp;

		power = 0.0f;
	}

	/// <summary>
	/// Spawns the fighter only once: while playerObj is still alive, a call just zeroes power,
	/// keeping HP and the spawned objects.
	/// </summary>
	public void SetSausage()
	{
		if( playerObj != null )
		{
			power = 0.0f;
			
			return;
		}

		playerObj = Instantiate( player, playerPosition, player.transform.rotation );
		hand = playerObj.transform.GetChild( 0 ).GetComponent( typeof( Animator ) ) as Animator;
		
		sausage = null;
		if( playerKind == PlayerKind.PLAYER1 )
		{
			sausageData = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage];

			maxHp = sausageData.MaxHp;
			attack = sausageData.Attack;
			
			playerObj.transform.SetEulerAnglesY( 180 );

			// For this one index the prefab comes from BattleManager instead of Resources.
			if(GameMain.player1Sausage == 14)
			{
				sausage = Instantiate(ManagerBase<BattleManager>.Instance.lapchon);
			}else
			{
			sausage = Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].PrefabName)) as GameObject;
			}
			tailRigid = sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].TailRigid ).GetComponent<Rigidbody>();
			// The tag tells HitAttack which side owns the hit body, and the added HitAttack scores
			// its collisions.
			sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].HitRigid ).tag = "Player";
			sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].HitRigid ).gameObject.AddComponent<HitAttack>();
			
			if( GameMain.playMode == PlayMode.SINGLE_MODE )
			{
				UISprite hpGauge = GetComponent<UISprite>();
				hpGauge.rightAnchor.absolute = 960;
			}
		}
		else
		{
			sausageData = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];

			playerObj.transform.SetEulerAnglesY(0);
			
			if(GameMain.player2Sausage == 14)
			{
				sausage = Instantiate(ManagerBase<BattleManager>.Instance.lapchon);
			}else
			{
			sausage = Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].PrefabName)) as GameObject;
			}
			tailRigid = sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].TailRigid ).GetComponent<Rigidbody>();
			sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].HitRigid ).tag = "Player2";
			sausage.transform.FindChild( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].HitRigid ).gameObject.AddComponent<HitAttack>();
			
			if( GameMain.playMode == PlayMode.SINGLE_MODE )
			{
				// For the single-player second fighter the BoxCollider is turned off and
				// NpcManager, which calls Action every 2 to 4 seconds, is turned on; HP and attack
				// are scaled by NpcHpRate and NpcAttackRate.
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<NpcManager>().enabled = true;
				
				maxHp = sausageData.MaxHp * sausageData.NpcHpRate;
				attack = sausageData.Attack * sausageData.NpcAttackRate;
			}
			else
			{
				maxHp = sausageData.MaxHp;
				attack = sausageData.Attack;
			}
		}
		
		// スモークトレイル

		GameObject trail = Instantiate( ManagerBase< BattleManager >.Instance.trail );
		trail.transform.parent = tailRigid.transform;
		trail.transform.localPosition = Vector3.zero;
		trail.transform.localScale    = Vector3.one;
		trail.SetActive( true );
		trailManager = trail.GetComponent< TrailManager >( );
		
		// In single-player mode, player 1 keeps Hp from the previous win. Every other case starts at
		// its full maxHp, the NPC's scaled one included.
		if( playerKind != PlayerKind.PLAYER1 || GameMain.playMode != PlayMode.SINGLE_MODE || ManagerBase< BattleManager >.Instance.WinCount == 0 )
		{
			hp = maxHp;
		}


		power = 0.0f;
		

		sausage.transform.parent = playerObj.transform.FindChild( "PlayerSausage" );
		sausage.transform.localEulerAngles = Vector3.zero;
		sausage.transform.localScale = Vector3.one;
		sausage.transform.localPosition = Vector3.zero;
		sausage.gameObject.SetActive( true );

		sausage.GetComponentInChildren<HitAttack>().maxPower = sausageData.MaxPower;
	}
	
	/// <summary>
	/// A press starts timing and Update's charging; the release fires Action with the accumulated
	/// tapTime and power.
	/// </summary>
	public void OnPress( bool isPressed )
	{	
		if( ManagerBase< BattleManager >.Instance.gameState != BattleManager.GameState.PLAY )
			return;

		// タップ始まり
		if( isPressed )
		{
			// ゲージ初期化
			tapTime 		   = 0.0f;
			isTapDown 		   = true;
			
		}
		// タップ終わり
		else
		{
			isTapDown = false;
			
			Action( );
			
			// ゲージ初期化
			power			   = 0.0f;
		}
	}

	/// <summary>
	/// At or below FAKE_TIME it jabs with a fixed impulse; otherwise it swings with an impulse
	/// scaled by power over MaxPower. Only power exactly at MaxPower counts as FULL_ATTACK and
	/// shows the trail.
	/// </summary>
	public void Action( )
	{
		if( ManagerBase< BattleManager >.Instance.gameState != BattleManager.GameState.PLAY )
			return;
		
		// 規定時間以内
		if( tapTime <= FAKE_TIME )
		{
			tailRigid.AddForce( attackDir * 0.5f, ForceMode.Impulse );

			hand.SetTrigger( sausageData.AttackAction1 );

			// 手の前後
			if( sausageData.Attack1MoveValue != 0.0f )
			{
				float moveValue = sausageData.Attack1MoveValue;
				
				// Player 2 faces the other way, so its step is mirrored.
				if( playerKind != PlayerKind.PLAYER1 )
					moveValue *= -1.0f;
				
				// Stopping first keeps repeated attacks from stacking tweens; the second tween
				// waits 0.2 seconds and moves the body back to playerPosition.
				iTween.Stop( playerObj );
				iTween.MoveTo(playerObj, iTween.Hash( "x", playerPosition.x + moveValue, "easetype", "easeOutQuad", "time", 0.2f ) );
				iTween.MoveTo(playerObj, iTween.Hash( "x", playerPosition.x, "easetype", "easeOutQuad", "time", 0.2f, "delay", 0.2f ) );
			}

			ChangeState( State.ATTACK1 ); 
		}
		// 規定時間以上
		else
		{
			//パワーが最大の時だけ別の効果音を鳴らす
			if(power == MaxPower)
			{
				ManagerBase<SoundManager>.Instance.PlaySe("Swing01@16", SwingPich);
			}else
			{
				ManagerBase<SoundManager>.Instance.PlaySe("SwordAttack_01", SwingPich);    //効果音をピッチ指定で呼ぶ
			}
			
			
			
			// E.g. power 60 of 100 gives 0.6 times attackDir, against 0.5 for a jab.
			tailRigid.AddForce( attackDir * ( power / MaxPower ), ForceMode.Impulse );
			
			hand.SetTrigger( sausageData.AttackAction2 );

			// 手の前後
			if( sausageData.Attack2MoveValue != 0.0f )
			{
				float moveValue = sausageData.Attack2MoveValue;
				
				if( playerKind != PlayerKind.PLAYER1 )
					moveValue *= -1.0f;
				
				iTween.Stop( playerObj );
				iTween.MoveTo(playerObj, iTween.Hash( "x", playerPosition.x + moveValue, "easeType", "easeOutQuad", "time", 0.2f ) );
				iTween.MoveTo(playerObj, iTween.Hash( "x", playerPosition.x, "easeType", "easeOutQuad", "time", 0.2f, "delay", 0.2f ) );
			}

			if( power == MaxPower )
			{
				ChangeState( State.FULL_ATTACK );

				trailManager.ShowTrail( );
			}
			else
			{
				ChangeState( State.ATTACK2 );
			}
		}

		// Jabs record power too: holding 0.4 seconds at charge speed 50 stores PrevPower 20, so a
		// jab's damage still depends on what was charged.
		tapTime = 0.0f;
		prevPower = power;
		power = 0.0f;
	}

	public void DestroyPlayer()
	{
		if( playerObj != null )
			Destroy( playerObj );
	}
}
