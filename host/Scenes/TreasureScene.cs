// The CoinTreasure scene: the coin chest, its opening effects and the buttons that follow.
using UnityEngine;

namespace Host
{
    public static class TreasureScene
    {
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            TreasureManager treasure = root.gameObject.AddComponent<TreasureManager>();
            GameObject target = root.gameObject;
            treasure.coinLabel = Make.Label("Coin", root);
            treasure.getCoinLabel = Make.Label("GetCoin", root);
            // Draw and Title are created with false, and the Hand sprite is a child of Draw.
            treasure.goGachaBtn = Make.Button("Draw", root, target, "GoGacha", false);
            Make.Sprite("Hand", treasure.goGachaBtn.transform, "hand");
            treasure.goTitleBtn = Make.Button("Title", root, target, "GoTitle", false);

            // The box's Animation gets a box_open clip that lasts one second.
            treasure.tresureAnim = Make.Obj("TreasureBox").AddComponent<Animation>();
            treasure.tresureAnim.AddClip("box_open", 1f);
            GameObject camera = Make.Obj("Camera");
            Camera camera3d = camera.AddComponent<Camera>();
            treasure.cameraAnim = camera.AddComponent<Animator>();
            // The camera's Animator has Idle and Open states, and the TreasureOpen trigger moves
            // it to Open.
            treasure.cameraAnim.AddState("Idle", 1f);
            treasure.cameraAnim.AddState("Open", 1.5f);
            treasure.cameraAnim.AddTrigger("TreasureOpen", "Open");

            // The coins burst out with the particles and fly to the coin label.
            treasure.treasureParticle = Make.Obj("TreasureParticle", null, false);
            // Coins is a child of the particle object, which is made with no parent and with
            // false; while that parent is inactive, Unity keeps the coins inactive too.
            treasure.coinObj = Make.Obj("Coins", treasure.treasureParticle.transform);
            MoveCoin coin = treasure.coinObj.AddComponent<MoveCoin>();
            // MoveCoin gets the coin label as its destination, plus both the 3D camera and a
            // separate UICamera under root.
            coin.movePointTran = treasure.coinLabel.transform;
            coin.camera3d = camera3d;
            coin.camera2d = Make.Obj("UICamera", root).AddComponent<Camera>();
        }
    }
}
