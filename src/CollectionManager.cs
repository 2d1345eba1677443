/*
 * Builds the collection screen. On Awake it clones one card per entry of
 * CommonConst.SAUSAGE_DATA_LIST under collectionTran. Each card holds a spinning copy of that
 * entry's prefab, a rarity badge, and a lock overlay when the player owns none. Card names are the
 * 0-based list index, while PlayerData counts use index + 1. Tapping a card either opens
 * DetailWindowManager (when owned) or, for a legendary whose material counts are met, stores the
 * index in GameMain.sausageGachaGetNo and loads the Gacha scene. Per-rarity counts are read once
 * in Awake and reused by ChangeBg and SelectSausage, so they do not follow later changes to
 * PlayerData within the scene.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

/// <summary>
/// コレクション画面の表示管理機能群
/// </summary>
public class CollectionManager : MonoBehaviour
{

    public Material rockMaterial;
    public Transform collectionTran;
    public GameObject template;
    public Blur blur;
    public GameObject frontRoot;

    //サンドイッチの詳細表示
    public DetailWindowManager detailWindowManager;

    public RuntimeAnimatorController collectionRotateAnimator;
    public UILabel commonCountLabel;
    public UILabel rareCountLabel;
    public UILabel epicCountLabel;
    public UILabel legendaryCountLabel;

    public GameObject allowLeft;
    public GameObject allowRight;
    public UILabel coinLabel;   //所持コイン
    public UISprite bgSprite;

    /// <summary>
    /// Scroll bounds in collectionTran local x. Update compares against them to show the left and
    /// right arrow hints.
    /// </summary>
    private float startPos;
    private float endPos;

    private int commonCount;
    private int rareCount;
    private int epicCount;
    private int legendaryCount;

    private readonly string[] BG_LIST = {
                                            "collection_back",
                                            "collection_back",
                                            "collection_back",
                                            "collection_back"
                                        };         //コレクション画面背景BG

    /// <summary>
    /// Per-entry vertical offset added to the prefab's first child so it sits on the tray. It is
    /// indexed by list position, so it needs at least as many entries as SAUSAGE_DATA_LIST.
    /// </summary>
    private readonly float[] POSITION_Y = {
                                              0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f,
                                              0f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 0f, 0f,
                                              0f, 0f, 0f, -0.6f, 0f, 0f, -1f
                                          };

    /// <summary>
    /// Per-entry base rotation for the spin tween. Only y is swept by 360, so x and z set the fixed
    /// tilt. It is indexed by list position, like POSITION_Y.
    /// </summary>
    private readonly Vector3[] TWEEN_ROTATION = {
                                                    new Vector3(90f, 0f, 0f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(90f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(90f, 0f, 0f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(0f, 90f, -30f),
                                                    new Vector3(60f, 0f, 0f),
                                                    new Vector3(60f, 0f, 0f)
                                                };

    /// <summary>
    /// 起動
    /// </summary>
    private void Awake()
    {
        // The detail overlay and blur start hidden. SelectSausage turns them on, and HideDetail
        // turns them off.
        frontRoot.SetActive(false);
        blur.enabled = false;

        //ISausageデータからサンドイッチを生成
        commonCount = ManagerBase<PlayerData>.Instance.GetSausageCountByRare(CommonConst.Rare.Common);
        rareCount = ManagerBase<PlayerData>.Instance.GetSausageCountByRare(CommonConst.Rare.Rare);
        epicCount = ManagerBase<PlayerData>.Instance.GetSausageCountByRare(CommonConst.Rare.Epic);
        legendaryCount = ManagerBase<PlayerData>.Instance.GetSausageCountByRare(CommonConst.Rare.Legendary);

        // The "x" prefix is the label format, e.g. "x3".
        commonCountLabel.text = "x" + commonCount;
        rareCountLabel.text = "x" + rareCount;
        epicCountLabel.text = "x" + epicCount;
        legendaryCountLabel.text = "x" + legendaryCount;
       
        coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
        ManagerBase<SoundManager>.Instance.PlayBgm("Rise");
        //サンドイッチデータの数分回る。
        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
        {
            GameObject g = Instantiate(template);
            // The name carries the list index so SelectSausage can get it back with int.Parse.
            g.name = i.ToString();
            g.transform.parent = collectionTran;
            g.transform.localScale = Vector3.one;

            // The prefab path comes from the data entry. Resources.Load returns null for a wrong
            // path, and the cast then fails in Instantiate.
            GameObject prefabG = (GameObject)Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[i].PrefabName));
            //トレー用補正
            var pos = prefabG.transform.GetChild(0).transform.localPosition;
            // Only the first child is shifted and spun, so a prefab's model must be its child 0.
            prefabG.transform.GetChild(0).transform.localPosition = new Vector3(pos.x, pos.y + POSITION_Y[i], pos.z);
            TweenRotation tweenRot = prefabG.transform.GetChild(0).gameObject.AddComponent<TweenRotation>();
            tweenRot.from = new Vector3(TWEEN_ROTATION[i].x, TWEEN_ROTATION[i].y, TWEEN_ROTATION[i].z);
            // Sweeps y from the base value to base + 360 over 3 seconds in Loop style, so the
            // model turns once every 3 seconds without a jump. For example, entry 4 spins from (0,
            // 90, -30) to (0, 450, -30).
            tweenRot.to = new Vector3(TWEEN_ROTATION[i].x, 360 + TWEEN_ROTATION[i].y, TWEEN_ROTATION[i].z);
            tweenRot.duration = 3;
            tweenRot.style = UITweener.Style.Loop;
            tweenRot.PlayForward();

            // Reparented under the card's "Sausage/PlayerSausage" node. Local position and scale
            // are then reset relative to that parent.
            prefabG.transform.parent = g.transform.FindChild("Sausage/PlayerSausage");
            prefabG.transform.localPosition = new Vector3(-8, -3, 0);
            prefabG.transform.localScale = Vector3.one;
            prefabG.gameObject.SetActive(true);

            //質を取得し、それによって文字色と枠色を変える。(レア・エピック・レジェンダリー)
            CommonConst.Rare rare = CommonConst.SAUSAGE_DATA_LIST[i].Rare;
            GameObject rareSprite = g.transform.FindChild("RareSprite").gameObject;
            // Rare enum values start at 1 here: (int)rare - 1 indexes RARE_NAME and
            // SPRITE_LARGE_RARE_NAME, so Common maps to slot 0.
            rareSprite.transform.FindChild("RareLabel").GetComponent<UILabel>().text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[(int)rare - 1]);

            GameObject rock = g.transform.FindChild("Rock").gameObject;
            // PlayerData ids are 1-based, so list index 0 is sausage 1.
            int num = ManagerBase<PlayerData>.Instance.GetSausageCount(i + 1);
            rareSprite.GetComponent<UISprite>().spriteName = CommonConst.SPRITE_LARGE_RARE_NAME[(int)rare - 1];
            rareSprite.GetComponent<UISprite>().MakePixelPerfect();

            rareSprite.SetActive(true);

            //もし持っていない場合は白いサンドイッチ。持っている場合は質によって画像を切り替える。
            if (num == 0)
            {
                // Unowned entries get rockMaterial on the mesh named by the entry's Mesh field,
                // instead of their normal look.
                prefabG.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[i].Mesh).GetComponent<SkinnedMeshRenderer>().material = rockMaterial;
                rock.gameObject.SetActive(true);
                //レジェンダリーの場合はサンドイッチを残す条件を表示
                if (rare == CommonConst.Rare.Legendary)
                {
                    // A legendary is unlocked by owned counts per rarity, not by buying it. Each
                    // of the four rows shows the needed count. Rows not met are prefixed with the
                    // NGUI color tag [FF6666], and any unmet row keeps isMaterialEnough false.
                    int commonNeed = CommonConst.SAUSAGE_DATA_LIST[i].NeedCommonCount;
                    int rareNeed = CommonConst.SAUSAGE_DATA_LIST[i].NeedRareCount;
                    int epicNeed = CommonConst.SAUSAGE_DATA_LIST[i].NeedEpicCount;
                    int legendaryNeed = CommonConst.SAUSAGE_DATA_LIST[i].NeedLegendaryCount;
                    bool isMaterialEnough = true;

                    if (commonCount >= commonNeed)
                    {

                        rock.transform.FindChild("Common/CountLabel").GetComponent<UILabel>().text = commonNeed.ToString();
                    }
                    else
                    {
                        isMaterialEnough = false;
                        rock.transform.FindChild("Common/CountLabel").GetComponent<UILabel>().text = "[FF6666]" + commonNeed.ToString();
                    }
                    if (rareCount >= rareNeed)
                    {
                        rock.transform.FindChild("Rare/CountLabel").GetComponent<UILabel>().text = rareNeed.ToString();
                    }
                    else
                    {
                        isMaterialEnough = false;
                        rock.transform.FindChild("Rare/CountLabel").GetComponent<UILabel>().text = "[FF6666]" + rareNeed.ToString();
                    }
                    if (epicCount >= epicNeed)
                    {
                        rock.transform.FindChild("Epic/CountLabel").GetComponent<UILabel>().text = epicNeed.ToString();
                    }
                    else
                    {
                        isMaterialEnough = false;
                        rock.transform.FindChild("Epic/CountLabel").GetComponent<UILabel>().text = "[FF6666]" + epicNeed.ToString();
                    }

                    if (legendaryCount >= legendaryNeed)
                    {
                        rock.transform.FindChild("Legendary/CountLabel").GetComponent<UILabel>().text = legendaryNeed.ToString();
                    }
                    else
                    {
                        isMaterialEnough = false;
                        rock.transform.FindChild("Legendary/CountLabel").GetComponent<UILabel>().text = "[FF6666]" + legendaryNeed.ToString();
                    }

                    //＊素材がそろっている場合、ゲットするのマークにして「ゲット可能」にする
                    if (isMaterialEnough)
                    {
                        // When every requirement is met, the lock overlay is replaced by the
                        // GetBtn on the card. SelectSausage repeats the same check before loading
                        // Gacha.
                        rock.gameObject.SetActive(false);
                        g.transform.FindChild("GetBtn").gameObject.SetActive(true);
                    }



                }
                //レジェンダリー以外は鍵マオーバー
                else
                {
                    // Non-legendary entries show a plain lock sprite, with all requirement rows
                    // under it hidden.
                    rock.GetComponent<UISprite>().spriteName = "lock";
                    foreach (Transform child in rock.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                rock.SetActive(false);
            }
            //いらない
            Rigidbody[] rigidbodys = prefabG.GetComponentsInChildren<Rigidbody>();
            // Every GameObject that holds a Rigidbody in the display copy is turned off, so only
            // the parts without one stay visible on the card.
            for (int j = 0; j < rigidbodys.Length; j++)
            {
                rigidbodys[j].gameObject.SetActive(false);
            }
        }
        // Lays out the finished cards in the grid first, then hides the template so it is not
        // shown itself, then resets the scroll view to its start.
        collectionTran.GetComponent<UIGrid>().Reposition();
        template.SetActive(false);
        collectionTran.GetComponent<UIScrollView>().ResetPosition();
        // startPos sits 200 units left of the reset position, so the left arrow appears once the
        // list has scrolled past that.
        startPos = collectionTran.localPosition.x - 200;
        // N % 2 + N / 2 is ceil(N / 2), the number of grid columns when cards are laid out two per
        // column, each 400 wide. For N = 7: 1 + 3 = 4 columns, so endPos = startPos - 1600 + 400,
        // then widened by the panel width.
        endPos = startPos + Mathf.CeilToInt(CommonConst.SAUSAGE_DATA_LIST.Length % 2 + (CommonConst.SAUSAGE_DATA_LIST.Length / 2)) * -400 + 400;
        endPos += collectionTran.GetComponent<UIPanel>().width;

        ChangeBg();
    }
    //現在の質に合わせて画像を変える。
    public void ChangeBg()
    {
        // Picks the background by the highest rarity the player owns at least one of, falling back
        // to index 0.
        if (legendaryCount > 0)
        {
            bgSprite.spriteName = BG_LIST[3];
        }
        else if (epicCount > 0)
        {
            bgSprite.spriteName = BG_LIST[2];
        }
        else if (rareCount > 0)
        {
            bgSprite.spriteName = BG_LIST[1];
        }
        else
        {
            bgSprite.spriteName = BG_LIST[0];
        }
    }

    //背景を変える
    public void SetBg(int rare)
    {
        // rare is a 0-based index into BG_LIST (0–3). DetailWindowManager passes (int)Rare - 1.
        bgSprite.spriteName = BG_LIST[rare];
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The left arrow shows while the content has moved further left than startPos, meaning
        // cards lie off to the left.
        if (collectionTran.localPosition.x < startPos)
        {
            allowLeft.SetActive(true);
        }
        else
        {
            allowLeft.SetActive(false);
        }
        // The right arrow shows until the content's x drops below endPos, the point where the last
        // column is in view.
        if (collectionTran.localPosition.x < endPos)
        {
            allowRight.SetActive(false);
        }
        else
        {
            allowRight.SetActive(true);
        }
    }

    //タイトルへ戻る
    public void GoTitle()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3", 1f, 1f);
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// サンドイッチの詳細を表示
    /// </summary>
    /// <param name="obj">Object.</param>
    public void SelectSausage(GameObject obj)
    {
        // Card names are list indices set in Awake.
        int num = int.Parse(obj.name);
        // Owned entries open the detail window with blur behind it. Unowned non-legendaries do
        // nothing.
        if (ManagerBase<PlayerData>.Instance.GetSausageCount(num + 1) > 0)
        {
            ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);

            blur.enabled = true;
            frontRoot.SetActive(true);
            detailWindowManager.SetData(int.Parse(obj.name));
        }
        else if (CommonConst.SAUSAGE_DATA_LIST[num].Rare == CommonConst.Rare.Legendary && ManagerBase<PlayerData>.Instance.GetSausageCount(num + 1) == 0)
        {
            // Repeats the material check from Awake against the counts cached there. If it passes,
            // the Gacha scene receives the entry's 0-based index through
            // GameMain.sausageGachaGetNo.
            SausageData data = CommonConst.SAUSAGE_DATA_LIST[num];
            int commonNeed = data.NeedCommonCount;
            int rareNeed = data.NeedRareCount;
            int epicNeed = data.NeedEpicCount;
            int legendaryNeed = data.NeedLegendaryCount;
            bool isMaterialEnough = true;

            if (commonCount < commonNeed)
            {
                isMaterialEnough = false;
            }
            if (rareCount < rareNeed)
            {
                isMaterialEnough = false;
            }
            if (epicCount < epicNeed)
            {
                isMaterialEnough = false;
            }
            if (legendaryCount < legendaryNeed)
            {
                isMaterialEnough = false;
            }


            if (isMaterialEnough)
            {
                GameMain.sausageGachaGetNo = num;
                SceneManager.LoadScene("Gacha");
            }
            else
            {
                Debug.Log("条件を満たしていません");
            }


        }
    }

    /// <summary>
    /// サンドイッチ詳細を隠す
    /// </summary>
    public void HideDetail()
    {
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
        blur.enabled = false;
        frontRoot.SetActive(false);
    }

    //ゴールド購入へ
    public void GoBuyGold()
    {
        // Saves the current scene name so the gold shop's back button returns here.
        GameMain.prevScene = SceneManager.GetActiveScene().name;
        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2", 1f, 1f);
        SceneManager.LoadScene("BuyGold");
    }

}
