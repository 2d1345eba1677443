/*
 * Runs the sausage gacha scene: Awake either starts a draw at once when GameMain.sausageGachaGetNo
 * presets one, or shows the play button when the player has enough coin. PlayGachaClick clears the
 * previous draw and schedules AnimStart, which picks the result and starts the camera zoom-out.
 * ZoomInAnim then spawns the sausage model, waits for the camera's ZoomIn state to finish and runs
 * ResultAnim, which charges coin, records the sausage and fills the result panel.
 * ShowSausageStatusAnim animates the stat bars, reports analytics and then either re-enables the
 * buttons or, for sausage number 26, plays the Ending sequence. The odds in commonRate, rareRate
 * and epicRate are written by UpdateGachaRate and read by AnimStart's roll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// ソーセージガチャ管理クラス
/// <list type="..">
/// <item>ソーセージガチャ演出</item>
/// </list>
/// </summary>
public class GachaManager : ManagerBase<GachaManager> {

	/// <summary>
	/// Percentage points added to the rare rate for each common copy owned; 20 owned gives
	/// 10 + 0.5 * 20 = 20%.
	/// </summary>
	private const float RARE_UP_RATE = 0.5f;

	/// <summary>
	/// Percentage points added to the epic rate for each common owned, before the MAX_EPIC_RATE
	/// cap.
	/// </summary>
	private const float EPIC_UP_RATE = 0.3f;

	/// <summary>
	/// Upper bound in percent for the rare rate; from 40 commons on, 10 + 0.5 * 40 = 30 and the
	/// rate stays at 30.
	/// </summary>
	private const float MAX_RARE_RATE = 30f;

	/// <summary>
	/// Upper bound in percent for the epic rate.
	/// </summary>
	private const float MAX_EPIC_RATE = 10f;
	#region インスペクタで設定する変数

	/// <summary>
	/// ガチャ演出を行うカメラ
	/// </summary>
	public GameObject SausageGachaCamera;

	/// <summary>
	/// カメラのアニメータ
	/// </summary>
	public Animator cameraAnimator;

	/// <summary>
	/// Shake driver whose shakeAmount and shake are written by the Ending coroutine and by
	/// SetCameraShake animator states.
	/// </summary>
	public CameraShake cameraShake;

	/// <summary>
	/// 降ってくるソーセージのアニメータ
	/// </summary>
	public Animator fallingSausage;

	/// <summary>
	/// 煙エフェクトのプレハブ
	/// </summary>
	public GameObject smokeParticlePrefab;

	/// <summary>
	/// エフェクトを出現させる座標
	/// </summary>
	public Transform effectPosition;

	/// <summary>
	/// 煙エフェクトを出現させる座標
	/// </summary>
	public Transform smokePosition;

	/// <summary>
	/// Model spawned in place of a Resources prefab when the result's No is 15.
	/// </summary>
	public GameObject lapCheongPrefab;

	/// <summary>
	/// 所持通貨表示欄
	/// </summary>
	public UILabel coinLabel;

	/// <summary>
	/// ソーセージガチャチャレンジボタン
	/// </summary>
	public GameObject playGachaBtn;

	/// <summary>
	/// タイトルに戻る場合のボタン
	/// </summary>
	public GameObject goTitleBtn;

	/// <summary>
	/// 結果表示欄親オブジェクト
	/// </summary>
	public GameObject resultObj;

	/// <summary>
	/// Badge shown in the result panel only when the drawn sausage had a count of 0 before this
	/// draw.
	/// </summary>
	public GameObject newObj;

	/// <summary>
	/// ソーセージ名表示欄
	/// </summary>
	public UILabel nameLabel;

	/// <summary>
	/// ソーセージレアリティ表示バー
	/// </summary>
	public UISprite rareSprite;

	/// <summary>
	/// ソーセージレアリティ表示欄
	/// </summary>
	public UILabel rareLabel;

	/// <summary>
	/// ソーセージライフ表示バー
	/// </summary>
	public UISprite life;

	/// <summary>
	/// ソーセージスピード表示バー
	/// </summary>
	public UISprite speed;

	/// <summary>
	/// ソーセージパワー表示バー
	/// </summary>
	public UISprite power;

	/// <summary>
	/// ソーセージライフ表示欄
	/// </summary>
	public UILabel lifeLabel;

	/// <summary>
	/// ソーセージスピード表示欄
	/// </summary>
	public UILabel speedLabel;

	/// <summary>
	/// ソーセージパワー表示欄
	/// </summary>
	public UILabel powerLabel;

	/// <summary>
	/// ソーセージレア確率表示欄
	/// </summary>
	public UILabel rateLabel;

	/// <summary>
	/// Holder of the UpRateRare and UpRateEpic labels, shown after a common draw to display how far
	/// the odds rose.
	/// </summary>
	public GameObject updateRateObj;

	public UILabel skillNameLabel;

	public UILabel skillLabel;

	/// <summary>
	/// Activated in ResultAnim for a legendary result and hidden again when the next draw starts.
	/// </summary>
	public GameObject legendaryAura;

	/// <summary>
	/// 出現演出
	/// </summary>
	public GameObject[] effectList;

	/// <summary>
	/// Backdrop effects enabled in AnimStart for rare, epic and legendary results respectively;
	/// PlayGachaClick turns all three off.
	/// </summary>
	public GameObject resultRain;

	public GameObject resultLightning;

	public GameObject resultMeteor;
	#endregion インスペクタで設定する変数

	#region private変数

	/// <summary>
	/// Base odds in percent; UpdateGachaRate reads index 1 as the starting rare rate and index 2 as
	/// the starting epic rate.
	/// </summary>
	private static readonly float[] DEFAULT_GACHA_RATE = new float[] { 85f, 10f, 5f, 0f };

	/// <summary>
	/// Currently displayed sausage model; destroyed and replaced on each new draw.
	/// </summary>
	private GameObject sausage;

	/// <summary>
	/// Current odds in percent, summing to 100; AnimStart rolls against rareRate and epicRate.
	/// </summary>
	private float commonRate;

	private float rareRate;

	private float epicRate;

	/// <summary>
	/// Rise in the rare and epic odds caused by the latest common draw, displayed by
	/// ShowSausageStatusAnim.
	/// </summary>
	private float upRareRateValue;

	private float upEpicRateValue;

	/// <summary>
	/// 煙エフェクト
	/// </summary>
	private GameObject smoke;

	/// <summary>
	/// ガチャ結果データ
	/// </summary>
	private SausageData result;
	#endregion private変数

	/// <summary>
	/// Objects used only by the Ending coroutine.
	/// </summary>
	[Header("エンディング")]
	public GameObject sausageAllObj;

	public GameObject[] endingHideObj;

	public Animator endingSausageAnimator;

	public GameObject[] legendaryList;

	public GameObject endroll;

	public GameObject[] legendaryExplodeEffect;

	private int index = 1;

	public override void Init() {

	}

	public override void InitFinished() {

	}

	/// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
		ManagerBase<SoundManager>.Instance.StopBgm();
		// A value other than -1 selects a fixed entry of SAUSAGE_DATA_LIST, and the draw starts
		// without waiting for the button.
		if(GameMain.sausageGachaGetNo != -1) {
			coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
			PlayGachaClick();
		} else {
			// The play button is offered only when the coin balance covers
			// CommonConst.PLAY_GACHA_COIN.
			if (ManagerBase<PlayerData>.Instance.Coin >= CommonConst.PLAY_GACHA_COIN) {
				playGachaBtn.SetActive(true);
			} else {
				playGachaBtn.SetActive(false);
			}
			coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
			resultObj.SetActive(false);
			UpdateGachaRate();
			// In tutorial mode the title button is hidden and the Hand child on the play button is
			// shown.
			if(ManagerBase<PlayerData>.Instance.IsTutorial == 1) {
				goTitleBtn.SetActive(false);
				playGachaBtn.transform.FindChild("Hand").gameObject.SetActive(true);
			}
		}
    }
		
	/// <summary>
	/// Recomputes the rare and epic odds from the common copies owned, rounds them up to 0.1%,
	/// and gives the remainder to common.
	/// </summary>
	public void UpdateGachaRate() {
		rareRate = DEFAULT_GACHA_RATE[1];
		epicRate = DEFAULT_GACHA_RATE[2];
		// Commonで既に持っている数
		int commonCount = ManagerBase<PlayerData>.Instance.GetSausageCountByRare(CommonConst.Rare.Common);
		rareRate += RARE_UP_RATE * commonCount;
		// Clamped to 0..MAX_RARE_RATE, then rounded up to one decimal: 20 commons give 10 + 10 =
		// 20, while 60 commons give 40, clamped to 30.
		rareRate = Mathf.CeilToInt(Mathf.Clamp(rareRate, 0f, MAX_RARE_RATE) * 10f) / 10f;

		epicRate += EPIC_UP_RATE * commonCount;
		// With 20 commons the epic rate is 5 + 6 = 11, clamped to 10, so common gets 100 - 20 - 10
		// = 70.
		epicRate = Mathf.CeilToInt(Mathf.Clamp(epicRate, 0f, MAX_EPIC_RATE) * 10f) / 10f;

		commonRate = 100f - rareRate - epicRate;
		// After a common draw, the odds are compared with those for one fewer owned common so the
		// screen can show the increase.
		if(result != null && result.Rare == CommonConst.Rare.Common) {
			//前回のレアと今回のレアを比較して上がった数を求める
			float calRareRate = DEFAULT_GACHA_RATE[1] + RARE_UP_RATE * (commonCount - 1);
			float calEpicRate = DEFAULT_GACHA_RATE[2] + EPIC_UP_RATE * (commonCount - 1);
			// The previous odds are clamped the same way, so a rate already at its cap shows no
			// rise: at 20 commons the rare rise is 20 - 19.5 = 0.5 while the epic rise is 10 - 10
			// = 0.
			calRareRate = Mathf.Clamp(calRareRate, 0f, MAX_RARE_RATE);
			calEpicRate = Mathf.Clamp(calEpicRate, 0f, MAX_EPIC_RATE);
			upRareRateValue = Mathf.CeilToInt((rareRate - calRareRate) * 10f) / 10f;
			upEpicRateValue = Mathf.CeilToInt((epicRate - calEpicRate) * 10f) / 10f;
		}
		// Shows each localized rarity name followed by its percentage, for example 70%, 20% and
		// 10% at 20 commons.
		rateLabel.text = CommonFunc.GetLocalizeText("Common") + commonRate + "% " + CommonFunc.GetLocalizeText("Rare") + rareRate + "% " + CommonFunc.GetLocalizeText("Epic") + epicRate + "%";
	}

    /// <summary>
    /// ガチャチャレンジボタンイベントハンドラ
    /// <list type="..">
    /// <item>変数初期化</item>
    /// <item>ガチャ演出開始</item>
    /// </list>
    /// </summary>
    public void PlayGachaClick() {
		resultRain.SetActive(false);
		ManagerBase<SoundManager>.Instance.StopBgm();
		resultLightning.SetActive(false);
		resultMeteor.SetActive(false);
		legendaryAura.SetActive(false);
		// For a paid draw the label previews the balance minus the cost; the coin itself is
		// deducted later in ResultAnim.
		if(GameMain.sausageGachaGetNo == -1) {
			coinLabel.text = (ManagerBase<PlayerData>.Instance.Coin - CommonConst.PLAY_GACHA_COIN).ToString();
		}
		// A model left from a previous draw means the camera and falling animators also need their
		// Reset triggers.
		if(sausage != null) {
			Destroy(sausage);
			cameraAnimator.SetTrigger("Reset");
			fallingSausage.SetTrigger("Reset");
		}
		if(smoke != null) {
			Destroy(smoke);
		}
		rateLabel.gameObject.SetActive(false);
		playGachaBtn.SetActive(false);
		goTitleBtn.SetActive(false);
		resultObj.SetActive(false);
		// AnimStart runs 0.1 s later, after the old model and smoke have been destroyed.
		Invoke("AnimStart", 0.1f);
    }

    private void AnimStart() {
		if(GameMain.sausageGachaGetNo != -1) {
			// Preset draws skip the roll and take the sausage at that index.
			result = CommonConst.SAUSAGE_DATA_LIST[GameMain.sausageGachaGetNo];
		} else {
			// One roll in 0..100 picks the rarity by cumulative ranges: with epic 5 and rare 10, a
			// roll of 3 is Epic, 12 is Rare and 40 is Common. The roll never produces Legendary.
			float rare = Random.Range(0, 100f);
			CommonConst.Rare rareValue = CommonConst.Rare.Common;
	        if(epicRate > rare) {
	        	rareValue = CommonConst.Rare.Epic;
	        } else if(epicRate + rareRate > rare) {
	           	rareValue = CommonConst.Rare.Rare;
	        } else {
	           	rareValue = CommonConst.Rare.Common;
	        }
			List<SausageData> list = new List<SausageData>();
			for(int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
				if(CommonConst.SAUSAGE_DATA_LIST[i].Rare == rareValue) {
					// In tutorial mode the entry at index 0 is left out of the candidates.
					if(ManagerBase<PlayerData>.Instance.IsTutorial == 1) {
						if(i != 0) {
							list.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
						}
					} else {
						list.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
					}
				}
			}
			// Each sausage of the chosen rarity has an equal chance.
			result = list[Random.Range(0, list.Count)];
		}
		if(result.Rare == CommonConst.Rare.Rare) {
			resultRain.SetActive(true);
		} else if(result.Rare == CommonConst.Rare.Epic) {
			resultLightning.SetActive(true);
		} else if(result.Rare == CommonConst.Rare.Legendary) {
			resultMeteor.SetActive(true);
		}
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
		// Starts the camera sequence; ZoomInAnim later polls this same animator for the end of its
		// ZoomIn state.
		cameraAnimator.SetTrigger("StartZoomOut");
		ManagerBase<SoundManager>.Instance.PlaySe("Earthquake 1", 1f, 1f);
    }

	public void GoTitle() {
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("Title");
	}
    /// <summary>
    /// 結果表示アニメ
    /// </summary>
    public IEnumerator ResultAnim(SausageData data) {
		//少し回す
		sausage.transform.FindChild(result.TailRigid).GetComponent<Rigidbody>().velocity = new Vector3(2f, 0, 0);
		// The result appears one second after the tail is pushed.
		yield return new WaitForSeconds(1f);
		if(data.Rare == CommonConst.Rare.Rare) {
			ManagerBase<SoundManager>.Instance.PlaySe("Buff_02", 1f, 1f);
		} else if(data.Rare == CommonConst.Rare.Epic) {
			ManagerBase<SoundManager>.Instance.PlaySe("FireMagic_02", 1f, 1f);
		} else if(data.Rare == CommonConst.Rare.Legendary) {
			legendaryAura.SetActive(true);
			ManagerBase<SoundManager>.Instance.PlaySe("WaterMagic_02", 1f, 1f);
		}
		resultObj.SetActive(true);

		// Coin is charged only for a paid draw outside the credit roll, and before the label
		// refresh, so the label shows the new balance.
		if(!GameMain.isCreditRoll && GameMain.sausageGachaGetNo == -1) {
			ManagerBase<PlayerData>.Instance.UseCoin(CommonConst.PLAY_GACHA_COIN);
		}
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
		StartCoroutine(ShowSausageStatusAnim());
		nameLabel.text = data.Name;
		lifeLabel.text = data.MaxHp.ToString();
		speedLabel.text = data.PowerChargeSpeed.ToString();
		powerLabel.text = data.Attack.ToString();
		if(data.SkillType == 0) {
			skillNameLabel.text = string.Empty;
			skillLabel.text = string.Empty;
		} else {
			skillNameLabel.text = CommonFunc.GetLocalizeText(data.SausageSkillName);
			skillLabel.text = CommonFunc.GetSkillText(data);
		}
		// Rarity arrays are indexed by the enum value minus one.
		rareSprite.spriteName = CommonConst.SPRITE_RARE_NAME[(int)(data.Rare) - 1];
		rareLabel.text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[(int)(data.Rare) - 1]);
		// Ownership is checked before AddSausage, so a sausage is marked new only on the draw that
		// first adds it.
		if(ManagerBase<PlayerData>.Instance.GetSausageCount(data.No) == 0) {
			newObj.SetActive(true);
		} else {
			newObj.SetActive(false);
		}
        if(!GameMain.isCreditRoll) {
            ManagerBase<PlayerData>.Instance.AddSausage(data.No);
        }
        // Both flags are reset here, so the next draw is a normal paid one.
        GameMain.isCreditRoll = false;
		GameMain.sausageGachaGetNo = -1;
		rateLabel.gameObject.SetActive(true);
		// Runs after AddSausage, so a common result is already counted in the new odds and in the
		// rise shown.
		UpdateGachaRate();
		if(ManagerBase<PlayerData>.Instance.IsTutorial == 1) {
			ManagerBase<PlayerData>.Instance.IsTutorial = 0;
		}
    }

	/// <summary>
	/// Fills each bar over 0.4 s toward its stat divided by the matching CommonConst maximum;
	/// nowTime is clamped so the last frame lands exactly on that ratio.
	/// </summary>
	private IEnumerator ShowSausageStatusAnim() {
		float nowTime = 0f;
		float maxTime = 0.4f;
		life.fillAmount = 0;
		speed.fillAmount = 0;
		power.fillAmount = 0;
		// The bars stay empty for one frame before filling.
		yield return null;
		while(nowTime < maxTime) {
			nowTime += Time.deltaTime;
			if(nowTime > maxTime) {
				nowTime = maxTime;
			}
			life.fillAmount = result.MaxHp / CommonConst.MAX_HP * nowTime / maxTime;
			speed.fillAmount = result.PowerChargeSpeed / CommonConst.MAX_SPEED * nowTime / maxTime;
			power.fillAmount = result.Attack / CommonConst.MAX_ATTACK * nowTime / maxTime;
			yield return null;
		}
		// Both rise labels are cleared first, and each is filled only when its rise is above 0.
		if(result.Rare == CommonConst.Rare.Common) {
			updateRateObj.transform.FindChild("UpRateRare").GetComponent<UILabel>().text = string.Empty;
			updateRateObj.transform.FindChild("UpRateEpic").GetComponent<UILabel>().text = string.Empty;
			if(upRareRateValue > 0) {
				updateRateObj.transform.FindChild("UpRateRare").GetComponent<UILabel>().text = "+" + upRareRateValue + "%";
			}
			if(upEpicRateValue > 0) {
				updateRateObj.transform.FindChild("UpRateEpic").GetComponent<UILabel>().text = "+" + upEpicRateValue + "%";
			}
			updateRateObj.SetActive(true);
		} else {
			updateRateObj.SetActive(false);
		}
		//ガチャ結果通知
		string eventName = "Get Sausage";
		Dictionary<string, object> ga = new Dictionary<string, object>();
		ga.Add("No", result.No);
		Analytics.CustomEvent(eventName, ga);
		// Sausage number 26 starts the Ending sequence and leaves the play and title buttons
		// hidden.
		if(result.No == 26) {
			resultLightning.SetActive(false);
			StartCoroutine(Ending());
			Analytics.CustomEvent("Ending", null);
		} else {
			if(ManagerBase<PlayerData>.Instance.Coin >= CommonConst.PLAY_GACHA_COIN) {
				playGachaBtn.SetActive(true);
			} else {
				playGachaBtn.SetActive(false);
			}
			goTitleBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Spawns the rarity effect and the result's model under fallingSausage, then polls the camera
	/// animator each frame until its Base Layer.ZoomIn state has played through once, and then
	/// starts ResultAnim.
	/// </summary>
	public IEnumerator ZoomInAnim() {
		CommonConst.Rare rare = result.Rare;
		// A null entry in effectList means that rarity gets no effect and no thunder sound.
		if(effectList[(int)rare - 1] != null) {
			if(rare == CommonConst.Rare.Legendary) {
				ManagerBase<SoundManager>.Instance.PlaySe("Spell - Thunder 2", 1f, 1f);
			} else if((int)rare > 0) {
				ManagerBase<SoundManager>.Instance.PlaySe("Thunder 1", 1f, 1f);
			}
			GameObject effect = Instantiate(effectList[((int)rare) - 1]);
			effect.transform.parent = effectPosition;
			effect.transform.localPosition = Vector3.zero;
			effect.SetActive(true);
		}
		if(result.No == 15) {
			sausage = Instantiate(lapCheongPrefab);
		} else {
			sausage = Instantiate(Resources.Load(result.PrefabName)) as GameObject;
			if(result.No == 26) {
				// For number 26 the fire particle on the model is doubled in size.
				ParticleSystem particle = sausage.transform.FindChild("BurningSalami/joint3/WFXMR_Fire Natural Circle (No Smoke)").GetComponent<ParticleSystem>();
				particle.startSize *= 2;
			}
		}
		sausage.transform.parent = fallingSausage.transform;
		sausage.transform.localEulerAngles = Vector3.zero;
		sausage.transform.localScale = Vector3.one;
		sausage.transform.localPosition = Vector3.zero;
		// Moves the result's mesh to layer 0, Unity's Default layer.
		sausage.transform.FindChild(result.Mesh).gameObject.layer = 0;
		int zoomInAnim = Animator.StringToHash("Base Layer.ZoomIn");
		bool flg = true;
		while(flg) {
			AnimatorStateInfo statusInfo = cameraAnimator.GetCurrentAnimatorStateInfo(0);
			if(statusInfo.fullPathHash == zoomInAnim && statusInfo.normalizedTime >= 1) {
				flg = false;
			}
			yield return null;
			// The model is activated after the first waited frame and on every later loop.
			sausage.SetActive(true);
		}	
		StartCoroutine(ResultAnim(result));
	}

	/// <summary>
	/// Called by StableFallingSausage when its animator state is entered; the smoke is kept in a
	/// field so the next PlayGachaClick can destroy it.
	/// </summary>
	public void CreateSmoke() {
		smoke = Instantiate(smokeParticlePrefab);
		smoke.transform.parent = smokePosition;
		smoke.transform.localPosition = Vector3.zero;
		smoke.SetActive(true);
	}

	/// <summary>
	/// Timed finale: shows all sausage objects, hides the normal scene, shakes the camera, plays
	/// four explosions 0.3 s apart and starts the end roll. After 64.5 s in total it sets
	/// GameMain.isClear and loads Title.
	/// </summary>
	public IEnumerator Ending() {
		sausageAllObj.SetActive(true);
		for(int i = 0; i < legendaryList.Length; i++) {
			legendaryList[i].SetActive(true);
		}
		yield return new WaitForSeconds(3);
		for(int i = 0; i < endingHideObj.Length; i++) {
			endingHideObj[i].SetActive(false);
		}
		ManagerBase<SoundManager>.Instance.PlayBgm("Fight To The End");
		cameraAnimator.SetTrigger("CompleteSausage");
		cameraShake.shakeAmount = 0.3f;
		cameraShake.shake = 6f;
		ManagerBase<SoundManager>.Instance.PlaySe("Earthquake 1", 1f, 1f);
		yield return new WaitForSeconds(3);
		endingSausageAnimator.enabled = true;
		yield return new WaitForSeconds(1.6f);
		ManagerBase<SoundManager>.Instance.PlaySe("Explode_10", 1f, 1f);
		//大爆発
		yield return new WaitForSeconds(0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe("Explode_10", 1f, 1f);
		yield return new WaitForSeconds(0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe("Explode_10", 1f, 1f);
		yield return new WaitForSeconds(0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe("Explode_10", 1f, 1f);
		yield return new WaitForSeconds(5);
		endroll.SetActive(true);
		yield return new WaitForSeconds(1);
		sausageAllObj.transform.parent.gameObject.SetActive(false);
		yield return new WaitForSeconds(50);
		GameMain.isClear = true;
		SceneManager.LoadScene("Title");
	}

	public void ShareSausage() {
		StartCoroutine(shareSausage());
	}

	/// <summary>
	/// Polls CommonFunc.isTakeSpanShot each frame and shares the current result only once the flag
	/// is false.
	/// </summary>
	private IEnumerator shareSausage() {
		StartCoroutine(CommonFunc.TakeScreenshot());
		while(CommonFunc.isTakeSpanShot) {
			yield return null;
		}
		CommonFunc.ShareSusage(result.No);
	}
}
