/*
 * Settings screen. Awake applies the stored language to the localisation manager before UpdateBtn,
 * so the sound and reminder labels are looked up in that language. The sound and reminder toggles
 * flip 1/0 flags on PlayerData and rewrite their labels at once. The language and credit windows
 * are only activated here. ShowCreditRoll passes its request to the Gacha scene through static
 * GameMain fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingManager : MonoBehaviour {
	public UILabel soundLabel;
	public UILabel reminderLabel;
	public UILabel languageLabel;
	public GameObject languageSelectWindow;
	public GameObject creditWindow;
	public GameObject creditRollBtn;
	
	//初期処理
	void Awake(){
		SetLanguage();
		UpdateBtn();
		
		// The credit roll button appears only when GetSausageCount(25) returns more than zero.
		if(ManagerBase<PlayerData>.Instance.GetSausageCount(25) > 0){
			creditRollBtn.SetActive(true);
		}else{
			creditRollBtn.SetActive(false);
		}
	}
	
	//ボタン更新
	public void UpdateBtn(){
		if(ManagerBase<PlayerData>.Instance.Sound == 1){
			soundLabel.text = CommonFunc.GetLocalizeText("Sound On");
		}else{
			soundLabel.text = CommonFunc.GetLocalizeText("Sound Off");
		}
		
		if(ManagerBase<PlayerData>.Instance.IsReminder == 1){
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder On");
		}else{
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder Off");
		}
	}
	
	//言語を変更する
	public void ChangeLanguage(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		languageSelectWindow.gameObject.SetActive(true);
	}
	
	//言語を設定
	private void SetLanguage(){
		I2.Loc.LocalizationManager.CurrentLanguage = CommonConst.LANGUAGE_LIST[ManagerBase<PlayerData>.Instance.Language];
		// Both parts are looked up after CurrentLanguage is set, so the label shows the newly
		// applied language.
		languageLabel.text = CommonFunc.GetLocalizeText("Language") + " : " + CommonFunc.GetLocalizeText("Language Select");
	}
	
	//クレジットを表示
	public void ShowCredit(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		creditWindow.SetActive(true);
	}
	
	//クレジットロールを表示
	public void ShowCreditRoll(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		// Static fields survive LoadScene, so both are set before the load.
		GameMain.sausageGachaGetNo = 25;
		GameMain.isCreditRoll = true;
		SceneManager.LoadScene("Gacha");
	}
	
	//サウンドボタンクリック
	public void SoundBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		// Any value other than 1 counts as off, so the else branch turns sound on.
		if(ManagerBase<PlayerData>.Instance.Sound == 1){
			ManagerBase<PlayerData>.Instance.Sound = 0;
			soundLabel.text = CommonFunc.GetLocalizeText("Sound Off");
			ManagerBase<SoundManager>.Instance.StopBgm();
		}else{
			ManagerBase<PlayerData>.Instance.Sound = 1;
			soundLabel.text = CommonFunc.GetLocalizeText("Sound On");
			// Turning sound back on starts the same track TitleManager plays, not whatever track
			// was playing before.
			ManagerBase<SoundManager>.Instance.PlayBgm("Generic - Armies and Kingdoms (adventure)");
		}
	}
	
	//リマインダーボタンをクリック
	public void ReminderBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		if(ManagerBase<PlayerData>.Instance.IsReminder == 1){
			ManagerBase<PlayerData>.Instance.IsReminder = 0;
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder Off");
		}else{
			ManagerBase<PlayerData>.Instance.IsReminder = 1;
			reminderLabel.text = CommonFunc.GetLocalizeText("Reminder On");
		}
	}
	
	//タイトルへ戻る
	public void BackBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3",1f,1f);
		
		SceneManager.LoadScene("Title");
	}

	//Twitter
	public void TwitterBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		Application.OpenURL("https://twitter.com/examplegame");
	}
	
	//Facebook
	public void FacebookBtnClick(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		Application.OpenURL("https://www.facebook.com/ExampleGame/");
	}
}
