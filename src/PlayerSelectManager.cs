/*
 * Builds the sausage selection screen: for each player view, a template item is cloned once per
 * owned sausage with its model and name. Each clone is named after its index in
 * CommonConst.SAUSAGE_DATA_LIST. Both views report their centred item through
 * UICenterOnChild.onCenter to UpdatePageController, which parses that name into
 * GameMain.player1Sausage or player2Sausage, so the names must stay numeric indices. In single
 * mode the second view's parent is hidden and never filled. The buttons play a sound and load
 * Title, Battle or BuyGold.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerSelectManager : MonoBehaviour {
	
    private const string playerSelectImgName = "title_1player";
    private const string playersSelectImgName = "title_2players";

	public UILabel coinLabel;

	public GameObject player1SelectView;

	public GameObject player2SelectView;

	public GameObject lapchon;

	private void Awake() {
        SoundManager.Instance.PlayBgm("Tavern Lively (LOOP)");

		player1SelectView.transform.GetComponent<UICenterOnChild>().onCenter += UpdatePageController;
		SetSausage(player1SelectView.transform);
		//1Pモードの場合は2P側のviewを消す
		if(GameMain.playMode == PlayMode.SINGLE_MODE) {
			player2SelectView.transform.parent.gameObject.SetActive(false);
		} else {
			player2SelectView.transform.GetComponent<UICenterOnChild>().onCenter += UpdatePageController;
			SetSausage(player2SelectView.transform);
		}
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
	}

	/// <summary>
	/// The parent's first child is the template; clones are added after it, so it stays at index 0
	/// and is hidden once cloning ends.
	/// </summary>
	private void SetSausage(Transform parent) {
		GameObject itemNode = parent.GetChild(0).gameObject;
		int placed = 0;
		for(int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
			int sausageNo = CommonConst.SAUSAGE_DATA_LIST[i].No;
			// Sausages with a count of 0 get no item.
			if(ManagerBase<PlayerData>.Instance.GetSausageCount(sausageNo) > 0) {
				GameObject item = Instantiate(itemNode);
				// The name holds the list index i, not the sausage No; UpdatePageController parses
				// it back.
				item.name = i.ToString();
	    		item.transform.parent = parent;
	    		item.transform.localScale = Vector3.one;
				// Each owned item is placed 250 units after the one before it, so the list has no gaps.
				item.transform.localPosition = new Vector3(0, 250 * placed++, 0);
				// The status panel starts hidden, but its NameLabel is still filled.
				item.transform.FindChild("Status").gameObject.SetActive(false);
				item.transform.FindChild("Status/NameLabel").GetComponent<UILabel>().text = CommonConst.SAUSAGE_DATA_LIST[i].Name;
				GameObject sausage = null;
				// Index 14 uses the lapchon object in place of a Resources prefab.
				if(i == 14) {
					sausage = Instantiate(lapchon);
				} else {
					sausage = Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[i].PrefabName)) as GameObject;
				}
				sausage.transform.parent = item.transform.FindChild("Sausage/PlayerSausage/PlayerSausage");
				sausage.transform.localEulerAngles = Vector3.zero;
				sausage.transform.localScale = Vector3.one;
				sausage.transform.localPosition = Vector3.zero;
				sausage.gameObject.SetActive(true);
				item.transform.FindChild("Sausage/PlayerSausage/PlayerSausage").GetComponent<Animator>().SetBool("Stop", true);
				item.GetComponent<SelectItem>().SetData(i);
			}
		}
		// Hiding the template leaves only owned sausages in the list.
		itemNode.SetActive(false);
	}

	/// <summary>
	/// Runs only when the status panel is inactive: it zeroes the four gauges, waits a frame and
	/// shows the panel. Over 0.4 s it then fills Bar to the elapsed fraction and each stat gauge to
	/// its stat over its maximum times that fraction, stopping early if the panel is hidden.
	/// </summary>
	private IEnumerator ShowPlayer1StatusAnim(Transform playerStatusTran, int sausageNo) {
		GameObject playerStatusObj = playerStatusTran.gameObject;
		float nowTime = 0f;
		float maxTime = 0.4f;
		if(!playerStatusObj.activeSelf) {
			playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = 0;
			yield return null;
			playerStatusObj.SetActive(true);
			while(nowTime <= maxTime && playerStatusObj.activeSelf) {
				nowTime += Time.deltaTime;
				if(nowTime > maxTime) {
					nowTime = maxTime;
				}
				playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = nowTime / maxTime;
				playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp / CommonConst.MAX_HP * nowTime / maxTime;
				playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed / CommonConst.MAX_SPEED * nowTime / maxTime;
				playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack / CommonConst.MAX_ATTACK * nowTime / maxTime;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Same steps as ShowPlayer1StatusAnim, applied to the second player's panel.
	/// </summary>
	private IEnumerator ShowPlayer2StatusAnim(Transform playerStatusTran, int sausageNo) {
		GameObject playerStatusObj = playerStatusTran.gameObject;
		float nowTime = 0f;
		float maxTime = 0.4f;
		if(!playerStatusObj.activeSelf) {
			playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = 0;
			playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = 0;
			yield return null;
			playerStatusObj.SetActive(true);
			while(nowTime <= maxTime && playerStatusObj.activeSelf) {
				nowTime += Time.deltaTime;
				if(nowTime > maxTime) {
					nowTime = maxTime;
				}
				playerStatusTran.FindChild("Bar").GetComponent<UISprite>().fillAmount = nowTime / maxTime;
				playerStatusTran.FindChild("LifeGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp / CommonConst.MAX_HP * nowTime / maxTime;
				playerStatusTran.FindChild("SpeedGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed / CommonConst.MAX_SPEED * nowTime / maxTime;
				playerStatusTran.FindChild("PowerGauge").GetComponent<UISprite>().fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack / CommonConst.MAX_ATTACK * nowTime / maxTime;
				yield return null;
			}
		}
	}

	/// <summary>
	/// ページ更新のたびに呼ばれるイベント
	/// </summary>
	/// <param name="centerObj">Centered object.</param>
	private void UpdatePageController(GameObject centerObj) {
		// The view is told apart by its parent's name; any parent other than Player1Select sets
		// player 2.
		if(centerObj.transform.parent.name == "Player1Select") {
			GameMain.player1Sausage = int.Parse(centerObj.name);
		} else {
			GameMain.player2Sausage = int.Parse(centerObj.name);
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
    }

	public void BtnBackClick() {
		SoundManager.Instance.PlaySe("Fire Sound 3", 1f, 1f);
		SceneManager.LoadScene("Title");
	}

	public void BtnStartClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("Battle");
	}

	public void GoBuyGold() {
		// Stores the current scene name before leaving.
		GameMain.prevScene = SceneManager.GetActiveScene().name;
		SoundManager.Instance.PlaySe("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("BuyGold");
	}
}
