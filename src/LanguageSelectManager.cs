/*
 * Fills a scroll view with one button per language. Each button's GameObject name holds its list
 * index, which SelectLanguage parses back to store and activate that language.
 */
using UnityEngine;

public class LanguageSelectManager : MonoBehaviour {
	public Transform scrollTran;
	public GameObject template;
	
	//初期処理
	void Awake(){
		for(int i=0;i<CommonConst.LANGUAGE_LIST.Length;i++){
			GameObject obj = null;
			
			// The template itself becomes entry 0, and the clones are reparented and rescaled to
			// match it.
			if(i == 0){
				obj = template;
			}else{
				obj = Instantiate(template);
			}
			
			obj.transform.parent = scrollTran;
			obj.transform.localScale = Vector3.one;
			obj.name = i.ToString();
			
			obj.transform.FindChild("Label").GetComponent<UILabel>().text = CommonConst.DISPLAY_LANGUAGE_LIST[i];
		}
		
		scrollTran.GetComponent<UIScrollView>().ResetPosition();
	}
	
	//言語を選択する
	public void SelectLanguage(GameObject obj){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		ManagerBase<PlayerData>.Instance.Language = int.Parse(obj.name);
		ManagerBase<AdManager>.Instance.HideBanner();
		I2.Loc.LocalizationManager.CurrentLanguage = CommonConst.LANGUAGE_LIST[ManagerBase<PlayerData>.Instance.Language];
		// SendMessage needs an UpdateBtn receiver on the object named UI Root, such as
		// SettingManager's, or Unity logs an error.
		GameObject.Find("UI Root").SendMessage("UpdateBtn");
		ManagerBase<AdManager>.Instance.ShowBanner();
	}
	
	//ウィンドウを閉じる
	public void CloseWindow(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3",1f,1f);
		
		gameObject.SetActive(false);
	}
}
