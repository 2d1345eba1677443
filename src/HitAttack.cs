/*
 * Scores a sausage hit on collision during play. Damage is the attacker's stored swing power as a
 * share of its maximum, times its attack. The attacker's damage-up skill raises it and the
 * defender's damage-down skill lowers it, and the hit also drains the defender's power gauge. A
 * pooled hit effect and a knockback impulse follow, and a static cooldown shared by every instance
 * blocks both sides until it runs down in Update. A killing hit calls DeadAnim to slow time and
 * explode the loser's sausage.
 */
using UnityEngine;
using Exploder;
using Exploder.Utils;

public class HitAttack : MonoBehaviour
{
	/// <summary>
	/// Static, so one scoring hit blocks every HitAttack, both sides included; each new instance's
	/// Awake resets it to 0.
	/// </summary>
	static float nextHitTime = 0.0f;
	// The frame whose countdown is done, so the shared cooldown runs down once a frame however
	// many HitAttacks there are.
	static int countedFrame = -1;
	bool isDead;
	public float maxPower;
	public float hitIntervalTime = 1.0f;

	// Use this for initialization
	void Awake()
	{
		nextHitTime = 0;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( nextHitTime > 0.0f && countedFrame != Time.frameCount )
		{
			countedFrame = Time.frameCount;
			nextHitTime -= Time.deltaTime;
		}
	}

	void OnCollisionEnter( Collision collision )
	{
		// Nothing scores outside PLAY, during the cooldown or once either side is dead, so a
		// finished round takes no further hits.
		if( ManagerBase< BattleManager >.Instance.gameState != BattleManager.GameState.PLAY )
			return;

		if( nextHitTime > 0.0f )
			return;

		if( ManagerBase< BattleManager >.Instance.player1InputManager.IsDead() == false && ManagerBase< BattleManager >.Instance.player2InputManager.IsDead() == false )
		{
			bool fullAttackFlg = false;
			
			// Slow contact is ignored: the hit body must be moving at 3 units per second or more.
			if( GetComponent<Rigidbody>().velocity.magnitude < 3.0f ) 
				return;

			int damage = 0, playerSkill = 0, npcSkill = 0;

			// SetSausage tags each hit body: 'Player' means player 1 is attacking player 2,
			// 'Player2' the reverse, and the two branches mirror each other.
			if( tag == "Player" )
			{
				// In WAIT the attacker isn't swinging, so resting contact scores nothing; each
				// Action holds an attack state for ATTACKTIME.
				if( ManagerBase< BattleManager >.Instance.player1InputManager.state == PlayerInputManager.State.WAIT ) return;

				if( ManagerBase< BattleManager >.Instance.player1InputManager.state == PlayerInputManager.State.FULL_ATTACK )
				{
					fullAttackFlg = true;
				}

				// ダメージ
				damage = Mathf.RoundToInt( ManagerBase< BattleManager >.Instance.player1InputManager.PrevPower / ManagerBase< BattleManager >.Instance.player1InputManager.MaxPower * ManagerBase< BattleManager >.Instance.player1InputManager.Attack );
				
				// The damage above scales Attack by PrevPower over MaxPower and rounds; e.g. 50 of
				// 100 with Attack 80 gives 40, which is over 30, so the defender's second hit
				// sound plays.
				if( damage <= 30)
				{
					ManagerBase<SoundManager>.Instance.PlaySe(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].HitSe1);
				}else
				{
					ManagerBase<SoundManager>.Instance.PlaySe(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].HitSe2);
				}
				// スキル判定
				// ダメージ上昇スキル判定
				if( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == 2 )
				{
					// The bonus is taken from the base damage and the defender's cut from the
					// boosted figure: 40 plus 50% is 60, and a 50% cut then removes 30, dealing
					// 30.
					playerSkill = DamageUpSkillCheck( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage],
					                                  ManagerBase< BattleManager >.Instance.player1InputManager, damage, fullAttackFlg, true );
				}
				damage += playerSkill;

