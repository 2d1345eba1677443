/*
 * Runs the title screen. Awake starts the endless tail-nudging coroutine, signs in for rankings
 * and sets the button states. Start plays the BGM, shows the coins, waits for the splash screen to
 * end and then runs the entry animation. The treasure, movie and gacha buttons are greyed and lose
 * their colliders while a timer runs, the tutorial flag is 1, coins are short, or no rewarded ad
 * is available. SetBtn applies this once, and Update repeats the checks every frame; other
 * handlers set static GameMain fields where needed and load the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour {
	public Rigidbody sausageTailRigid;
	public UILabel coinLabel;
	public UISprite treasureSprite;
	public UISprite movieSprite;
	public UISprite sausageGachaSprite;
	public UILabel treasureLabel;
	public UILabel treasureTimeLabel;
	public UILabel versionLabel;
	public GameObject logo;
	public GameObject[] footerBtn;
	public GameObject[] rightBtn;
	public GameObject crown;
	/// <summary>
	/// Cached in TitleAnim and used by SetAlpha, which iTween calls while the logo fades in.
	/// </summary>
	private UISprite uiSprite;
	
	//初期処理
	private void Awake(){
		versionLabel.text = "ver." + CommonConst.APP_VERSION;
		
		StartCoroutine(SausageAnim());
		
		RankingUtility.Auth();
		
		SetBtn();
	}
	
	//コインを更新する
	public void UpdateCoin(){
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
	}

	//ボタンの状態を変更する
	public void SetBtn(){
		// While the tutorial flag is 1 the button is greyed but neither label is switched, so both
		// keep their current active state.
		if(ManagerBase<PlayerData>.Instance.GetNextTreasureTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			treasureSprite.spriteName = "coin_g_icon_g";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
			
			if(ManagerBase<PlayerData>.Instance.IsTutorial == 0){
				string text = CommonFunc.GetTimeString(ManagerBase<PlayerData>.Instance.GetNextTreasureTime());
				
				treasureLabel.gameObject.SetActive(false);
				treasureTimeLabel.gameObject.SetActive(true);
				treasureTimeLabel.text = text;
			}
		}else{
			treasureLabel.gameObject.SetActive(true);
			treasureTimeLabel.gameObject.SetActive(false);
			
			treasureSprite.spriteName = "coin_g_icon_n";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// The comparison is strict, so a balance exactly equal to PLAY_GACHA_COIN enables the
		// gacha button.
		if(ManagerBase<PlayerData>.Instance.Coin < CommonConst.PLAY_GACHA_COIN || ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			sausageGachaSprite.spriteName = "sausage_g_icon_g";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		}else{
			sausageGachaSprite.spriteName = "sausage_g_icon_n";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// The movie button also needs a rewarded ad to be ready, so it stays greyed without one
		// even after its timer expires.
		if(ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1 || Heyzap.HZIncentivizedAd.IsAvailable() == false){
			movieSprite.spriteName = "play_icon_g";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		}else{
			movieSprite.spriteName = "play_icon_n";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	//ソーセージアニメ
	private IEnumerator SausageAnim(){
		while(true){
			yield return null;
			// Example: an x velocity of 0.1 becomes 0.2 on the next frame and 0.4 on the one
			// after, which ends the boost. y and z are reset to 0 each time it fires, and a
			// velocity of exactly 0 stays 0.
			if(Mathf.Abs(sausageTailRigid.velocity.x) < 0.3f){
				sausageTailRigid.velocity = new Vector3(sausageTailRigid.velocity.x*2,0,0);
			}
		}
	}
	
	//初期処理
	private IEnumerator Start () {
		ManagerBase<SoundManager>.Instance.PlayBgm("Generic - Armies and Kingdoms (adventure)");
		
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
		
		// TitleAnim waits until the splash screen has gone so its tweens do not play behind it.
		while(Application.isShowingSplashScreen){
			yield return null;
		}
		
		TitleAnim();
	}
	
	//タイトルアニメ
	public void TitleAnim(){
		// After a clear the crown is not shown here; CrownAnim drops it in instead.
		if(GameMain.isClear == false && ManagerBase<PlayerData>.Instance.GetSausageCount(25) > 0){
			crown.SetActive(true);
		}
		
		for(int i=0;i<footerBtn.Length;i++){
			// Each button starts 0.2 s after the previous one, so the fourth begins at 0.6 s, and
			// each move lasts 1 s.
			iTween.MoveTo(footerBtn[i],iTween.Hash("y", -0.75f,"easeType", "easeOutQuad","delay",0.2f*i,"time", 1.0f));
		}
		
		for(int i=0;i<rightBtn.Length;i++){
			iTween.MoveTo(rightBtn[i],iTween.Hash("x", 450,"easeType", "easeOutQuad","delay",0.2f*i,"time", 1.0f,"islocal",true));
		}
		uiSprite = logo.GetComponent<UISprite>();
		uiSprite.alpha = 0;
		
		// The logo fades from 0 to 1, starting 1 s in and lasting 2 s. iTween sends each value by
		// name to SetAlpha on this GameObject.
		iTween.ValueTo(gameObject,iTween.Hash(
    		"from", 0f,"to", 1f,
    		"delay",1.0f,"time", 2.0f,
    		"onupdate","SetAlpha"
		));
		
		if(GameMain.isClear == true){
			StartCoroutine(CrownAnim());
		}
	}
	
	//王冠アニメ
	private IEnumerator CrownAnim(){
		yield return new WaitForSeconds(2.0f);
		
		// The resting height is read before the crown is lifted to 600, so it can be tweened back
		// down to it.
		float nowCrownPosY = crown.transform.localPosition.y;
		crown.transform.SetLocalPositionY(600);
		crown.transform.FindChild("Glow").gameObject.SetActive(true);
		crown.SetActive(true);
		
		for(int i=0;i<footerBtn.Length;i++){
			iTween.MoveTo(crown,iTween.Hash("y", nowCrownPosY,"easeType", "easeOutQuad","time", 1.0f,"islocal",true));
		}
		
		// Clearing the flag makes the drop play only once; later visits go through TitleAnim's
		// first check instead.
		GameMain.isClear = false;
		
		ManagerBase<SoundManager>.Instance.PlaySe("WaterMagic_02",1f,1f);
		
		yield return new WaitForSeconds(2.0f);
	}
	
	//透明値を変更する
	private void SetAlpha(float value){
		uiSprite.alpha = value;
	}
	
	//毎フレーム判定を行う
	void Update () {
		// Same checks as SetBtn, repeated every frame so the treasure countdown text updates and
		// buttons unlock as timers run out or coins change.
		if(ManagerBase<PlayerData>.Instance.GetNextTreasureTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			treasureSprite.spriteName = "coin_g_icon_g";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
			
			if(ManagerBase<PlayerData>.Instance.IsTutorial == 0){
				string text = CommonFunc.GetTimeString(ManagerBase<PlayerData>.Instance.GetNextTreasureTime());
				
				treasureLabel.gameObject.SetActive(false);
				treasureTimeLabel.gameObject.SetActive(true);
				treasureTimeLabel.text = text;
			}
		}else{
			treasureLabel.gameObject.SetActive(true);
			treasureTimeLabel.gameObject.SetActive(false);
			
			treasureSprite.spriteName = "coin_g_icon_n";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		if(ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1 || Heyzap.HZIncentivizedAd.IsAvailable() == false){
			movieSprite.spriteName = "play_icon_g";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		}else{
			movieSprite.spriteName = "play_icon_n";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		if(ManagerBase<PlayerData>.Instance.Coin < CommonConst.PLAY_GACHA_COIN || ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			sausageGachaSprite.spriteName = "sausage_g_icon_g";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		}else{
			sausageGachaSprite.spriteName = "sausage_g_icon_n";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	//Play1pクリック
	public void Play1pClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		// A tutorial flag of 1 sends the single-player button to the Tutorial scene instead of
		// Select.
		if(ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			GameMain.playMode = PlayMode.TUTORIAL;
			SceneManager.LoadScene("Tutorial");
		}else{
			GameMain.playMode = PlayMode.SINGLE_MODE;
			SceneManager.LoadScene("Select");
		}
	}
	
	//Play2pクリック
	public void Play2pClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		GameMain.playMode = PlayMode.BATTLE_MODE;
		
		SceneManager.LoadScene("Select");
	}
	
	//図鑑クリック
	public void CollectionClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		SceneManager.LoadScene("Collection");
	}
	
	//メニューボタンをクリック
	public void SettingBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		SceneManager.LoadScene("Setting");
	}
	
	//ソーセージガチャ画面へ
	public void GoSausageGacha(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		SceneManager.LoadScene("Gacha");
	}
	
	//宝箱画面へ
	public void GoCoinGacha(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		SceneManager.LoadScene("CoinTreasure");
	}
	
	//動画再生
	public void PlayMovie(){
		ManagerBase<AdManager>.Instance.ShowRewardVideoAd();
		Debug.LogWarning("MoviePlay");
	}
	
	//購入画面へ
	public void GoBuyGold(){
		// Recorded before loading, since static fields outlast the scene change.
		GameMain.prevScene = SceneManager.GetActiveScene().name;
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		SceneManager.LoadScene("BuyGold");
	}
	
	//リーダーボード
	public void RederBordBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		RankingUtility.ShowLeaderboardUI();
		
		Debug.LogWarning("リーダーボード");
	}
}
