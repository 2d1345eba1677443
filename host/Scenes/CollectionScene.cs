// The Collection scene: the grid of all sausages, the rarity counts and the detail window.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    public static class CollectionScene
    {
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            // CollectionManager sits on UI Root, which is also the target of every button here.
            CollectionManager collection = root.gameObject.AddComponent<CollectionManager>();
            GameObject target = root.gameObject;
            // The Blur sits on a camera under UI Root.
            collection.blur = Make.Obj("Camera", root).AddComponent<Blur>();
            collection.bgSprite = Make.Sprite("Bg", root, "collection_back");
            collection.coinLabel = Make.Label("Coin", root);
            collection.commonCountLabel = Make.Label("CommonCount", root);
            collection.rareCountLabel = Make.Label("RareCount", root);
            collection.epicCountLabel = Make.Label("EpicCount", root);
            collection.legendaryCountLabel = Make.Label("LegendaryCount", root);
            collection.allowLeft = Make.Sprite("ArrowLeft", root, "arrow").gameObject;
            collection.allowRight = Make.Sprite("ArrowRight", root, "arrow").gameObject;
            // A material named Rock and an empty animator controller are created here and handed
            // to the manager.
            collection.rockMaterial = new Material { name = "Rock" };
            collection.collectionRotateAnimator = new RuntimeAnimatorController();
            Make.Button("Title", root, target, "GoTitle");
            Make.Button("Shop", root, target, "GoBuyGold");

            // The grid: two rows of 13 cells.
            GameObject grid = Make.Obj("Collection", root);
            // Each cell is 400 by 400, with 13 to a line, so the fourteenth cell starts the second
            // row.
            UIGrid layout = grid.AddComponent<UIGrid>();
            layout.cellWidth = 400f;
            layout.cellHeight = 400f;
            layout.maxPerLine = 13;
            grid.AddComponent<UIScrollView>();
            grid.AddComponent<UIPanel>();
            collection.collectionTran = grid.transform;

            // The cell template (outside the grid); a tap on a copy sends SelectSausage with the copy.
            Transform cell = Make.Button("Cell", root, target, "SelectSausage").transform;
            collection.template = cell.gameObject;
            // Make.Path builds the Sausage then PlayerSausage chain under the cell.
            Make.Path(cell, "Sausage/PlayerSausage");
            Make.Label("RareLabel", Make.Sprite("RareSprite", cell).transform);
            Transform rock = Make.Sprite("Rock", cell, "rock").transform;
            // Under Rock, each rarity gets a sprite named after it, with the sprite name in lower
            // case, and a CountLabel inside.
            foreach (string rare in CommonConst.RARE_NAME)
            {
                Make.Label("CountLabel", Make.Sprite(rare, rock, rare.ToLower()).transform);
            }
            // The Get button has no collider of its own: a tap on it reaches the cell.
            UIButtonMessage get = Make.Sprite("GetBtn", cell, "get", false).gameObject.AddComponent<UIButtonMessage>();
            get.target = cell.gameObject;
            get.functionName = "OnClick";

            // The detail window, shown by SelectSausage and closed by the next tap.
            Transform front = Make.Obj("Front", root, false).transform;
            collection.frontRoot = front.gameObject;
            DetailWindowManager detail = Make.Obj("Detail", front).AddComponent<DetailWindowManager>();
            collection.detailWindowManager = detail;
            // The detail manager gets a link back to the collection manager.
            detail.collectionManager = collection;
            Transform window = detail.transform;
            detail.nameLabel = Make.Label("Name", window);
            detail.detail = Make.Label("Text", window);
            detail.life = Make.Sprite("LifeGauge", window, "gauge");
            detail.speed = Make.Sprite("SpeedGauge", window, "gauge");
            detail.power = Make.Sprite("PowerGauge", window, "gauge");
            detail.lifeLabel = Make.Label("LifeValue", window);
            detail.speedLabel = Make.Label("SpeedValue", window);
            detail.powerLabel = Make.Label("PowerValue", window);
            detail.skillNameLabel = Make.Label("SkillName", window);
            detail.skillTextLabel = Make.Label("SkillText", window);
            detail.sausageCountLabel = Make.Label("Count", window);
            detail.rareSprite = Make.Sprite("RareSprite", window);
            detail.rareSpriteLabel = Make.Label("RareLabel", detail.rareSprite.transform);
            detail.sausageTran = Make.Obj("SausagePos", window).transform;
            detail.lapchon = Prefabs.Sausage(CommonConst.SAUSAGE_DATA_LIST[14]);
            detail.lapchon.transform.SetParent(detail.sausageTran);
            // FindChild looks for a child named Rope in the sausage made by Prefabs.Sausage, so
            // the detail window depends on that child existing.
            detail.lopeObj = detail.lapchon.transform.FindChild("Rope").gameObject;
        }
    }
}
