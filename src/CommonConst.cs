/*
 * Holds the game's fixed data as compile-time constants and static readonly tables that other
 * classes read directly: the rarity enum, audio asset names, numeric limits, rarity sprite and
 * label tables, the sausage master list and a separate tutorial entry, stage backgrounds paired
 * with music, two parallel language lists, localization key tables and store addresses. Nothing
 * here is computed at runtime. A readonly array fixes only the reference, so any caller can still
 * overwrite its elements. LOCALIZE_CONDITION_TYPE and LOCALIZE_SKILL_TYPE keep an empty string at
 * index 0 because CommonFunc.GetSkillText reads them only for types above 0, so valid types are 1
 * to 4 and 1 to 5.
 */
using UnityEngine;

/// <summary>
/// 定数
/// </summary>
public class CommonConst {
    /// <summary>
    /// Values start at 1 and there is no zero member, so default(Rare) is the unnamed value 0. The
    /// zero-based tables SPRITE_RARE_NAME, SPRITE_LARGE_RARE_NAME and RARE_NAME list the same four
    /// levels in this order, so a member lines up with the index equal to its value minus 1, e.g.
    /// Epic (3) with index 2.
    /// </summary>
    public enum Rare
    {
        Common = 1,
        Rare = 2,
        Epic = 3,
        Legendary = 4,
    }


    // App Version
    public const string APP_VERSION = "1.0.2";

    // sound list
    public const string BGM_TITLE = "Generic - Armies and Kingdoms (adventure)";
    /// <summary>
    /// Equal strings name the same asset: BGM_COLLECT and BGM_BATTLE4 are both "Rise", so the two
    /// cannot be told apart by value.
    /// </summary>
    public const string BGM_COLLECT = "Rise";
    public const string BGM_SELECT = "Tavern Lively (LOOP)";
    /// <summary>
    /// BG_DATA_LIST repeats the text of BGM_BATTLE1 to BGM_BATTLE3 as literals instead of referring
    /// to these constants, so editing a value here leaves those background rows on the old name.
    /// </summary>
    public const string BGM_BATTLE1 = "Dungeon Warriors (Menu)";
    public const string BGM_BATTLE2 = "A Knights Tale";
    public const string BGM_BATTLE3 = "Hero March";
    public const string BGM_BATTLE4 = "Rise";
    public const string BGM_BATTLE5 = "The Evil Emperor";
    /// <summary>
    /// BG_DATA_BOSS_LIST likewise repeats this text literally in all three of its rows.
    /// </summary>
    public const string BGM_BOSS_BATTLE = "Massacre at the Abyss (Battle)";
    public const string BGM_ENDROLL = "Fight To The End";
    public const string BGM_RAIN = "Rain (loop)";

    // SE list
    public const string SE_OK = "Fire Sound 2";
    public const string SE_CANCEL = "Fire Sound 3";
    /// <summary>
    /// SE_SELECT has the same text as SE_LIGHT_HIT2, just as SE_OK does with SE_HEAVT_HIT7.
    /// </summary>
    public const string SE_SELECT = "Axe 1";
    public const string SE_COIN_GET = "Coin 01";
    public const string SE_TREASURE_OPEN = "Treasure Chest (open)";
    public const string SE_TREASURE_GET = "Coins Bag 3";
    public const string SE_THUNDER1 = "Thunder 1";
    public const string SE_THUNDER2 = "Spell - Thunder 2";
    public const string SE_EARTHQUAKE = "Earthquake 1";
    public const string SE_EXPLODE = "Explode_10";
    public const string SE_RESULT1 = "Buff_02";
    public const string SE_RESULT2 = "FireMagic_02";
    public const string SE_RESULT3 = "WaterMagic_02";
    public const string SE_THUNDER3 = "ThunderA@08";

    /// <summary>
    /// Light and heavy hit sounds pair up by their suffix number. Entries in SAUSAGE_DATA_LIST give
    /// such a pair as literal strings rather than through these constants: most use the HIT1 pair,
    /// entries 17 to 19 use the HIT2 pair, entry 22 uses the HIT7 pair, and entry 16 uses the light
    /// HIT1 text twice.
    /// </summary>
    public const string SE_LIGHT_HIT1 = "Hit_09";
    public const string SE_LIGHT_HIT2 = "Axe 1";
    public const string SE_LIGHT_HIT3 = "Hit_01";
    public const string SE_LIGHT_HIT4 = "Sword 3";
    public const string SE_LIGHT_HIT5 = "Male Voice C 2 (attack)";
    public const string SE_LIGHT_HIT6 = "BLASTER Complex Fire Bright Trigger Charge Noisy Tail (stereo)";
    public const string SE_LIGHT_HIT7 = "Fire04@11";

