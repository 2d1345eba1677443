/*
 * Holds one sausage type's fixed parameters: battle stats, NPC scaling rates, sound and animation
 * names, skill condition and effect, per-tier gacha counts and asset names. Values come either
 * from the constructor or from Unity serialization of the private [SerializeField] fields, and
 * properties expose them read-only. PlayerData uses No to key saved counts and Rare to total them
 * by rarity. Name and Detail ignore the stored name and instead look up localized text keyed by
 * the number.
 */
using UnityEngine;
using System;

/// <summary>
/// [Serializable] on the class, together with [SerializeField] on the private fields, lets Unity
/// store and show these values without public setters.
/// </summary>
[Serializable]
public class SausageData
{
    /// <summary>
    /// PlayerData builds count keys from this number, and Name and Detail build localization keys
    /// from it. Two entries sharing a number would therefore share one saved count and one text.
    /// </summary>
    [SerializeField]
    //ソーセージ番号
    private int no;
    /// <summary>
    /// The constructor fills this by casting an int to CommonConst.Rare. An int with no matching
    /// enum member is still stored unchanged.
    /// </summary>
    [SerializeField]
    //レアリティ
    private CommonConst.Rare rare;
    /// <summary>
    /// Only stored and serialized; the Name property never reads this field.
    /// </summary>
    [SerializeField]
    //ソーセージ名
    private string name;
    [SerializeField]
    //HP
    private float maxHp;
    [SerializeField]
    //攻撃力
    private float attack;
    /// <summary>
    /// No constructor parameter sets this; the constructor always assigns 100.
    /// </summary>
    [SerializeField]
    //最大パワー
    private float maxPower;
    [SerializeField]
    //パワー補充スピード
    private float powerChargeSpeed;
    [SerializeField]
    //攻撃１のふっとばし力
    private float attack1MoveValue;
    [SerializeField]
    //攻撃２のふっとばし力
    private float attack2MoveValue;
    [SerializeField]
    //NPCのHPレート
    private float npcHpRate;
    [SerializeField]
    //NPCの攻撃力レート
    private float npcAttackRate;
    [SerializeField]
    //ごはん
    private int coin;
    [SerializeField]
    //設置数
    private int spring;
    [SerializeField]
    //ヒットSE１
    private string hitSe1;
    [SerializeField]
    //ヒットSE２
    private string hitSe2;
    [SerializeField]
    //スイングピッチ
    private float swingPitch;
    [SerializeField]
    //ソーセージスキル名
    private string sausageSkillName;
    [SerializeField]
    //スキル発動条件種類 1：破壊数　2：Numeberレベル
    private int conditionType;
    [SerializeField]
    //スキル発動条件値
    private int conditionValue;
    [SerializeField]
    //スキル効果種類 1：攻撃力上昇
    private int skillType;
    [SerializeField]
    //スキル効果値 攻撃力上昇、攻撃力上昇
    private int skillValue;
    [SerializeField]
    //破壊数
    private int destroyCount;

    /// <summary>
    /// Four per-tier counts, read back through NeedCommonCount to NeedLegendaryCount. This class
    /// only stores them and never compares them with anything.
    /// </summary>
    [SerializeField]
    //ノーマルガチャ必要ソーセージ数
    private int needCommonCount;
    [SerializeField]
    //レアガチャ必要ソーセージ数
    private int needRareCount;
    [SerializeField]
    //エピックガチャ必要ソーセージ数
    private int needEpicCount;
    [SerializeField]
    //レジェンドガチャ必要ソーセージ数
    private int needLegendaryCount;

    [SerializeField]
    //左右攻撃のアニメーション名
    private string attackAction1;
    [SerializeField]
    //下攻撃のアニメーション名
    private string attackAction2;

    /// <summary>
    /// prefabName, hitRigid, tailRigid and mesh are plain names. Nothing in this class turns them
    /// into loaded objects.
    /// </summary>
    [SerializeField]
    private string prefabName;
    [SerializeField]
    private string hitRigid;
    [SerializeField]
    private string tailRigid;
    [SerializeField]
    private string mesh;

    private BattleManager.AttackType attackType;

