/*
 * Fills and shows the detail panel for one collection entry, chosen by its 0-based index in
 * SAUSAGE_DATA_LIST. SetData sets the text, rarity badge, background (through
 * CollectionManager.SetBg) and a 3D model, and starts a short coroutine that fills the three stat
 * bars. Only one model instance is kept: the previous one is destroyed on each call. Entry 14
 * shows the lapchon object already in the scene instead of loading a prefab. Any left mouse
 * release restores CollectionManager's background and closes the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// サンドイッチの詳細を表示するウインドウの管理機能群
/// </summary>
public class DetailWindowManager : MonoBehaviour
{
    public CollectionManager collectionManager;

    public UILabel nameLabel;
    public UILabel detail;
    public UISprite life;
    public UISprite speed;
    public UISprite power;
    public UILabel lifeLabel;
    public UILabel speedLabel;
    public UILabel powerLabel;
    public UILabel skillNameLabel;
    public UILabel skillTextLabel;
    public Transform sausageTran;
    public GameObject lapchon;
    public GameObject lopeObj;
    public UILabel sausageCountLabel;
    public UISprite rareSprite;
    public UILabel rareSpriteLabel;

    private int sausageNo;
    private GameObject sausage;

    //サンドイッチ情報をUILabelに代入
    public void SetData(int i)
    {
        sausageNo = i;
        // sausageNo is set first because the coroutine reads it on each frame.
        StartCoroutine(ShowPlayer1StatusAnim());
        nameLabel.text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Name;
        detail.text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Detail;

        // SkillType 0 means no skill, so both skill labels are cleared.
        if (CommonConst.SAUSAGE_DATA_LIST[sausageNo].SkillType == 0)
        {
            skillNameLabel.text = string.Empty;
            skillTextLabel.text = string.Empty;
        }
        else
        {
            skillNameLabel.text = CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST[sausageNo].SausageSkillName);
            skillTextLabel.text = CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[sausageNo]);
        }
        // Removes the model from the previous call so models do not pile up under sausageTran.
        if (sausage != null)
        {
            Destroy(sausage);
        }
        lapchon.gameObject.SetActive(false);

        sausageCountLabel.text = "x" + ManagerBase<PlayerData>.Instance.GetSausageCount(sausageNo + 1);
        // Index 14 uses the lapchon object instead of a prefab, and lopeObj is moved to layer 10.
        if (sausageNo == 14)
        {
            lapchon.gameObject.SetActive(true);
            lopeObj.layer = 10;
        }
        else
        {
            sausage = (GameObject)Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[sausageNo].PrefabName));
            sausage.transform.parent = sausageTran;
            sausage.transform.localEulerAngles = Vector3.zero;
            sausage.transform.localScale = Vector3.one;
            sausage.transform.localPosition = Vector3.zero;

            // Only the mesh child named by the entry's Mesh field is moved to layer 10.
            sausage.transform.FindChild(CommonConst.SAUSAGE_DATA_LIST[i].Mesh).gameObject.layer = 10;
            sausage.gameObject.SetActive(true);
        }

        CommonConst.Rare rare = CommonConst.SAUSAGE_DATA_LIST[i].Rare;
        rareSprite.GetComponent<UISprite>().spriteName = CommonConst.SPRITE_RARE_NAME[(int)rare - 1];
        rareSpriteLabel.text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[(int)rare - 1]);

        // Switches CollectionManager's background to this entry's rarity. ChangeBg sets it back
        // when the panel closes.
        collectionManager.SetBg((int)rare - 1);

        lifeLabel.text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp.ToString();
        speedLabel.text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed.ToString();
        powerLabel.text = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Fires on any left-button release, wherever it lands.
        if (Input.GetMouseButtonUp(0))
        {
            collectionManager.ChangeBg();
            collectionManager.HideDetail();
        }
    }

    //詳細の数値を表示するアニメーション
    private IEnumerator ShowPlayer1StatusAnim()
    {
        float nowTime = 0f;
        float maxTime = 0.4f;

        life.fillAmount = 0;
        speed.fillAmount = 0;
        power.fillAmount = 0;

        // Waits one frame so the bars are drawn empty before they fill.
        yield return null;

        while (nowTime < maxTime)
        {
            nowTime += Time.deltaTime;

            if (nowTime > maxTime)
            {
                nowTime = maxTime;
            }
            // Each bar grows linearly to stat / max over 0.4 s. For example, at nowTime 0.2 a bar
            // stands at half its final fill, and the clamp above makes the last frame land exactly
            // on it.
            life.fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].MaxHp / CommonConst.MAX_HP * nowTime / maxTime;
            speed.fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].PowerChargeSpeed / CommonConst.MAX_SPEED * nowTime / maxTime;
            power.fillAmount = CommonConst.SAUSAGE_DATA_LIST[sausageNo].Attack / CommonConst.MAX_ATTACK * nowTime / maxTime;
            yield return null;
        }
    }
}