    public const string SE_HEAVT_HIT1 = "Hit_03";
    public const string SE_HEAVT_HIT2 = "Axe 2";
    public const string SE_HEAVT_HIT3 = "Hit_02";
    public const string SE_HEAVT_HIT4 = "Sword 2";
    public const string SE_HEAVT_HIT5 = "Male Voice C 6 (heavy attack)";
    public const string SE_HEAVT_HIT6 = "BLASTER Complex Fire Robotic Charge Deep Release (stereo)";
    public const string SE_HEAVT_HIT7 = "Fire Sound 2";

    public const string SE_ATTACK = "SwordAttack_01";
    public const string SE_HEAVY_ATTACK = "Swing01@16";

    public const string SE_BATTLE_WIN = "Event 12";
    public const string SE_BATTLE_LOSE = "Event 8";

    public const string SE_HEAL = "Spawn_01";

    public const string SE_POWER_MAX = "MAGIC SPELL Distinct Thrust Bright Pad Subtle (stereo)";

    //////////////////////////////////////////////////////////

    // constant
    public const int MAX_HP = 200;
    /// <summary>
    /// As const values, MAX_HP through REWARD_MOVIE_GOLD are substituted into each use at compile
    /// time, so code built against an older copy of this class keeps the old numbers until it is
    /// rebuilt.
    /// </summary>
    public const int MAX_SPEED = 200;
    public const int MAX_POWER = 200;
    public const int MAX_ATTACK = 100;
    public const int PLAY_GACHA_COIN = 300;
    public const int BOSS_BATTLE_COUNT = 5;
    public const int REWARD_MOVIE_GOLD = 100;

    // const name
    public const string FAKE1 = "Fake";
    /// <summary>
    /// FAKE1 and ATTACK1 are passed as the same two trailing arguments to every SausageData in this
    /// file, TUTORIAL_LOG included, so changing either value changes all entries at once.
    /// </summary>
    public const string ATTACK1 = "Attack";
    /// <summary>
    /// Sprite names indexed by Rare value minus 1: Common (1) reads index 0, "common". A value of
    /// 0, or an index of 4 or more, falls outside the array.
    /// </summary>
    public static readonly string[] SPRITE_RARE_NAME = new string[]
    {
        "common",
        "rare",
        "epic",
        "legendary"
    };

    /// <summary>
    /// The last entry is "legend_02", not "legendary_02", so these names cannot be built by
    /// appending "_02" to SPRITE_RARE_NAME and must be read from this table using the same index.
    /// </summary>
    public static readonly string[] SPRITE_LARGE_RARE_NAME = new string[]
    {
        "common_02",
        "rare_02",
        "epic_02",
        "legend_02"
    };

    /// <summary>
    /// Labels spelled exactly like the Rare member names and in the same order, so RARE_NAME[(int)r
    /// - 1] equals r.ToString() for every member.
    /// </summary>
    public static readonly string[] RARE_NAME = new string[]
    {
        "Common",
        "Rare",
        "Epic",
        "Legendary"
    };

    //////////////////////////////////////////////////////////

    public const string SCREEN_SHOT_FILENAME = "Sausage.png";

