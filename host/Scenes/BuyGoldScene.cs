// The BuyGold scene: the coin shop with its five store packs, the free video and the way back.
using UnityEngine;

namespace Host
{
    public static class BuyGoldScene
    {
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            BuyGoldManager shop = root.gameObject.AddComponent<BuyGoldManager>();
            GameObject target = root.gameObject;
            shop.coinLabel = Make.Label("Coin", root);
            // Button names are parsed: "0" is the free video, "1".."5" the store packs.
            shop.gold1000 = Make.Button("0", root, target, "PlayMovie").GetComponent<UISprite>();
            shop.goldLabels = new UILabel[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject pack = Make.Button((i + 1).ToString(), root, target, "OnClickItem");
                shop.goldLabels[i] = Make.Label("Price", pack.transform);
            }
            Make.Button("Back", root, target, "BackBtnClick");
        }
    }
}
