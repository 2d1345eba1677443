// The Title scene: the kept managers, the title screen and the debug panel.
using UnityEngine;

namespace Host
{
    public static class TitleScene
    {
        public static void Build()
        {
            // GameMain, PlayerData and SoundManager are added to one shared object, in this order.
            GameObject main = Make.Obj("GameMain");
            main.AddComponent<GameMain>();
            main.AddComponent<PlayerData>();
            main.AddComponent<SoundManager>();
            GameObject ads = Make.Obj("AdManager");
            // The tag is set before AddComponent, here and for the store below, so it is already
            // in place when Unity runs the new component's Awake during that call.
            ads.tag = "AdManager";
            ads.AddComponent<AdManager>();
            GameObject store = Make.Obj("PurchaseManager");
            store.tag = "PurchaseManager";
            PurchaseManager purchase = store.AddComponent<PurchaseManager>();
            // The product lists are set by field name through Make.Set: consumables come from
            // Game.ProductIds, and the other two kinds get empty arrays rather than null.
            Make.Set(purchase, "kProductNameConsumable", Game.ProductIds);
            Make.Set(purchase, "kProductNameNonConsumable", new string[0]);
            Make.Set(purchase, "kProductNameSubscription", new string[0]);

            Transform root = Make.Obj("UI Root").transform;
            TitleManager title = root.gameObject.AddComponent<TitleManager>();
            GameObject target = root.gameObject;
            // The Rigidbody goes on the Tail object that Make.Path finds under root at the path
            // TitleSausage/Tail.
            title.sausageTailRigid = Make.Path(root, "TitleSausage/Tail").AddComponent<Rigidbody>();
            title.coinLabel = Make.Label("Coin", root);
            title.versionLabel = Make.Label("Version", root);
            title.logo = Make.Sprite("Logo", root, "logo").gameObject;
            // Crown and its Glow child are both created with false, unlike the logo.
            title.crown = Make.Sprite("Crown", root, "crown", false).gameObject;
            Make.Sprite("Glow", title.crown.transform, "glow", false);
            // TitleManager receives the footer buttons in this order: Play1P, Play2P, Collection,
            // Setting.
            title.footerBtn = new[]
            {
                Make.Button("Play1P", root, target, "Play1pClick"),
                Make.Button("Play2P", root, target, "Play2pClick"),
                Make.Button("Collection", root, target, "CollectionClick"),
                Make.Button("Setting", root, target, "SettingBtnClick"),
            };
            // Chest, Video and Draw keep their button objects for rightBtn and also hand their
            // UISprite to TitleManager; GetComponent gives null if a button has no UISprite.
            GameObject chest = Make.Button("Chest", root, target, "GoCoinGacha");
            title.treasureSprite = chest.GetComponent<UISprite>();
            title.treasureLabel = Make.Label("Label", chest.transform, "Coin chest");
            // The timer label starts with empty text and is created with false.
            title.treasureTimeLabel = Make.Label("Time", chest.transform, string.Empty, false);
            GameObject video = Make.Button("Video", root, target, "PlayMovie");
            title.movieSprite = video.GetComponent<UISprite>();
            GameObject draw = Make.Button("Draw", root, target, "GoSausageGacha");
            title.sausageGachaSprite = draw.GetComponent<UISprite>();
            title.rightBtn = new[]
            {
                chest, video, draw,
                Make.Button("Shop", root, target, "GoBuyGold"),
                Make.Button("Leaderboard", root, target, "RederBordBtnClick"),
            };

            // DebugManager has its own top-level object, while its panel sits under root. Each
            // button in the loop is named after its handler and targets that object, so a new
            // debug action needs its name added to the array below.
            GameObject debug = Make.Obj("DebugManager");
            DebugManager debugManager = debug.AddComponent<DebugManager>();
            Transform panel = Make.Obj("Debug", root).transform;
            debugManager.debugObj = panel.gameObject;
            debugManager.bgmNameLabel = Make.Label("BgmName", panel);
            debugManager.seNameLabel = Make.Label("SeName", panel);
            foreach (string handler in new[] { "TestBgm", "TestSe", "PrefsAllClear", "AddCoin", "Tutorial", "GetAllSausage", "AddCommonSausage", "AddRareSausage", "AddEpicSausage", "GachaRare", "GachaEpic", "GachaLegendary", "ResetTreasureTime" })
            {
                Make.Button(handler, panel, debug, handler);
            }
        }
    }
}