    //////////////////////////////////////////////////////////
    // Sasuage master
    public static readonly SausageData[] SAUSAGE_DATA_LIST = 
    {
        new SausageData(1, 1, "Frankfurt Sausage", 100, 20, 60, 0, 0, 1f, 1f, 10, 0, "Hit_09", "Hit_03", 1f, "SausageSkill1", 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Sausage", "Sausage/Bone007", "Sausage/Bone008", "Sausage/Sausages01"),
        new SausageData(2, 1, "Salami Sausage", 100, 25, 50, 0.2f, 0.2f, 1f, 1f, 13, 0, "Hit_09", "Hit_03", 0.75f, "SausageSkill2", 0, 0, 0, 0, 20, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Sarami", "SalamiSausage/joint5", "SalamiSausage/joint6", "SalamiSausage/SalamiSauasge"),
        new SausageData(3, 1, "Spanich Chorizo", 100, 20, 60, 0, 0, 1f, 1f, 15, 0, "Hit_09", "Hit_03", 1f, "SausageSkill3", 0, 0, 0, 0, 5, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/SpanishChorizo", "spanishChorizo/joint5", "spanishChorizo/joint6", "spanishChorizo/SpanishChorizo"),
        new SausageData(4, 1, "Fish Sausage", 100, 15, 70, 0, 0, 1f, 1f, 14, 0, "Hit_09", "Hit_03", 1.15f, "SausageSkill4", 0, 0, 0, 0, 5, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/FishSausage", "fishSausage/joint5", "fishSausage/joint6", "fishSausage/FishSausage"),
        new SausageData(5, 1, "Goteborg Sausage", 100, 20, 60, 0.2f, 0.2f, 1f, 1f, 10, 0, "Hit_09", "Hit_03", 0.65f, "SausageSkill5", 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/GoteborgSausage", "goteborgSausage/joint4", "goteborgSausage/joint5", "goteborgSausage/Goteborg Sausage"),
        new SausageData(6, 1, "Cocktail Wieners", 90, 15, 75, 0, 0, 1f, 1f, 12, 0, "Hit_09", "Hit_03", 1.15f, "SausageSkill6", 0, 0, 0, 0, 5, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Bits", "Bits/joint6", "Bits/joint7", "Bits/IK Chain003"),
        new SausageData(7, 1, "Sujuk", 100, 20, 60, 0, 0, 1f, 1f, 10, 0, "Hit_09", "Hit_03", 1f, "SausageSkill7", 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/SujukSausage", "sujukuSausage/joint5", "sujukuSausage/joint6", "sujukuSausage/SujukSausage"),
        new SausageData(8, 1, "Bratwürst", 100, 20, 60, 0, 0, 1f, 1f, 10, 0, "Hit_09", "Hit_03", 1f, "SausageSkill8", 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/GarlicSausage", "Sausage/Bone007", "Sausage/Bone008", "Sausage/Sausages01"),
        new SausageData(9, 1, "Saveloy", 100, 20, 60, 0, 0, 1f, 1f, 10, 0, "Hit_09", "Hit_03", 1.15f, "SausageSkill9", 0, 0, 0, 0, 5, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/SaveloySausage", "saveloySausage/joint7", "saveloySausage/joint8", "saveloySausage/SaveloySausage"),
        new SausageData(10, 1, "Landjäger", 100, 20, 60, 0, 0, 1f, 1f, 12, 0, "Hit_09", "Hit_03", 1.2f, "SausageSkill10", 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/LandjagerSausage", "landjagerSausage/joint7", "landjagerSausage/joint8", "landjagerSausage/LandjagerSausage"),
        new SausageData(11, 2, "Ćevapi", 120, 30, 60, 0, 0, 1f, 1f, 30, 0, "Hit_09", "Hit_03", 1.2f, "SausageSkill11", 2, 30, 2, 15, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/CevapiSausage", "cevapiSausage/joint6", "cevapiSausage/joint7", "cevapiSausage/CevapiSausage"),
        new SausageData(12, 2, "Sundae", 120, 30, 60, 0, 0, 1f, 1f, 27, 0, "Hit_09", "Hit_03", 0.85f, "SausageSkill12", 1, 0, 2, 15, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Sunde", "sunde/joint7", "sunde/joint8", "sunde/Sunde"),
        new SausageData(13, 2, "Weißwurst", 120, 30, 60, 0, 0, 1f, 1f, 30, 0, "Hit_09", "Hit_03", 0.75f, "SausageSkill13", 3, 0, 1, 2, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Weiswurst", "weiswurst/joint5", "weiswurst/joint6", "weiswurst/pCylinder1"),
        new SausageData(14, 2, "Blutwurst", 120, 30, 60, 0, 0, 1f, 1f, 26, 0, "Hit_09", "Hit_03", 0.85f, "SausageSkill14", 4, 0, 4, 25, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Blutwurst", "blutwurst/joint5", "blutwurst/joint6", "blutwurst/pCylinder1"),
        new SausageData(15, 2, "Lap Cheong", 100, 20, 90, 0, 0, 1f, 1f, 28, 0, "Hit_09", "Hit_03", 2f   , "SausageSkill15", 2, 30, 2, 15, 5, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/LapCheong", "LapCheong/joint6", "LapCheong/joint7", "LapCheong/polySurface2"),
        new SausageData(16, 3, "Chikuwa", 135, 40, 60, 0, 0, 1f, 1f, 52, 0, "Hit_09", "Hit_09", 1f, "SausageSkill16", 2, 50, 4, 20, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Tikuwa", "tikuwa/joint6", "tikuwa/joint7", "tikuwa/pPipe1"),
        new SausageData(17, 3, "Beef jerky", 120, 30, 80, 0, 0, 1f, 1f, 61, 0, "Axe 1", "Axe 2", 2f, "SausageSkill17", 4, 0, 4, 25, 1, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Jerkey", "jerkey/joint7", "jerkey/joint8", "jerkey/pCube1"),
        new SausageData(18, 3, "Bacon", 120, 30, 80, 0, 0, 1f, 1f, 63, 0, "Axe 1", "Axe 2", 2f, "SausageSkill18", 3, 0, 5, 20, 1, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Bacon", "bacon/joint6", "bacon/joint7", "bacon/Bacon"),
        new SausageData(19, 3, "Leberkäse", 135, 40, 60, 0, 0, 1f, 1f, 58, 0, "Axe 1", "Axe 2", 1.15f, "SausageSkill19", 2, 70, 2, 10, 2, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Leberkaese", "leberkaese/joint6", "leberkaese/joint7", "leberkaese/Leberkaese"),
        new SausageData(20, 3, "Fish and Chips", 145, 40, 60, 0, 0, 1f, 1f, 68, 0, "Hit_09", "Hit_03", 0.75f, "SausageSkill20", 3, 0, 1, 5, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/FishAndTips", "fishAndTips/joint6", "fishAndTips/joint7", "fishAndTips/pCube1"),
        new SausageData(21, 3, "エビフライ", 145, 40, 60, 0, 0, 1f, 1f, 54, 0, "Hit_09", "Hit_03", 0.85f, "SausageSkill21", 2, 30, 2, 25, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Ebi", "ebi/joint6", "ebi/joint7", "ebi/pCube6"),
        new SausageData(22, 4, "Magma Frankfurt", 150, 60, 60, 0, 0, 0.8f, 0.8f, 188, 0, "Fire04@11", "Fire Sound 2", 1f, "SausageSkill22", 2, 10, 2, 75, 20, 10, 5, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/FireSausage", "Sausage/Bone007", "Sausage/Bone008", "Sausage/Sausages01"),
        new SausageData(23, 4, "Darkness Weißwurst", 150, 60, 100, 0, 0, 0.8f, 0.8f, 290, 0, "Hit_09", "Hit_03", 0.75f, "SausageSkill23", 1, 0, 2, 50, 20, 30, 10, 3, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Darkness", "weiswurst/joint5", "weiswurst/joint6", "weiswurst/pCylinder1"),
        new SausageData(24, 4, "Bloody Blutwurst", 150, 60, 100, 0, 0, 0.8f, 0.8f, 157, 0, "Hit_09", "Hit_03", 1f, "SausageSkill24", 4, 0, 4, 50, 20, 50, 20, 3, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Bloody", "blutwurst/joint5", "blutwurst/joint6", "blutwurst/pCylinder1"),
        new SausageData(25, 4, "Lightning Cocktail Wieners", 150, 50, 200, 0, 0, 0.8f, 0.8f, 208, 0, "Hit_09", "Hit_03", 1.15f, "SausageSkill25", 2, 30, 2, 50, 20, 50, 25, 5, 0, FAKE1, ATTACK1, "Prefabs/Sausage/LightningSausage", "lightningSausage/joint6", "lightningSausage/joint7", "lightningSausage/IK Chain003"),
        new SausageData(26, 4, "Burning Salami", 150, 70, 30, 0.2f, 0.2f, 0.8f, 0.8f, 194, 0, "Hit_09", "Hit_03", 0.75f, "SausageSkill26", 3, 0, 1, 15, 20, 75, 30, 7, 4, FAKE1, ATTACK1, "Prefabs/Sausage/BurningSalami", "BurningSalami/joint5", "BurningSalami/joint6", "BurningSalami/BurningSalami")
    };

    /// <summary>
    /// In SAUSAGE_DATA_LIST the first argument runs from 1 to 26 in array order, so entry n sits at
    /// index n - 1 and names the skill "SausageSkill" plus n. The second argument rises in blocks:
    /// 1 for ten entries, 2 for five, 3 for six and 4 for five. Entries 1, 8 and 22 share their
    /// last three paths, as do 13 and 23, and 14 and 24. TUTORIAL_LOG is kept outside that list, so
    /// searches over the list never return it. Its number 99, second argument 0 and empty skill
    /// name all fall outside the list's values, and it reuses entry 1's prefab and paths.
    /// </summary>
    public static readonly SausageData TUTORIAL_LOG = new SausageData(99, 0, "丸太", 100, 0, 0, 0, 0, 0, 0, 0, 9, "Hit_09", "Hit_03", 1f, string.Empty, 0, 0, 0, 0, 10, 0, 0, 0, 0, FAKE1, ATTACK1, "Prefabs/Sausage/Sausage", "Sausage/Bone007", "Sausage/Bone008", "Sausage/Sausages01");

    //////////////////////////////////////////////////////////

    // MapData
    public static readonly BgData[] BG_DATA_LIST =
    {
        new BgData("SL_bg_01", 1, StageTime.NORMAL, "Dungeon Warriors (Menu)"),
        new BgData("SL_bg_01_evening", 1, StageTime.EVENING, "Dungeon Warriors (Menu)"),
        new BgData("SL_bg_01_night", 1, StageTime.NIGHT, "Dungeon Warriors (Menu)"),
        new BgData("bg_field_normal", 2, StageTime.NORMAL, "A Knights Tale"),
        new BgData("bg_field_evening", 2, StageTime.EVENING, "A Knights Tale"),
        new BgData("bg_field_night", 2, StageTime.NIGHT, "A Knights Tale"),
        new BgData("battle_01", 3, StageTime.NORMAL, "Hero March"),
        new BgData("battle_02", 3, StageTime.EVENING, "Hero March"),
        new BgData("battle_03", 3, StageTime.NIGHT, "Hero March")
    };
    /// <summary>
    /// Each background table groups three rows, one for each StageTime (NORMAL, EVENING, NIGHT),
    /// under a shared second argument and music name. BG_DATA_LIST uses 1, 2 and 3 and this table
    /// uses 7, so changing a group means editing all three of its rows.
    /// </summary>
    public static readonly BgData[] BG_DATA_BOSS_LIST =
    {
        new BgData("battle_04", 7, StageTime.NORMAL, "Massacre at the Abyss (Battle)"),
        new BgData("battle_06", 7, StageTime.EVENING, "Massacre at the Abyss (Battle)"),
        new BgData("battle_07", 7, StageTime.NIGHT, "Massacre at the Abyss (Battle)"),
    };

    //////////////////////////////////////////////////////////
    // Language
    public static readonly string[] LANGUAGE_LIST =
    {
        "English",
        "Japanese",
        "Chinese (Simplified)",
        "Chinese (Traditional)",
        "Korean",
        "German",
        "French",
        "Portuguese",
        "Spanish",
        "Italian"
    };
    /// <summary>
    /// Runs parallel to LANGUAGE_LIST with the same length (10) and order: each entry is the name
    /// of LANGUAGE_LIST[i] written in that language, e.g. index 5 pairs "German" with "Deutsch". A
    /// language added to one list must be added to the other at the same index.
    /// </summary>
    public static readonly string[] DISPLAY_LANGUAGE_LIST =
    {
        "English",
        "日本語",
        "简体中文",
        "繁體中文",
        "한국어",
        "Deutsch",
        "Français",
        "Português",
        "Español",
        "Italiano"
    };

    //////////////////////////////////////////////////////////
    // 条件テキスト
    public static readonly string[] LOCALIZE_CONDITION_TYPE =
    {
        string.Empty,
        "Condition Type1",
        "Condition Type2",
        "Condition Type3",
        "Condition Type4",
    };

    ///////////////////////////////////////////////////////////
    // スキルテキスト
    public static readonly string[] LOCALIZE_SKILL_TYPE =
    {
        string.Empty,
        "Skill Type1",
        "Skill Type2",
        "Skill Type3",
        "Skill Type4",
        "Skill Type5",
    };

    // url
    public const string IOS_STORE_LINK = "itms-apps://itunes.apple.com/app/YOUR_APP_ID";
    /// <summary>
    /// The LINK constants are URIs that open the device's store app, while the URL constants are
    /// web addresses. CommonFunc's two share methods pass ANDROID_STORE_URL on every platform.
    /// </summary>
    public const string ANDROID_STORE_LINK = "market://details?id=YOUR_APP_ID";
    public const string IOS_STORE_URL = "http://store.example/ios";
    public const string ANDROID_STORE_URL = "http://store.example/android";
}
