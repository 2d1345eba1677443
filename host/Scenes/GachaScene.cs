// The Gacha scene: the draw's camera and falling-sausage animators, the result screen and the ending.
using UnityEngine;

namespace Host
{
    public static class GachaScene
    {
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            // GachaManager sits on UI Root, which also receives every button's message.
            GachaManager gacha = root.gameObject.AddComponent<GachaManager>();
            GameObject target = root.gameObject;

            // The camera: zoom out (the sausage falls, the camera shakes), then zoom in to the result.
            GameObject camera = Make.Obj("SausageGachaCamera");
            gacha.SausageGachaCamera = camera;
            gacha.cameraShake = camera.AddComponent<CameraShake>();
            gacha.cameraAnimator = camera.AddComponent<Animator>();
            // The shake's 1.5 seconds match the length of ZoomOut, and it starts when that state
            // is entered.
            SetCameraShake shake = new SetCameraShake { amount = 0.2f, time = 1.5f, stateTiming = SetCameraShake.StateTiming.StateEnter };
            gacha.cameraAnimator.AddState("Idle", 1f);
            // ZoomOut lasts 1.5 seconds with the FallingSausage and shake behaviours and then goes
            // on to ZoomIn.
            gacha.cameraAnimator.AddState("ZoomOut", 1.5f, "ZoomIn", new FallingSausage(), shake);
            // ZoomIn runs GachaAnimEnd and names no state after it; Ending lasts 6 seconds and is
            // reached only through CompleteSausage.
            gacha.cameraAnimator.AddState("ZoomIn", 1f, null, new GachaAnimEnd());
            gacha.cameraAnimator.AddState("Ending", 6f);
            gacha.cameraAnimator.AddTrigger("StartZoomOut", "ZoomOut");
            gacha.cameraAnimator.AddTrigger("Reset", "Idle");
            gacha.cameraAnimator.AddTrigger("CompleteSausage", "Ending");

            // The drawn sausage hangs below this animator; landing makes the smoke.
            gacha.fallingSausage = Make.Obj("FallingSausage").AddComponent<Animator>();
            gacha.fallingSausage.AddState("Idle", 1f);
            // Fall leads to Landed, whose StableFallingSausage behaviour belongs to the landing;
            // Reset goes back to Idle.
            gacha.fallingSausage.AddState("Fall", 1f, "Landed");
            gacha.fallingSausage.AddState("Landed", 1f, null, new StableFallingSausage());
            gacha.fallingSausage.AddTrigger("Fall", "Fall");
            gacha.fallingSausage.AddTrigger("Reset", "Idle");
            // The smoke and the effects below are inactive templates; effectList runs in the order
            // Common, Rare, Epic, Legendary.
            gacha.smokeParticlePrefab = Make.Obj("Smoke", null, false);
            gacha.smokePosition = Make.Obj("SmokePosition").transform;
            gacha.effectPosition = Make.Obj("EffectPosition").transform;
            gacha.lapCheongPrefab = Prefabs.Sausage(CommonConst.SAUSAGE_DATA_LIST[14]);
            gacha.effectList = new[]
            {
                Make.Obj("CommonEffect", null, false), Make.Obj("RareEffect", null, false),
                Make.Obj("EpicEffect", null, false), Make.Obj("LegendaryEffect", null, false),
            };
            gacha.legendaryAura = Make.Obj("LegendaryAura", null, false);
            gacha.resultRain = Make.Obj("Rain", null, false);
            gacha.resultLightning = Make.Obj("Lightning", null, false);
            // The meteor is instantiated and used as it is (never switched on), so it is an asset.
            GameObject meteor = Resources.Load("Host/Meteor") as GameObject;
            if (meteor == null)
            {
                meteor = Make.Obj("Meteor");
                meteor.AddComponent<Rigidbody>();
                Resources.Register("Host/Meteor", meteor);
            }
            gacha.resultMeteor = Make.Obj("Meteors", null, false);
            // The hidden Meteors object fires that one meteor as its only projectile from
            // SpawnPosition.
            MeteorController meteors = gacha.resultMeteor.AddComponent<MeteorController>();
            meteors.projectiles = new[] { meteor };
            meteors.spawnPosition = Make.Obj("SpawnPosition", gacha.resultMeteor.transform).transform;

