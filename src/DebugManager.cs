/*
 * Debug test panel. Outside development builds, Awake deactivates and destroys the panel and this
 * component. Otherwise the button handlers cycle through sound tracks, wipe PlayerPrefs, grant
 * coins or sausages, and open the Gacha scene with a preset result. bgmNo and seNo keep each
 * cycle's position between presses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DebugManager : MonoBehaviour {
	public GameObject debugObj;
	public UILabel bgmNameLabel;
	public UILabel seNameLabel;
	/// <summary>
	/// 99 marks that nothing has played yet, so the first press starts at index 0.
	/// </summary>
	private int bgmNo = 99;
	private int seNo = 99;
	
	private string[] bgmList = {"Generic - Armies and Kingdoms (adventure)","Tavern Lively (LOOP)","Dungeon Warriors (Menu)","A Knights Tale","Hero March","Rise","The Evil Emperor"};
	/// <summary>
	/// Repeated names such as Axe 1 simply play again during the cycle.
	/// </summary>
	private string[] seList = {"Fire Sound 2","Fire Sound 3","Axe 1",
								"Coin 01","Treasure Chest (open)","Coins Bag 3",
								"Hit_09","Axe 1","Hit_01",
								"Sword 3","Male Voice C 2 (attack)","BLASTER Complex Fire Bright Trigger Charge Noisy Tail (stereo)",
								"Fire04@11","Hit_03","Axe 2",
								"Hit_02","Sword 2","Male Voice C 6 (heavy attack)",
								"BLASTER Complex Fire Robotic Charge Deep Release (stereo)","Fire Sound 2","SwordAttack_01",
								"Event 12","Event 8"};
	
	//初期処理(テストパネル)
	private void Awake(){
		if(Debug.isDebugBuild == false){
			debugObj.SetActive(false);
			Destroy(debugObj);
			Destroy(this);
		}else{
			debugObj.SetActive(true);
		}
	}
	
	//テストBGM
	public void TestBgm(){
		// With the seven BGM names, presses go 0 to 6, then the step to 7 reaches Length and wraps
		// to 0.
		if(bgmNo == 99){
			bgmNo = 0;
		}else{
			bgmNo ++;
			if(bgmNo >= bgmList.Length){
				bgmNo = 0;
			}
		}
		
		bgmNameLabel.text = bgmList[bgmNo];
		
		ManagerBase<SoundManager>.Instance.PlayBgm(bgmList[bgmNo]);
	}
	
	//テストSe
	public void TestSe(){
		if(seNo == 99){
			seNo = 0;
		}else{
			seNo ++;
			if(seNo >= seList.Length){
				seNo = 0;
			}
		}
		
		seNameLabel.text = seList[seNo];
		
		ManagerBase<SoundManager>.Instance.PlaySe(seList[seNo],1f,1f);
	}
	
	//Prefsを初期化する
	public void PrefsAllClear(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		PlayerPrefs.DeleteAll();
		
		// Init is called only after the wipe, so it runs against empty PlayerPrefs.
		ManagerBase<PlayerData>.Instance.Init();
	}
	
	//コインを追加する
	public void AddCoin(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		ManagerBase<PlayerData>.Instance.AddCoin(3000);
	}
	
	//チュートリアル
	public void Tutorial(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		ManagerBase<PlayerData>.Instance.IsTutorial = 1;
	}
	
	//ソーセージを全種類格納する
	public void GetAllSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		for(int i=0;i<CommonConst.SAUSAGE_DATA_LIST.Length;i++){
			ManagerBase<PlayerData>.Instance.AddSausage(CommonConst.SAUSAGE_DATA_LIST[i].No);
		}
	}
	
	//コモンのソーセージゲット
	public void AddCommonSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);

		GetSausage(CommonConst.Rare.Common);
	}
	
	//レアのソーセージゲット
	public void AddRareSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);

		GetSausage(CommonConst.Rare.Rare);
	}
	
	//エピックのソーセージゲット
	public void AddEpicSausage(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);

		GetSausage(CommonConst.Rare.Epic);
	}
	
	//ランダムでソーセージ追加
	private void GetSausage(CommonConst.Rare rare){
		// Collects the entries of the requested rarity. Random.Range with int bounds excludes the
		// upper one, so four matches give an index from 0 to 3.
		List<SausageData> sausageDataList = new List<SausageData>();
		
		for(int i=0;i<CommonConst.SAUSAGE_DATA_LIST.Length;i++){
			if(CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare){
				sausageDataList.Add(CommonConst.SAUSAGE_DATA_LIST[i]);
			}
		}
		
		// At least one entry must have that rarity, since an empty list leaves index 0 out of
		// range.
		SausageData sausageData = sausageDataList[Random.Range(0,sausageDataList.Count)];
		
		ManagerBase<PlayerData>.Instance.AddSausage(sausageData.No);
	}
	
	//レア確定ガチャ
	public void GachaRare(){
		// Static fields survive LoadScene, so the preset number is set before the load.
		GameMain.sausageGachaGetNo = 13;
		SceneManager.LoadScene("Gacha");
	}
	
	//エピック確定ガチャ
	public void GachaEpic(){
		GameMain.sausageGachaGetNo = 20;
		SceneManager.LoadScene("Gacha");
	}
	
	//レジェンダリー確定ガチャ
	public void GachaLegendary(){
		GameMain.sausageGachaGetNo = 25;
		SceneManager.LoadScene("Gacha");
	}
	
	//宝箱リセット
	public void ResetTreasureTime(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2",1f,1f);
		
		ManagerBase<PlayerData>.Instance.ResetTreasureTime();
	}
}