				// ダメージ軽減判定
				if( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].SkillType == 4 )
				{
					npcSkill = DamageDownSkillCheck( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage],
					                                 ManagerBase< BattleManager >.Instance.player2InputManager, damage, fullAttackFlg, false );
				}
				damage -= npcSkill;
				
				isDead =  ManagerBase<BattleManager>.Instance.player2InputManager.Damage( damage );

				Debug.Log("Player1が攻撃の攻撃 2への攻撃" + damage);
				if( fullAttackFlg == false )
				{			
					// A normal hit drains half the attacker's stored power, rounded up, from the
					// defender, e.g. PrevPower 45 takes 23; a full-power hit empties the gauge
					// instead.
					ManagerBase<BattleManager>.Instance.player2InputManager.Power -= Mathf.CeilToInt( ManagerBase< BattleManager >.Instance.player1InputManager.PrevPower / 2 ) ;
					if( ManagerBase< BattleManager >.Instance.player2InputManager.Power < 0 )
						ManagerBase< BattleManager >.Instance.player2InputManager.Power = 0.0f ;
				}
				else
				{
					ManagerBase< BattleManager >.Instance.player2InputManager.Power = 0.0f ;
				}
			}
			else if( tag == "Player2" )
			{	
				if( ManagerBase< BattleManager >.Instance.player2InputManager.state == PlayerInputManager.State.WAIT ) return;
 
				if( ManagerBase< BattleManager >.Instance.player2InputManager.state == PlayerInputManager.State.FULL_ATTACK )
				{
					fullAttackFlg = true;
				}

				// ダメージ
				damage = Mathf.RoundToInt( ManagerBase< BattleManager >.Instance.player2InputManager.PrevPower / ManagerBase< BattleManager >.Instance.player2InputManager.MaxPower * ManagerBase< BattleManager >.Instance.player2InputManager.Attack );
			
				if( damage <= 30)
				{
					ManagerBase<SoundManager>.Instance.PlaySe(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].HitSe1);
				}else
				{
					ManagerBase<SoundManager>.Instance.PlaySe(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].HitSe2);
				}

				// スキル判定
				// ダメージ上昇スキル判定
				if( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].SkillType == 2 )
				{
					// isPlayer1 names the skill owner's side, where its skill text appears: false
					// for player 2's bonus here, true for player 1's cut.
					playerSkill = DamageUpSkillCheck( CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage],
					                                  ManagerBase< BattleManager >.Instance.player2InputManager, damage, fullAttackFlg, false );
				}
				damage += playerSkill;
				
				// ダメージ軽減判定
				if( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == 4 )
				{
					npcSkill = DamageDownSkillCheck( CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage],
					                                      ManagerBase< BattleManager >.Instance.player1InputManager, damage, fullAttackFlg, true );
				}
				damage -= npcSkill;

				
				isDead = ManagerBase<BattleManager>.Instance.player1InputManager.Damage( damage );

				Debug.Log("Player2が攻撃の攻撃 1への攻撃" + damage);

				
				if( fullAttackFlg == false )
				{			
					ManagerBase< BattleManager >.Instance.player1InputManager.Power -= Mathf.CeilToInt( ManagerBase< BattleManager >.Instance.player2InputManager.PrevPower / 2 ) ;
					if( ManagerBase< BattleManager >.Instance.player1InputManager.Power < 0 )
						ManagerBase< BattleManager >.Instance.player1InputManager.Power = 0.0f ;
				}
				else
				{
					ManagerBase< BattleManager >.Instance.player1InputManager.Power = 0.0f ;
				}
			}

			
			// Effect and knockback use this body's contact velocity doubled; the effect rotation
			// reads that vector as Euler angles.
			Vector3 speed = GetComponent<Rigidbody>().velocity * 2.0f;
			
			// With every pooled effect active this is null and the effect is skipped, but the hit
			// still counts.
			GameObject hitEffect = ManagerBase< EffectPoolManager >.Instance.GetEffectObject( EffectPoolManager.EffectKind.HIT_EFFECT );
			if( hitEffect != null )
			{
				hitEffect.transform.position = collision.transform.position;
				hitEffect.transform.rotation = Quaternion.Euler(-speed);
				hitEffect.SetActive(true);
			}
			// 強制的に当てる
			collision.rigidbody.AddForce( speed * 3.0f, ForceMode.Impulse );
			
			// The impulse above is six times the contact velocity. The cooldown starts only here,
			// so ignored contacts never delay the next hit.
			nextHitTime = hitIntervalTime;

			if(isDead) DeadAnim(collision.gameObject);
		}
	}

	// ダメージ軽減スキル判定
	public int DamageDownSkillCheck( SausageData sausageData, PlayerInputManager inputManager, int damage, bool fullAttackFlg, bool isPlayer1 )
	{
		// Returns the amount to subtract, or 0. Condition 4 applies only on a full-power hit, and
		// condition 2 when the owner's HP, rounded to a whole percent, is at or below
		// ConditionValue; anything else gives 0.
		int skillDamage = 0;

		// フルパワー攻撃時のダメージ軽減
		if( fullAttackFlg && sausageData.ConditionType == 4 )   
		{
			skillDamage = Mathf.RoundToInt( damage * sausageData.SkillValue / 100 );
			
			Debug.Log(isPlayer1 + " クリティカルヒットのダメージ軽減スキルにより-" + skillDamage);	

			if( isPlayer1 )
			{
				ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			}
			else
			{
				ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER2, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			}
		}

		// Hp残り少なくしたらのダメージ軽減
		else if( sausageData.ConditionType == 2)            
		{
			// E.g. Hp 25 of 100 gives 25; with ConditionValue 30 the skill fires, and on 40 damage
			// with SkillValue 50 it removes 20.
			float normalizeHp = inputManager.Hp / inputManager.MaxHp;
			if( Mathf.RoundToInt( normalizeHp * 100) <= sausageData.ConditionValue )
			{
				skillDamage = Mathf.RoundToInt( damage * sausageData.SkillValue / 100 );
				
				Debug.Log(isPlayer1 + " 残りHpが一定以下のダメージ軽減スキルにより-" + skillDamage);	

				if( isPlayer1 )
				{
					ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				}
				else
				{
					ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER2, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				}
			}
		}

		return skillDamage;
	}

	// ダメージ上昇スキル判定
	public int DamageUpSkillCheck( SausageData sausageData, PlayerInputManager inputManager, int damage, bool fullAttackFlg, bool isPlayer1 )
	{
		// Same shape as DamageDownSkillCheck but returns a bonus: condition 1 needs a full-power
		// hit, condition 2 the owner's rounded HP percent at or below ConditionValue.
		int skillDamage = 0;

		if( fullAttackFlg && sausageData.ConditionType == 1 )   // フルパワー攻撃時のダメージアップ
		{
			skillDamage = Mathf.RoundToInt( damage * sausageData.SkillValue / 100 );

			Debug.Log(isPlayer1 + " パワーゲージMaxによる攻撃力アップで追加ダメージ" + skillDamage);	
			if( isPlayer1 )
			{
				ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			}
			else
			{
				ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER2, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			}
		}
		else if( sausageData.ConditionType == 2)            // Hp残り少なくしたらのパワーアップ
		{
			float normalizeHp = inputManager.Hp / inputManager.MaxHp;
			if( Mathf.RoundToInt( normalizeHp * 100) <= sausageData.ConditionValue )
			{
				skillDamage = Mathf.RoundToInt( damage * sausageData.SkillValue / 100 );
				
				Debug.Log(isPlayer1 + " 残りHpが一定以下による攻撃力アップで追加ダメージ" + skillDamage);	
				if( isPlayer1 )
				{
					ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER1, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				}
				else
				{
					ManagerBase< BattleManager >.Instance.ShowSkillText(PlayerKind.PLAYER2, CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				}
			}
		}

		return skillDamage;
	}

	/// <summary>
	/// Slows time to 0.3 speed, enables the Exploder and aims it at the loser's sausage, using the
	/// winner's DestroyCount as the fragment target.
	/// </summary>
	public void DeadAnim( GameObject obj )
	{
		Time.timeScale = 0.3f;
		Exploder.ExploderUtils.SetActive( ExploderSingleton.ExploderInstance.gameObject, true);
		ExploderObject exploderObj = ManagerBase< BattleManager >.Instance.exploderObj;
		GameObject targetSausage = null;
		// 'Player' means player 1 won, so the target is player 2's mesh child, or in the tutorial
		// the collided object itself.
		if(tag == "Player")
		{
			if(GameMain.playMode == PlayMode.TUTORIAL)
			{
				targetSausage = obj;
			}else
			{
			targetSausage = ManagerBase< BattleManager >.Instance.player2InputManager.Sausage.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Mesh).gameObject;
			}
			exploderObj.TargetFragments = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].DestroyCount;
		}
		else
		{
			targetSausage = ManagerBase< BattleManager >.Instance.player1InputManager.Sausage.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].Mesh).gameObject;
			exploderObj.TargetFragments = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].DestroyCount;
		}
		targetSausage.tag = "Exploder";
		// Outside the tutorial the Lose flag goes to the Animator three parents above the collided
		// object, so that hierarchy depth is required.
		if(GameMain.playMode != PlayMode.TUTORIAL) obj.transform.parent.parent.parent.GetComponent<Animator>().SetBool("Lose", true);
		exploderObj.transform.position = ExploderUtils.GetCentroid( targetSausage );
		exploderObj.Radius = 1.5f;

		exploderObj.Explode();
	}
}
