// The Battle and Tutorial scenes: the two fighters' inputs, the hand and trail prefabs, the Exploder, the hit-effect pool, the HUD and the result screens (Tutorial adds the log).
using System.Collections.Generic;
using Exploder;
using Exploder.Utils;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class BattleScene
    {
        public static void Build()
        {
            // Battle and Tutorial share this builder, and the active scene name tells them apart,
            // so it must run with the scene already made active.
            bool tutorial = SceneManager.GetActiveScene().name == "Tutorial";
            Transform root = Make.Obj("UI Root").transform;
            BattleManager battle = root.gameObject.AddComponent<BattleManager>();
            // Every button below sends its message to UI Root, where BattleManager is attached.
            GameObject target = root.gameObject;

            battle.mainCamera = Make.Obj("Main Camera");
            battle.mainCamera.transform.position = new Vector3(0f, 0f, -5.43f);
            battle.mainCameraAnimator = battle.mainCamera.AddComponent<Animator>();
            // Idle, Win1 and Win2 all last one second; the triggers win1 and win2 start the
            // matching win state.
            battle.mainCameraAnimator.AddState("Idle", 1f);
            battle.mainCameraAnimator.AddState("Win1", 1f);
            battle.mainCameraAnimator.AddState("Win2", 1f);
            battle.mainCameraAnimator.AddTrigger("win1", "Win1");
            battle.mainCameraAnimator.AddTrigger("win2", "Win2");
            battle.bgSprite = Make.Sprite("Bg", root);
            Transform lights = Make.Obj("Lights").transform;
            // The order in lightList is Normal, Evening, Night.
            battle.lightList = new[] { Make.Obj("Normal", lights), Make.Obj("Evening", lights), Make.Obj("Night", lights) };

            GameObject exploder = Make.Obj("Exploder");
            battle.exploderObj = exploder.AddComponent<ExploderObject>();
            exploder.AddComponent<ExploderSingleton>();

            // The hand is instantiated and used as it is (never switched on), so it is an asset;
            // the trail and sausage 15 are switched on after instantiating, so scene templates.
            GameObject hand = Resources.Load("Host/Hand") as GameObject;
            if (hand == null)
            {
                hand = Make.Obj("Hand");
                Animator handAnimator = Make.Obj("PlayerSausage", hand.transform).AddComponent<Animator>();
                handAnimator.AddState("Idle", 1f);
                // FAKE1 and ATTACK1 last 0.3 and 0.5 seconds, and each names Idle as the state
                // after it; each trigger has the same name as its state.
                handAnimator.AddState(CommonConst.FAKE1, 0.3f, "Idle");
                handAnimator.AddState(CommonConst.ATTACK1, 0.5f, "Idle");
                handAnimator.AddTrigger(CommonConst.FAKE1, CommonConst.FAKE1);
                handAnimator.AddTrigger(CommonConst.ATTACK1, CommonConst.ATTACK1);
                Resources.Register("Host/Hand", hand);
            }
            battle.player = hand;
            // The trail template is made inactive and holds a TrailManager wired to its own
            // SmokeTrail and Trail components.
            battle.trail = Make.Obj("Trail", null, false);
            TrailManager trailManager = battle.trail.AddComponent<TrailManager>();
            trailManager.smokeTrail = battle.trail.AddComponent<SmokeTrail>();
            trailManager.trail = battle.trail.AddComponent<Trail>();
            // Index 14 is the fifteenth entry, the "sausage 15" named above.
            battle.lapchon = Prefabs.Sausage(CommonConst.SAUSAGE_DATA_LIST[14]);

            // In the tutorial, player 2 is the log: hit, it plays "LogHit".
            Animation logHit = null;
            if (tutorial)
            {
                GameObject log = Make.Obj("TutorialLog");
                // The log stands at x = 1.5, the same spot given to player 2 below.
                log.transform.position = new Vector3(1.5f, 0f, 0f);
                log.AddComponent<Rigidbody>();
                log.AddComponent<BoxCollider>();
                logHit = log.AddComponent<Animation>();
                logHit.AddClip("LogHit", 0.5f);
            }
            // Each player's input area is its HP-gauge frame, holding the gauges and labels.
            for (int i = 0; i < 2; i++)
            {
                string name = "Player" + (i + 1);
                // Named Player1Input and Player2Input; the BoxCollider is what makes the gauge
                // frame a touch target.
                Transform input = Make.Sprite(name + "Input", root, "life_01").transform;
                input.gameObject.AddComponent<BoxCollider>();
                PlayerInputManager manager = input.gameObject.AddComponent<PlayerInputManager>();
                manager.player = hand;
                manager.playerKind = i == 0 ? PlayerKind.PLAYER1 : PlayerKind.PLAYER2;
                // The sides mirror each other: player 1 stands at x = -1.5 and attacks toward +15,
                // player 2 stands at +1.5 and attacks toward -15.
                manager.playerPosition = new Vector3(i == 0 ? -1.5f : 1.5f, 0f, 0f);
                manager.attackDir = new Vector3(i == 0 ? 15f : -15f, 0f, 0f);
                UILabel kind = Make.Label("Kind", input);
                UILabel sausageName = Make.Label("Name", input);
                UISprite hp = Make.Sprite("Hp", input, "life_02");
                UISprite hp2 = Make.Sprite("HpTrail", input, "life_04");
                UISprite power = Make.Sprite("Power", input, "power");
                // The power gauge's flash ping-pongs every 0.2 seconds and starts disabled.
                TweenColor flash = power.gameObject.AddComponent<TweenColor>();
                flash.style = UITweener.Style.PingPong;
                flash.duration = 0.2f;
                flash.from = new Color(1f, 0.75f, 0.31f, 1f);
                flash.enabled = false;
                // The skill label starts hidden.
                UILabel skill = Make.Label("Skill", input, string.Empty, false);
                if (i == 0)
                {
                    battle.player1InputManager = manager;
                    battle.player1KindLabel = kind;
                    battle.player1NameLabel = sausageName;
                    battle.player1HpGauge = hp;
                    battle.player1HpGauge2 = hp2;
                    battle.player1PowerGauge = power;
                    battle.player1SkillLabel = skill;
                }
                else
                {
                    battle.player2InputManager = manager;
                    battle.player2KindLabel = kind;
                    battle.player2NameLabel = sausageName;
                    battle.player2HpGauge = hp;
                    battle.player2HpGauge2 = hp2;
                    battle.player2PowerGauge = power;
                    battle.player2SkillLabel = skill;
                    // Only player 2 gets the log animation, and outside the tutorial it is null.
                    manager.tutorialAnim = logHit;
                    // The computer's swings; SetSausage switches it on in the one-player game.
                    NpcManager npc = input.gameObject.AddComponent<NpcManager>();
                    npc.playerInputManager = manager;
                    npc.enabled = false;
                    input.gameObject.AddComponent<ComputerContact>();
                    // The log is not played.
                    input.GetComponent<BoxCollider>().enabled = !tutorial;
                }
            }

            // A fixed pool of five inactive hit effects, each with a Renderer and an
            // EffectController that ends after 0.5 seconds.
            Transform pool = Make.Obj("EffectPool").transform;
            EffectPoolManager effects = pool.gameObject.AddComponent<EffectPoolManager>();
            effects.HitEffect = new List<GameObject>();
            for (int i = 0; i < 5; i++)
            {
                GameObject effect = Make.Obj("HitEffect", pool, false);
                effect.AddComponent<Renderer>();
                effect.AddComponent<EffectController>().endTime = 0.5f;
                effects.HitEffect.Add(effect);
            }

            // HUD: the one-player stage (wins and boss gauge), coins, hints, back, ready.
            battle.bossGaugeObj = Make.Obj("Stage", root, false);
            battle.winCountLabel = Make.Label("WinCount", battle.bossGaugeObj.transform);
            battle.bossGauge = Make.Sprite("BossGauge", battle.bossGaugeObj.transform, "boss_gauge");
            battle.nowCoinCountLabel = Make.Label("Coin", root);
            battle.tutorial1p = Make.Sprite("Tutorial1P", root, "tutorial_hand", false).gameObject;
            battle.tutorial2p = Make.Sprite("Tutorial2P", root, "tutorial_hand", false).gameObject;
            // The back button starts hidden and sends BackBtn to UI Root.
            battle.backBtn = Make.Button("BackBtn", root, target, "BackBtn", false);
            battle.readyObj = Make.Obj("Ready", root, false);
            UISprite ready = Make.Sprite("Ready", battle.readyObj.transform, "ready");
            // Ready shrinks from double size over 0.5 seconds and fades to nothing over 1.5; Fight
            // grows from zero over 2 seconds.
            TweenScale readyScale = ready.gameObject.AddComponent<TweenScale>();
            readyScale.from = Vector3.one * 2f;
            readyScale.duration = 0.5f;
            TweenAlpha readyAlpha = ready.gameObject.AddComponent<TweenAlpha>();
            readyAlpha.to = 0f;
            readyAlpha.duration = 1.5f;
            TweenScale fight = Make.Sprite("Fight", battle.readyObj.transform, "fight").gameObject.AddComponent<TweenScale>();
            fight.from = Vector3.zero;
            fight.duration = 2f;
            battle.bossReadyObj = Make.Sprite("BossReady", root, "boss_ready", false).gameObject;

            // One-player results.
            battle.gameWinObj = Make.Obj("GameWin", root, false);
            Make.Label("WinCount", battle.gameWinObj.transform);
            Make.Label("CoinCount", battle.gameWinObj.transform, string.Empty, false);
            Make.Sprite("Coin", battle.gameWinObj.transform, "coin", false);
            battle.gameLoseObj = Make.Obj("GameLose", root, false);
            Make.Sprite("Sprite", battle.gameLoseObj.transform, "lose");
            Make.Button("SkipBtn", battle.gameLoseObj.transform, target, "ShowGameOver");
            Make.Button("RetryBtn", battle.gameLoseObj.transform, target, "Retry");
            // The assignment inside the parentheses stores GameOver in the manager and keeps its
            // transform for the children.
            Transform over = (battle.gameOverObj = Make.Obj("GameOver", root, false)).transform;
            Make.Sprite("Sprite", over, "gameover");
            Make.Label("WinCount", over);
            // The chest button carries a hidden time label and the title "Coin chest".
            Transform chest = Make.Button("GoTreasureBox", over, target, "GoTreasureBox").transform;
            Make.Label("TimeLabel", chest, string.Empty, false);
            Make.Label("Title", chest, "Coin chest");
            Make.Button("GoGacha", over, target, "GoGacha");
            Make.Button("TitleBtn", over, target, "GoTitle");
            Make.Button("ShareBtn", over, target, "ShareScore");
            Make.Button("ReaderBoardBtn", over, target, "RederBordBtnClick");
            Make.Button("SelectBtn", over, target, "GoSelect");
            Make.Button("ReviewBtn", over, target, "OpenAppStore");
            battle.gameTutorialWinObj = Make.Obj("TutorialWin", root, false);
            Make.Button("CoinGacha", battle.gameTutorialWinObj.transform, target, "GoTreasureBox");
            Make.Button("TitleBtn", battle.gameTutorialWinObj.transform, target, "GoTitle");

            // Two-player results.
            battle.game1pWin = WinScreen("Game1PWin", root, target);
            battle.game2pWin = WinScreen("Game2PWin", root, target);
        }

        static GameObject WinScreen(string name, Transform root, GameObject target)
        {
            // The screen starts hidden; its sprite has the screen's own name and grows from zero
            // over 0.5 seconds, and its Retry button sends BattleModeRetry.
            GameObject screen = Make.Obj(name, root, false);
            TweenScale scale = Make.Sprite("Sprite", screen.transform, name).gameObject.AddComponent<TweenScale>();
            scale.from = Vector3.zero;
            scale.duration = 0.5f;
            Make.Button("TitleBtn", screen.transform, target, "GoTitle");
            Make.Button("RetryBtn", screen.transform, target, "BattleModeRetry");
            return screen;
        }
    }
}