            // The screen: coins, odds, draw and title buttons, the result window.
            gacha.coinLabel = Make.Label("Coin", root);
            gacha.rateLabel = Make.Label("Rate", root);
            gacha.playGachaBtn = Make.Button("Draw", root, target, "PlayGachaClick");
            // The Draw button carries a hidden Hand sprite.
            Make.Sprite("Hand", gacha.playGachaBtn.transform, "hand", false);
            gacha.goTitleBtn = Make.Button("Title", root, target, "GoTitle");
            // The result window starts hidden and holds the drawn sausage's name, rarity, stats
            // and skill.
            Transform result = Make.Obj("Result", root, false).transform;
            gacha.resultObj = result.gameObject;
            gacha.nameLabel = Make.Label("Name", result);
            gacha.rareSprite = Make.Sprite("RareBar", result);
            gacha.rareLabel = Make.Label("Rare", result);
            gacha.life = Make.Sprite("LifeBar", result, "bar");
            gacha.lifeLabel = Make.Label("Life", result);
            gacha.speed = Make.Sprite("SpeedBar", result, "bar");
            gacha.speedLabel = Make.Label("Speed", result);
            gacha.power = Make.Sprite("PowerBar", result, "bar");
            gacha.powerLabel = Make.Label("Power", result);
            gacha.skillNameLabel = Make.Label("SkillName", result);
            gacha.skillLabel = Make.Label("Skill", result);
            gacha.newObj = Make.Sprite("New", result, "new", false).gameObject;
            // The UpRate group starts hidden and holds the Rare and Epic labels.
            gacha.updateRateObj = Make.Obj("UpRate", result, false);
            Make.Label("UpRateRare", gacha.updateRateObj.transform);
            Make.Label("UpRateEpic", gacha.updateRateObj.transform);
            Make.Button("Share", result, target, "ShareSausage");

            // The ending: every legendary gathers and bursts, then the end roll; the stage goes off.
            Transform stage = Make.Obj("EndingStage").transform;
            gacha.sausageAllObj = Make.Obj("SausageAll", stage, false);
            // The ending animator starts disabled; Gather lasts 2 seconds.
            gacha.endingSausageAnimator = gacha.sausageAllObj.AddComponent<Animator>();
            gacha.endingSausageAnimator.AddState("Gather", 2f);
            gacha.endingSausageAnimator.enabled = false;
            gacha.legendaryList = new GameObject[5];
            gacha.legendaryExplodeEffect = new GameObject[5];
            // Entries 21 to 25 fill the five slots in a row at x = 2i - 4, which gives -4, -2, 0,
            // 2 and 4, each paired with a hidden Explosion1 to Explosion5.
            for (int i = 0; i < 5; i++)
            {
                gacha.legendaryList[i] = Prefabs.Sausage(CommonConst.SAUSAGE_DATA_LIST[21 + i]);
                gacha.legendaryList[i].transform.SetParent(gacha.sausageAllObj.transform);
                gacha.legendaryList[i].transform.localPosition = new Vector3(2f * i - 4f, 0f, 0f);
                gacha.legendaryExplodeEffect[i] = Make.Obj("Explosion" + (i + 1), gacha.sausageAllObj.transform, false);
            }
            // The ending hides the result window, the coin and rate labels and the legendary aura.
            gacha.endingHideObj = new[] { gacha.resultObj, gacha.coinLabel.gameObject, gacha.rateLabel.gameObject, gacha.legendaryAura };
            // The end roll starts hidden and holds a single "Staff roll" label.
            gacha.endroll = Make.Obj("EndRoll", root, false);
            Make.Label("Credits", gacha.endroll.transform, "Staff roll");
        }
    }
}
