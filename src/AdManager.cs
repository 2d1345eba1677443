/*
 * Keeps one ad controller alive across scenes and sends banner, interstitial and rewarded-video
 * calls either to ADG (Japanese on iPhone, once it is set up) or to Heyzap. Start runs Init and
 * then shows the banner, and each later scene load picks banner visibility by build index and sets
 * the static rewardIsReplay flag. When a rewarded video completes, the Heyzap display listener
 * calls RewardVideoComplete, which reads that flag to either restore a life and restart the battle
 * or grant coins. Quitting shuts down both SDKs and clears the init flags, so a later Init would
 * set everything up again.
 */
using UnityEngine;
using I2.Loc;
using Heyzap;

public class AdManager : ManagerBase<AdManager> {
	private bool isInitFinished = false;
	/// <summary>
	/// Set only after the ADG setup below runs, and ShowBanner, HideBanner and ShowInterstitial
	/// require it, so those three call ADG only after initADG.
	/// </summary>
	private bool isADGInit = false;
	private bool isHeyzapInit = false;
	/// <summary>
	/// Static so the field-initialized listener and scene loads share one value: true after scenes
	/// 3 and 8, false after the other listed scenes.
	/// </summary>
	private static bool rewardIsReplay;

	public override void Init(){
		// ADG is used only for Japanese on iPhone and Heyzap everywhere else. ShowBanner,
		// HideBanner and ShowInterstitial test the same condition and use ADG only once it is set
		// up here.
		if (LocalizationManager.CurrentLanguageCode == "ja" && !isADGInit && Application.platform == RuntimePlatform.IPhonePlayer) {
			ADGUnitySDK.IOSLocationID = "YOUR_ADG_IOS_LOCATION_ID";
			ADGUnitySDK.AndroidLocationID = "YOUR_ADG_ANDROID_LOCATION_ID";
			ADGUnitySDK.AdType = "SP";
			ADGUnitySDK.X = 0;
			ADGUnitySDK.Y = 0;
			ADGUnitySDK.Horizontal = "RIGHT";
			ADGUnitySDK.Vertical = "TOP";
			ADGUnitySDK.Margin = new int[]{0,10,0,0};
			ADGUnitySDK.MessageObjName = "MainCamera";
			ADGUnitySDK.IsIOSEasyPosition = true;
			ADGUnitySDK.initADG();

			ADGUnitySDK.IOSInterLocationID = "YOUR_ADG_IOS_INTER_LOCATION_ID";
			ADGUnitySDK.AndroidInterLocationID = "YOUR_ADG_ANDROID_INTER_LOCATION_ID";
			ADGUnitySDK.BackgroundType = 3;
			ADGUnitySDK.CloseButtonType = 3;
			ADGUnitySDK.Span = 2;
			ADGUnitySDK.IsPercentage = false;
			ADGUnitySDK.IsPreventAccidentClick = false;
			ADGUnitySDK.MessageObjName = "MainCamera";
			ADGUnitySDK.initInterADG();
			ADGUnitySDK.loadInterADG();

			isADGInit = true;
			Debug.Log("ADG init finished");
		}

		// This flag makes repeated Init calls skip Heyzap setup, and DestroyBanner clears it.
		if (!isHeyzapInit) {
			HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZIncentivizedAd.Fetch ();
			// The listener receives every incentivized ad state, including the completion that
			// grants rewards.
			HZIncentivizedAd.SetDisplayListener(listener);
			isHeyzapInit = true;
			Debug.Log ("Heyzap init finished");

			HZInterstitialAd.Fetch ();
		}

		// Marked finished after either path, even when no ADG setup happened.
		InitFinished();
	}

	public override void InitFinished(){
		isInitFinished = true;
		Debug.Log("Ad Init finished");
	}

	public bool GetInitFinished() {
		return isInitFinished;
	}

