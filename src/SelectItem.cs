/*
 * Drives one entry of a scrolling selection list. Each frame the sausage model shrinks with its
 * distance from y = 0. When the entry comes within 0.2 of that line, its animation resumes and a
 * status panel appears with stat gauges that fill over 0.4 seconds. SetData must be called after
 * Awake, because it reads the cached sausage transform, and before the entry nears the centre,
 * because Update reads the rigid body array it fills.
 */
using UnityEngine;
using System.Collections;

public class SelectItem : MonoBehaviour {
	private Transform tran = null;
	private Transform sausageTran = null;
	private Transform statusTran = null;
	private int sausageNo = 0;
	private bool showStatusFlg = false;
	private Rigidbody[] rigidBodyList = null;
	
	//初期処理
	void Awake(){
		tran = transform;
		sausageTran = tran.FindChild("Sausage");
		statusTran = tran.FindChild("Status");
	}
	
	//Setter
	public void SetData(int no){
		// sausageNo indexes SAUSAGE_DATA_LIST directly in ShowPlayerStatusAnim, so it must be a
		// valid index into that table.
		sausageNo = no;
		rigidBodyList = sausageTran.GetComponentsInChildren<Rigidbody>();
		for(int i=0;i<rigidBodyList.Length;i++){
		}
		
		if(sausageTran.GetComponentInChildren<UltimateRope>() != null){
			sausageTran.GetComponentInChildren<UltimateRope>().DeleteRope(false);
		}
		
		// Clearing the flag lets a reused entry show its panel again the next time it enters the
		// band.
		showStatusFlg = false;
	}
	
	//毎フレーム判定を行う
	void Update () {
		float absY = Mathf.Abs(tran.position.y);
		
		// Example: at y = 0 the scale is 1, at 0.2 it is 0.9, at 1 it is 0.5, and at 2 it reaches
		// 0.
		sausageTran.localScale = Vector3.one * (1.0f - (absY / 2.0f));

		// The flag makes each crossing into or out of the band act once, instead of restarting the
		// coroutine every frame.
		if(absY <= 0.2f && showStatusFlg == false){
			showStatusFlg = true;
			StartCoroutine(ShowPlayerStatusAnim());
			
			sausageTran.FindChild("PlayerSausage/PlayerSausage").GetComponent<Animator>().SetBool("Stop",false);
			for(int i=0;i<rigidBodyList.Length;i++){
			}
		}
		if(absY > 0.2f && showStatusFlg == true){
			statusTran.gameObject.SetActive(false);
			showStatusFlg = false;
			
			sausageTran.FindChild("PlayerSausage/PlayerSausage").GetComponent<Animator>().SetBool("Stop",true);
			for(int i=0;i<rigidBodyList.Length;i++){
			}
		}
	}
	
	//プレイヤーステータスを演出付きで表示する
	IEnumerator ShowPlayerStatusAnim(){
		Transform playerStatusTran = statusTran;
		GameObject playerStatusObj = playerStatusTran.gameObject;
		
		// A SkillType of 0 leaves both skill labels blank.
		if(CommonConst.SAUSAGE_DATA_LIST[sausageNo].SkillType == 0){
			playerStatusTran.FindChild("SkillName").GetComponent<UILabel>().text = string.Empty;
			playerStatusTran.FindChild("SkillLabel").GetComponent<UILabel>().text = string.Empty;
		}else{
			playerStatusTran.FindChild("SkillName").GetComponent<UILabel>().text = CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST[sausageNo].SausageSkillName);
			playerStatusTran.FindChild("SkillLabel").GetComponent<UILabel>().text = CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[sausageNo]);
		}
		
		float nowTime = 0.0f;
		float maxTime = 0.4f;
		
		// When the panel is already active nothing is refreshed, so the labels keep their earlier
		// values.
		if(playerStatusObj.activeSelf == false){
			playerStatusTran.FindChild("LifeValue").GetComponent<UILabel>().text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp.ToString();
			playerStatusTran.FindChild("SpeedValue").GetComponent<UILabel>().text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed.ToString();
			playerStatusTran.FindChild("PowerValue").GetComponent<UILabel>().text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack.ToString();
			
			playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = 0.0f;
			playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = 0.0f;
			playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = 0.0f;
			playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = 0.0f;
			
			// One frame passes with the gauges at zero before the panel is shown, so it never
			// appears with old fill values; an item that left the band in that frame stays hidden.
			yield return null;
			
			playerStatusObj.SetActive(showStatusFlg);
			
			// nowTime is clamped to maxTime so the last pass fills each gauge to exactly its stat
			// ratio. The loop also stops as soon as Update hides the panel.
			while(nowTime <= maxTime && playerStatusObj.activeSelf == true){
				nowTime += Time.deltaTime;
				if(nowTime > maxTime){
					nowTime = maxTime;
				}
				
				playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = nowTime/maxTime;
				playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp/CommonConst.MAX_HP)*(nowTime/maxTime);
				playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed/CommonConst.MAX_SPEED)*(nowTime/maxTime);
				playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack/CommonConst.MAX_ATTACK)*(nowTime/maxTime);
				yield return null;
			}
		}
	}
}
