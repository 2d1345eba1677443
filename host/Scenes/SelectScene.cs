// The Select scene: one carousel of owned sausages per player, the coins and the Back/Start/Shop buttons.
using UnityEngine;

namespace Host
{
    public static class SelectScene
    {
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            PlayerSelectManager select = root.gameObject.AddComponent<PlayerSelectManager>();
            GameObject target = root.gameObject;
            select.coinLabel = Make.Label("Coin", root);
            Make.Button("Back", root, target, "BtnBackClick");
            Make.Button("Start", root, target, "BtnStartClick");
            Make.Button("Shop", root, target, "GoBuyGold");
            select.lapchon = Prefabs.Sausage(CommonConst.SAUSAGE_DATA_LIST[14]);
            select.lapchon.transform.SetParent(root);

            // NGUI's root scale: items 250 units apart sit 0.69 world units apart, so only the
            // centered one (world y 0) shows its status.
            Transform views = Make.Obj("Views", root).transform;
            views.localScale = Vector3.one / 360f;
            select.player1SelectView = Carousel(views, "Player1", -320f);
            select.player2SelectView = Carousel(views, "Player2", 320f);
        }

        // A player's panel holding the carousel, whose child 0 is the item template.
        static GameObject Carousel(Transform views, string player, float x)
        {
            Transform panel = Make.Obj(player, views).transform;
            panel.localPosition = new Vector3(x, 0f, 0f);
            GameObject view = Make.Obj(player + "Select", panel);
            view.AddComponent<UICenterOnChild>();
            Transform item = Make.Obj("Item", view.transform).transform;
            Make.Path(item, "Sausage/PlayerSausage/PlayerSausage").AddComponent<Animator>();
            Transform status = Make.Obj("Status", item, false).transform;
            foreach (string label in new[] { "NameLabel", "SkillName", "SkillLabel", "LifeValue", "SpeedValue", "PowerValue" })
            {
                Make.Label(label, status);
            }
            foreach (string gauge in new[] { "Bar", "LifeGauge", "SpeedGauge", "PowerGauge" })
            {
                Make.Sprite(gauge, status, gauge);
            }
            item.gameObject.AddComponent<SelectItem>();
            return view;
        }
    }
}