    /// <summary>
    /// Takes 31 positional arguments in the same order as the fields, with maxPower left out. rare
    /// arrives as an int, and maxHp, attack and powerChargeSpeed arrive as ints that widen to
    /// float. Swapping two arguments of the same type still compiles, so keep the order aligned
    /// with the fields.
    /// </summary>
    public SausageData(int no, int rare, string name, int maxHp, int attack, int powerChargeSpeed, float attack1MoveValue, float attack2MoveValue, float npcHpRate, float npcAttackRate, int coin, int spring, string hitSe1, string hitSe2, float swingPitch, string sausageSkillName, int conditionType, int conditionValue, int skillType, int skillValue, int destroyCount, int needCommonCount, int needRareCount, int needEpicCount, int needLegendaryCount, string attackAction1, string attackAction2, string prefabName, string hitRigid, string tailRigid, string mesh)
    {
        this.no = no;
        this.rare = (CommonConst.Rare)rare;
        this.name = name;
        this.maxHp = maxHp;
        this.maxPower = 100f;
        this.attack = attack;
        this.powerChargeSpeed = powerChargeSpeed;
        this.attack1MoveValue = attack1MoveValue;
        this.attack2MoveValue = attack2MoveValue;
        this.npcHpRate = npcHpRate;
        this.npcAttackRate = npcAttackRate;
        this.coin = coin;
        this.spring = spring;
        this.hitSe1 = hitSe1;
        this.hitSe2 = hitSe2;
        this.swingPitch = swingPitch;
        this.sausageSkillName = sausageSkillName;
        this.conditionType = conditionType;
        this.conditionValue = conditionValue;
        this.skillType = skillType;
        this.skillValue = skillValue;
        this.destroyCount = destroyCount;
        this.needCommonCount = needCommonCount;
        this.needRareCount = needRareCount;
        this.needEpicCount = needEpicCount;
        this.needLegendaryCount = needLegendaryCount;
        this.attackAction1 = attackAction1;
        this.attackAction2 = attackAction2;
        this.prefabName = prefabName;
        this.hitRigid = hitRigid;
        this.tailRigid = tailRigid;
        this.mesh = mesh;
    }

    public int No
    {
        get
        {
            return no;
        }
    }
    public CommonConst.Rare Rare
    {
        get
        {
            return rare;
        }
    }
    /// <summary>
    /// Appends the number to "Sausage Name", so No 4 gives "Sausage Name4", and returns the
    /// localized text for that key.
    /// </summary>
    public string Name
    {
        get
        {
            return CommonFunc.GetLocalizeText("Sausage Name" + no);
        }
    }
    /// <summary>
    /// Same key scheme with "Sausage Detail". There is no backing field, so every read performs a
    /// new lookup.
    /// </summary>
    public string Detail
    {
        get
        {
            return CommonFunc.GetLocalizeText("Sausage Detail" + no);
        }
    }
    public float MaxHp
    {
        get
        {
            return maxHp;
        }
    }
    public float Attack
    {
        get
        {
            return attack;
        }
    }
    public float MaxPower
    {
        get
        {
            return maxPower;
        }
    }
    public float PowerChargeSpeed
    {
        get
        {
            return powerChargeSpeed;
        }
    }
    public float Attack1MoveValue
    {
        get
        {
            return attack1MoveValue;
        }
    }
    public float Attack2MoveValue
    {
        get
        {
            return attack2MoveValue;
        }
    }
    public float NpcHpRate
    {
        get
        {
            return npcHpRate;
        }
    }
    public float NpcAttackRate
    {
        get
        {
            return npcAttackRate;
        }
    }
    public int Coin
    {
        get
        {
            return coin;
        }
    }
    public int Spring
    {
        get
        {
            return spring;
        }
    }
    public string HitSe1
    {
        get
        {
            return hitSe1;
        }
    }
    public string HitSe2
    {
        get
        {
            return hitSe2;
        }
    }
    public float SwingPitch
    {
        get
        {
            return swingPitch;
        }
    }
    public string SausageSkillName
    {
        get
        {
            return sausageSkillName;
        }
    }
    /// <summary>
    /// The field comment gives what the values mean; this class never evaluates the condition or
    /// applies the skill.
    /// </summary>
    public int ConditionType
    {
        get
        {
            return conditionType;
        }
    }
    public int ConditionValue
    {
        get
        {
            return conditionValue;
        }
    }
    public int SkillType
    {
        get
        {
            return skillType;
        }
    }
    public int SkillValue
    {
        get
        {
            return skillValue;
        }
    }
    public int DestroyCount
    {
        get
        {
            return destroyCount;
        }
    }
    public int NeedCommonCount
    {
        get
        {
            return needCommonCount;
        }
    }
    public int NeedRareCount
    {
        get
        {
            return needRareCount;
        }
    }
    public int NeedEpicCount
    {
        get
        {
            return needEpicCount;
        }
    }
    public int NeedLegendaryCount
    {
        get
        {
            return needLegendaryCount;
        }
    }
    public string AttackAction1
    {
        get
        {
            return attackAction1;
        }
    }
    public string AttackAction2
    {
        get
        {
            return attackAction2;
        }
    }
    public string PrefabName
    {
        get
        {
            return prefabName;
        }
    }
    public string HitRigid
    {
        get
        {
            return hitRigid;
        }
    }
    public string TailRigid
    {
        get
        {
            return tailRigid;
        }
    }
    public string Mesh
    {
        get
        {
            return mesh;
        }
    }
}