	void Awake() {
		// A second tagged copy arriving with a new scene finds two objects and destroys itself, so
		// the first one keeps living through scene loads.
		GameObject[] gameobjs = GameObject.FindGameObjectsWithTag("AdManager");
		if (gameobjs.Length > 1) {
			Destroy(gameObject);
		}
		else {
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start() {
		Init();
		ShowBanner();
	}

	/// <summary>
	/// Built as a field initializer, which cannot refer to this instance, so it reaches the manager
	/// through ManagerBase&lt;AdManager&gt;.Instance.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
		if ( adState.Equals("show") ) {
			Debug.Log("show ad");
		}
		if ( adState.Equals("hide") ) {
			Debug.Log("hide ad");
		}
		if ( adState.Equals("click") ) {
			Debug.Log("click ad");
		}
		if ( adState.Equals("failed") ) {
			Debug.Log("failed ad");
		}
		if ( adState.Equals("available") ) {
			Debug.Log("available ad");
		}
		if ( adState.Equals("fetch_failed") ) {
			Debug.Log("fetch_failed ad");
		}
		if ( adState.Equals("audio_starting") ) {
			// Music stops when ad audio starts and is restarted on Title or BuyGold only after an
			// incomplete video or a completed coin reward.
			ManagerBase<SoundManager>.Instance.StopBgm();
			Debug.Log("audio_starting ad");
		}
		if ( adState.Equals("audio_finished") ) {
			Debug.Log("audio_finished ad");
		}
		if ( adState.Equals("incentivized_result_complete")) {
			ManagerBase<AdManager>.Instance.RewardVideoComplete();
			Debug.Log("incentivized ad complete");
		}
		if ( adState.Equals("incentivized_result_incomplete")) {
			// Nothing is granted, but the music stopped on "audio_starting" comes back as it does
			// after a completed video.
			if (Application.loadedLevelName == "Title" || Application.loadedLevelName == "BuyGold") {
				ManagerBase<SoundManager>.Instance.PlayBgm("Generic - Armies and Kingdoms (adventure)");
			}
			Debug.Log("incentivized ad incomplete");
		}
	};

	public void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)){

			// A true result ends the Escape handling here; otherwise the application quits.
			if (HeyzapAds.OnBackPressed ()) {
				return;
			}

			Application.Quit ();
		}
	}

	void OnApplicationQuit() {
		DestroyBanner();
	}

	public void ShowBanner() {
		if (isADGInit && LocalizationManager.CurrentLanguageCode == "ja" && Application.platform == RuntimePlatform.IPhonePlayer) {
			ADGUnitySDK.showADG();
		}else{
			HZBannerShowOptions bannerOptions = new HZBannerShowOptions();
			bannerOptions.Position = HZBannerShowOptions.POSITION_TOP;
			HZBannerAd.ShowWithOptions (bannerOptions);
		}
	}

	//show fullscreen
	public void ShowInterstitial(){
		if (isADGInit && LocalizationManager.CurrentLanguageCode == "ja" && Application.platform == RuntimePlatform.IPhonePlayer) {
			ADGUnitySDK.showInterADG();
		} else if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show ();
		}
	}

	public void HideBanner() {
		if (isADGInit && LocalizationManager.CurrentLanguageCode == "ja" && Application.platform == RuntimePlatform.IPhonePlayer) {
			ADGUnitySDK.hideADG();
		}else {
			HZBannerAd.Hide();
		}
	}

	public void DestroyBanner() {
		// Both SDKs are finished whichever one was in use, and the flags reset so Init would run
		// full setup again.
		ADGUnitySDK.finishADG();
		HZBannerAd.Destroy();

		isInitFinished = false;
		isHeyzapInit = false;
		isADGInit = false;
	}

	//show Rewarded Video
	public void ShowRewardVideoAd() {
		// Nothing happens when no video is available.
		if (HZIncentivizedAd.IsAvailable ()) {
			HZIncentivizedAd.Show ();
		}
	}

	private void RewardVideoComplete() {
		// After scene 3 or 8 the reward restores a life and, one second later, SausageInit
		// reinitializes BattleManager; after the other listed scenes it grants the movie coins
		// instead.
		if (rewardIsReplay) {
			ManagerBase<BattleManager>.Instance.RecoverLife();
			// Invoke finds the method by its name string, so renaming SausageInit breaks this
			// delayed call.
			ManagerBase<AdManager>.Instance.Invoke ("SausageInit", 1f);
		} else {
			ManagerBase<PlayerData>.Instance.GetMovieCoin();
			// Each receiver is looked up by name and told to refresh its coin display only if it
			// exists in the current scene.
			if (GameObject.Find ("UI Root") != null) {
				GameObject.Find ("UI Root").SendMessage ("UpdateCoin");
			}

			//complete of buy gold display finish movie
			if (GameObject.Find ("BuyGoldManager") != null) {
				GameObject.Find ("BuyGoldManager").SendMessage ("UpdateCoin");
			}

			if (Application.loadedLevelName == "Title" || Application.loadedLevelName == "BuyGold") {
				ManagerBase<SoundManager>.Instance.PlayBgm("Generic - Armies and Kingdoms (adventure)");
			}
		}
	}

	void SausageInit() {
		ManagerBase<BattleManager>.Instance.Init ();
	}

	void OnLevelWasLoaded(int level) {
		// Index 7 hides the banner but keeps coin rewards, and indexes not listed leave the banner
		// and the flag as they were.
		switch (level) {
			case 0: // Init
			case 1: // Loading
			case 2: // Title
			case 4: // Sausage
			case 5: // Lottery
			case 6: // SelectCharacter
				ShowBanner();
				rewardIsReplay = false;
				break;
			case 7: // BuyGold
				HideBanner();
				rewardIsReplay = false;
				break;
			case 3: // Result
			case 8: // 復活
				HideBanner();
				rewardIsReplay = true;
				break;
			default:
				break;
			}
	}
}
