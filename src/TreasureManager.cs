/*
 * Plays the treasure-chest reward scene: it decides a coin reward, runs the chest and camera
 * animation, credits the coins and marks the treasure collected in PlayerData. It then shows the
 * way on and logs a "Collect Coins" analytics event with the amount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class TreasureManager : MonoBehaviour
{
    public UILabel coinLabel;       //所持コイン
    public Animation tresureAnim;
    public Animator cameraAnim;

    public GameObject goGachaBtn;
    public GameObject goTitleBtn;

    public GameObject treasureParticle;
    public GameObject coinObj;

    public UILabel getCoinLabel;

    // Use this for initialization
    void Awake()
    {
        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
    }
    void Start()
    {
        StartCoroutine(TreasureOpenAnim());
    }

    /// <summary>
    /// 演出アニメーション開始
    /// </summary>
    /// <returns></returns>
    IEnumerator TreasureOpenAnim()
    {
        int getCoinValue = 0;
        // In the tutorial, the reward tops the balance up to exactly PLAY_GACHA_COIN. For example,
        // with a constant of 300 and 120 coins held, the reward is 180. Outside the tutorial it is
        // random from 100 to 300, since the int Range max of 301 is exclusive.
        if (ManagerBase<PlayerData>.Instance.IsTutorial == 1)
        {
            if (ManagerBase<PlayerData>.Instance.Coin < CommonConst.PLAY_GACHA_COIN)
            {
                getCoinValue = CommonConst.PLAY_GACHA_COIN - ManagerBase<PlayerData>.Instance.Coin;
            }
            else
            {
                getCoinValue = 0;
            }

        }
        else
        {

            getCoinValue = UnityEngine.Random.Range(100, 301);
        }

        getCoinLabel.text = "+" + getCoinValue;
        ManagerBase<SoundManager>.Instance.StopBgm();
        ManagerBase<SoundManager>.Instance.PlaySe("Treasure Chest (open)", 1f, 1f);
        // Timeline: 0.5 s, then the chest opens at 1.5× speed, 1.5 s later the coins are credited,
        // and 1 s after that the label updates.
        yield return new WaitForSeconds(0.5f);
        //宝箱アニメーション再生
        tresureAnim["box_open"].speed = 1.5f;
        tresureAnim.Play("box_open");
        cameraAnim.SetTrigger("TreasureOpen");
        //宝箱エフェクト
        treasureParticle.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        ManagerBase<SoundManager>.Instance.PlaySe("Coins Bag 3", 1f, 1f);
        ManagerBase<PlayerData>.Instance.AddCoin(getCoinValue);
        ManagerBase<PlayerData>.Instance.GetCoinTreasure();

        yield return new WaitForSeconds(1f);

        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();

        //コインが300以上ならガチャへ飛ばせるボタン表示
        if (ManagerBase<PlayerData>.Instance.Coin >= CommonConst.PLAY_GACHA_COIN)
        {
            //１回はタイトルへ戻すのでここでハンドを消す。
            if (ManagerBase<PlayerData>.Instance.IsTutorial != 1)
            {
                // The Gacha button's hand pointer is shown only in the tutorial. Its title button
                // also stays hidden there, so the Gacha button is the only way on.
                goGachaBtn.transform.FindChild("Hand").gameObject.SetActive(false);
            }
            goGachaBtn.SetActive(true);
        }
        //チュートリアル１回目でないならタイトルボタン表示
        if (ManagerBase<PlayerData>.Instance.IsTutorial != 1)
        {
            goTitleBtn.SetActive(true);
        }
        string eventName = "Collect Coins";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("coins", getCoinValue);
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
    }

    public void GoTitle()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
        SceneManager.LoadScene("Title");
    }
    public void GoGacha()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
        SceneManager.LoadScene("Gacha");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
