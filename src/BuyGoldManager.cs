/*
 * Runs the gold shop screen. It keeps the coin label in step with PlayerData, enables or disables
 * the free reward-video button, and sends taps on paid packs to PurchaseManager. Each pack
 * button's GameObject name is its pack number: 0 is the free item, and 1–5 are coinList keys,
 * which become a 0-based store index by subtracting one. Price labels are read from the store
 * controller in Start, so it must be initialized by then. Multi-touch is off while the screen is
 * open and is turned back on by BackBtnClick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing;

public class BuyGoldManager : ManagerBase<BuyGoldManager>
{
    public UILabel coinLabel;
    public UISprite gold1000;
    [SerializeField]
    public UILabel[] goldLabels;
    /// <summary>
    /// Maps pack number (1–5) to price and coin amount. For example, key 2 gives 7000 coins for
    /// money 600.
    /// </summary>
    private Dictionary<int, CoinData> coinList;

    public BuyGoldManager()
    {
        coinList = new Dictionary<int, CoinData>
        {
            {1,new CoinData(120,1000)},
            {2,new CoinData(600,7000)},
            {3,new CoinData(1200,20000)},
            {4,new CoinData(2400,50000)},
            {5,new CoinData(6000,150000)},
        };
    }

    public class CoinData
    {
        public int money;
        public int coin;
        public CoinData(int money, int coin)
        {
            this.money = money;
            this.coin = coin;
        }
    }
   

    public override void Init()
    {
    }

    public override void InitFinished()
    {

    }


    public void Update()
    {
        // Checked every frame so the video button follows the cooldown and ad availability. It is
        // gray and unclickable while a movie cooldown is pending, during the tutorial, or when no
        // incentivized ad is ready.
        if (ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1 || Heyzap.HZIncentivizedAd.IsAvailable() == false)
        {
            gold1000.gameObject.GetComponent<BoxCollider>().enabled = false;
            gold1000.GetComponent<UISprite>().spriteName = "coin01_gray";
        }
        else
        {
            gold1000.gameObject.GetComponent<BoxCollider>().enabled = true;
            gold1000.GetComponent<UISprite>().spriteName = "sell_01";
        }
    }

    public void UpdateCoin()
    {
        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
    }

    void Awake()
    {
        /*素早く連打するとコインが移動するまで入力を受け付けなくなる
         素早く連打するために入力を受け付けないようにする */
        Input.multiTouchEnabled = false;
        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
    }
    // Use this for initialization
    void Start()
    {
        SetBtn();
    }

    public void OnClickItem(GameObject obj)
    {
        // Button names must be plain integers, or int.Parse throws.
        int num = int.Parse(obj.name);
        if (num == 0)
        {
            Debug.LogWarning("無料");
        }
        else
        {
            Debug.LogWarning(coinList[num].money + " : " + coinList[num].coin);
            // Store products are 0-based, so pack 1 buys product 0.
            ManagerBase<PurchaseManager>.Instance.BuyConsumable(num - 1);
        }
    }

    public void AddCoin(int itemNo)
    {
        // itemNo is the 1-based coinList key, not the store index. A key outside 1–5 throws.
        ManagerBase<PlayerData>.Instance.AddCoin(coinList[itemNo].coin);
        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
    }

    public void BackBtnClick()
    {
        Input.multiTouchEnabled = true;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3", 1f, 1f);
        SceneManager.LoadScene(GameMain.prevScene);
    }

    //ビデオ再生
    public void PlayMovie()
    {
        ManagerBase<AdManager>.Instance.ShowRewardVideoAd();
    }
    //ボタン設定
    public void SetBtn()
    {
        if (ManagerBase<PlayerData>.Instance.GetNextMovieTime() > 0 || ManagerBase<PlayerData>.Instance.IsTutorial == 1 || Heyzap.HZIncentivizedAd.IsAvailable() == false)
        {
            gold1000.gameObject.GetComponent<BoxCollider>().enabled = false;
            gold1000.GetComponent<UISprite>().spriteName = "coin01_gray";
        }

        for (int i = 0; i < goldLabels.Length; i++)
        {
            // Labels are matched to store products by position, so goldLabels must not outnumber
            // products.all.
            goldLabels[i].text = PurchaseManager.m_StoreController.products.all[i].metadata.localizedPriceString;
        }
    }
    //ゴールド購入
    public void PurchaseCoins(GameObject obj)
    {
        int num = int.Parse(obj.name);

        if (num > 0)
        {
            ManagerBase<PurchaseManager>.Instance.BuyConsumable(num-1);
        }
    }
}
