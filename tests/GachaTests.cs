/*
 * Drives the game's gacha flow through the Play harness by issuing text commands, then checks the
 * printed output, the screen dump and PlayerData. Each test opens its own Play in a using block
 * and seeds PlayerData directly before tapping. Draw results are read back from the analytics line
 * each draw prints. Localized text is checked against the English column of the localization CSV,
 * not hard-coded.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GachaTests
    {
        /// <summary>
        /// Reads the singleton on every access rather than caching it, so the current instance is
        /// used after a restart.
        /// </summary>
        static PlayerData Data { get { return ManagerBase<PlayerData>.Instance; } }

        // The English cell of a key in the game's localization table.
        static string En(string key)
        {
            // The trailing comma stops a key from matching a longer one, so "Sausage Name1," never
            // picks up "Sausage Name10". First throws if no row has the key, and the file is read
            // again on each call.
            string line = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv")).First(l => l.StartsWith(key + ","));
            string rest = line.Substring(key.Length + 1);
            // A quoted cell is cut at its closing quote so commas inside it survive. An unquoted
            // cell ends at the next comma. For example, the row 'K,Hello,Hola' gives "Hello".
            return rest.StartsWith("\"") ? rest.Substring(1, rest.IndexOf('"', 1) - 1) : rest.Split(',')[0];
        }

        // The sausage number of the last draw, as the result reports it to analytics.
        static int Drawn(Play play)
        {
            string line = play.Out.Last(l => l.StartsWith("Analytics: Get Sausage {No: "));
            // 28 is the length of the matched prefix. "Analytics: Get Sausage {No: 7}" becomes
            // "7}", then 7 once the brace is trimmed. Last picks the newest draw when several have
            // been made.
            return int.Parse(line.Substring(28).TrimEnd('}'));
        }

        /// <summary>
        /// The first line of the screen dump has the form "scene: Name".
        /// </summary>
        static string Scene(Play play)
        {
            return play.Screen().Split('\n')[0];
        }

        [Fact]
        public void TutorialBurstsTheLogOpensTheChestAndEndsWithAFirstDraw()
        {
            // Fresh data starts in the tutorial, so Play1P leads into the tutorial fight against
            // the log.
            using (Play play = new Play())
            {
                play.Do("wait 3", "tap Play1P", "wait 4");
                Assert.Equal("scene: Tutorial", Scene(play));
                PlayerInputManager log = ManagerBase<BattleManager>.Instance.player2InputManager;
                // Each round charges and releases the input, then lands a hit. The cap of ten
                // rounds keeps a log that never dies from hanging the test, and the Hp check ends
                // the loop as soon as it is down.
                for (int i = 0; i < 10 && log.Hp > 0; i++)
                {
                    play.Do("press Player1Input", "wait 1.5", "release Player1Input", "hit 1", "wait 1");
                }
                Assert.Equal(0f, log.Hp);
                Assert.True(play.Printed("Exploder: 1 objects burst"));
                // The burst runs in slow motion (time scale 0.3).
                play.Do("wait 8");
                // The tap line lists what can be tapped, so ending with only CoinGacha means every
                // other control is locked.
                Assert.EndsWith("tap: UI Root/TutorialWin/CoinGacha", play.Screen());

                play.Do("tap CoinGacha", "wait 4");
                string screen = play.Screen();
                Assert.Contains("scene: CoinTreasure", screen);
                Assert.Contains("UI Root/Coin: \"300\"", screen);
                Assert.Contains("UI Root/Draw/Hand: [hand]", screen);
                Assert.EndsWith("tap: UI Root/Draw", screen);

                play.Do("tap Draw", "wait 1");
                screen = play.Screen();
                Assert.Contains("scene: Gacha", screen);
                Assert.Contains("UI Root/Draw/Hand: [hand]", screen);
                Assert.EndsWith("tap: UI Root/Draw", screen);

                // The tutorial draw uses all 300 coins, never gives sausage 1 and leaves it at its
                // starting single copy, and turns IsTutorial off.
                play.Do("tap Draw", "wait 8");
                int no = Drawn(play);
                Assert.NotEqual(1, no);
                Assert.Equal(0, Data.Coin);
                Assert.Equal(1, Data.GetSausageCount(no));
                Assert.Equal(1, Data.GetSausageCount(1));
                Assert.Equal(0, Data.IsTutorial);
                play.Do("tap Title", "wait 1");
                Assert.Equal("scene: Title", Scene(play));
            }
        }

        [Fact]
        public void TutorialDrawsNeverGiveTheFirstSausage()
        {
            using (Play play = new Play())
            {
                // The tutorial flag is lowered so the title opens the gacha, then raised before
                // each draw so every draw uses the tutorial pool.
                Data.IsTutorial = 0;
                // 30000 coins pay for exactly the 100 draws below at 300 each.
                Data.AddCoin(300 * 100);
                play.Do("wait 3", "tap Draw", "wait 1");
                // Sausage 1 would come up about once in 12 draws if the tutorial pool kept it.
                for (int i = 0; i < 100; i++)
                {
                    Data.IsTutorial = 1;
                    play.Do("tap Draw", "wait 5");
                    Assert.NotEqual(1, Drawn(play));
                }
                // Exactly 100 analytics lines show that each tap made one draw and no more.
                Assert.Equal(100, play.Out.Count(l => l.StartsWith("Analytics: Get Sausage")));
                Assert.Equal(1, Data.GetSausageCount(1));
            }
        }

        [Fact]
        public void PaidDrawShowsTheResultFromTheTableAndOffersAnother()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                Data.AddCoin(650);
                play.Do("wait 3", "tap Draw", "wait 1");
                // Base odds before any extra commons are owned.
                Assert.Equal("Common84.2% Rare10.5% Epic5.3%", play.Label("Rate"));

                // Coins are taken when the draw starts: 650 - 300 = 350 after only 0.1 s. The rate
                // label is gone during the animation.
                play.Do("tap Draw", "wait 0.1");
                Assert.Equal("350", play.Label("Coin"));
                Assert.Null(Commands.Find("Rate"));
                play.Do("wait 8");
                int zoomOut = play.Out.FindIndex(l => l.Contains("Earthquake 1"));
                int smoke = play.Out.FindIndex(l => l.Contains("Explode_10"));
                int zoomIn = play.Out.FindIndex(l => l.Contains("animEnd"));
                // FindIndex returns -1 for a missing line, so a non-negative first index followed
                // by strictly rising ones proves all three effects ran, in order.
                Assert.True(zoomOut >= 0 && zoomOut < smoke && smoke < zoomIn);

                int no = Drawn(play);
                SausageData drawn = CommonConst.SAUSAGE_DATA_LIST[no - 1];
                bool common = drawn.Rare == CommonConst.Rare.Common;
                Assert.Equal(350, Data.Coin);
                Assert.Equal("350", play.Label("Coin"));
                Assert.Equal(En("Sausage Name" + no), play.Label("Result/Name"));
                // The rarity enum indexes RARE_NAME one-based.
                Assert.Equal(En(CommonConst.RARE_NAME[(int)drawn.Rare - 1]), play.Label("Result/Rare"));
                // The bars scale MaxHp by 200 and Attack by 100 and are compared to three
                // decimals. A MaxHp of 120 gives 0.6.
                Assert.Equal(drawn.MaxHp / 200f, Commands.Find("LifeBar").GetComponent<UISprite>().fillAmount, 3);
                Assert.Equal(drawn.Attack / 100f, Commands.Find("PowerBar").GetComponent<UISprite>().fillAmount, 3);
                // Commons show no skill. Other rarities show the condition text followed by the
                // skill text, each formatted with its value.
                Assert.Equal(common ? string.Empty : En(drawn.SausageSkillName), play.Label("Result/SkillName"));
                Assert.Equal(common ? string.Empty : string.Format(En("Condition Type" + drawn.ConditionType), drawn.ConditionValue)
                    + string.Format(En("Skill Type" + drawn.SkillType), drawn.SkillValue), play.Label("Result/Skill"));
                // The New mark is shown for every sausage but 1, which is owned from the start.
                Assert.Equal(no != 1, Commands.Find("Result/New") != null);
                Assert.Equal(common, Commands.Find("UpRate") != null);
                if (common)
                {
                    // One more common copy moves the odds: Rare 10.5 + 0.5 = 11, Epic 5.3 + 0.3 =
                    // 5.6, Common 84.2 - 0.8 = 83.4.
                    Assert.Equal("+0.5%", play.Label("UpRateRare"));
                    Assert.Equal("+0.3%", play.Label("UpRateEpic"));
                    Assert.Equal("Common83.4% Rare11% Epic5.6%", play.Label("Rate"));
                }
                else
                {
                    Assert.Equal("Common84.2% Rare10.5% Epic5.3%", play.Label("Rate"));
                }

                play.Do("tap Share", "wait 0.5");
                string shared = play.Out.Last(line => line.StartsWith("Share: "));
                Assert.StartsWith("Share: \"" + En("Sausage Name" + no) + " ", shared);
                Assert.Contains(CommonConst.ANDROID_STORE_URL, shared);

                // The second draw leaves 50 coins, below the price, so only Title and Share stay
                // tappable.
                play.Do("tap Draw", "wait 8");
                Assert.Equal(50, Data.Coin);
                Assert.EndsWith("tap: UI Root/Title, UI Root/Result/Share", play.Screen());
            }
        }

        [Fact]
        public void OddsGrowWithOwnedCommonCopiesUpToTheirCaps()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                Data.AddCoin(300);
                play.Do("wait 3", "tap Draw", "wait 1");
                GachaManager gacha = ManagerBase<GachaManager>.Instance;
                // Sausage 1 is owned from the start; copies of sausage 2 count each.
                int owned = 1;
                foreach (var step in new[]
                {
                    Tuple.Create(3, "Common82.6% Rare11.5% Epic5.9%"),
                    Tuple.Create(17, "Common71.5% Rare18.5% Epic10%"),
                    Tuple.Create(39, "Common60.5% Rare29.5% Epic10%"),
                    Tuple.Create(45, "Common60% Rare30% Epic10%"),
                })
                {
                    // owned carries over between steps, so each step adds only the copies it still
                    // needs.
                    for (; owned < step.Item1; owned++)
                    {
                        Data.AddSausage(2);
                    }
                    // The odds are recomputed from the current counts before the label is read.
                    gacha.UpdateGachaRate();
                    Assert.Equal(step.Item2, play.Label("Rate"));
                }
            }
        }

        [Fact]
        public void CreditRollIsFreeAndTheNextDrawChargesAndAddsAgain()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                Data.AddCoin(300);
                // Owning sausage 25 makes the CreditRoll button appear in settings.
                Data.AddSausage(25);
                play.Do("wait 3", "tap Setting", "wait 1", "tap CreditRoll", "wait 20");
                Assert.Equal("Staff roll", play.Label("EndRoll/Credits"));
                Assert.True(play.Printed("Music: Fight To The End"));
                // The roll costs no coins and does not give sausage 26.
                Assert.Equal(300, Data.Coin);
                Assert.Equal(0, Data.GetSausageCount(26));
                play.Do("wait 50");
                Assert.Equal("scene: Title", Scene(play));
                Assert.True(GameMain.isClear);
                // The crown stays hidden for a few seconds after returning to the title, then
                // shows with its glow once GameMain.isClear is set.
                Assert.False(Commands.Find("UI Root").GetComponent<TitleManager>().crown.activeSelf);
                play.Do("wait 3");
                Assert.True(Commands.Find("UI Root").GetComponent<TitleManager>().crown.activeSelf);
                Assert.NotNull(Commands.Find("Crown/Glow"));

                play.Do("tap Draw", "wait 1", "tap Draw", "wait 8");
                Assert.Equal(0, Data.Coin);
                int no = Drawn(play);
                Assert.NotEqual(26, no);
                // A draw of sausage 1 lands on the starting copy, so its count becomes 2. Any
                // other draw becomes 1.
                Assert.Equal(no == 1 ? 2 : 1, Data.GetSausageCount(no));
            }
        }

        [Fact]
        public void ChestFromTitlePaysStartsTheWaitAndSchedulesTheReminder()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                Data.AddCoin(200);
                play.Do("wait 3", "tap Chest", "wait 4");
                // The label reads "+N", so the plus sign is trimmed before parsing.
                int got = int.Parse(play.Label("GetCoin").TrimStart('+'));
                Assert.InRange(got, 100, 300);
                Assert.Equal(200 + got, Data.Coin);
                Assert.Equal((200 + got).ToString(), play.Label("Coin"));
                // The next chest is three hours away, with up to 10 s allowed for time spent in
                // the test.
                Assert.InRange(Data.GetNextTreasureTime(), 3 * 3600 - 10, 3 * 3600);
                // The reminder is accepted at either of two minute counts, so the test passes
                // either way the timing rounds.
                Assert.Contains(play.Out, l => l == "Notification 0 scheduled in 184 min: " + En("Title Name") + ": " + En("Collect Coin Message")
                    || l == "Notification 0 scheduled in 185 min: " + En("Title Name") + ": " + En("Collect Coin Message"));
                string screen = play.Screen();
                // No pointer hand is shown on Draw once the tutorial is over.
                Assert.DoesNotContain("Draw/Hand", screen);
                Assert.EndsWith("tap: UI Root/Draw, UI Root/Title", screen);

                play.Do("tap Title", "wait 1");
                Assert.StartsWith("02:59:5", play.Label("Chest/Time"));
            }
        }

        [Fact]
        public void ChestAndVideoWaitsOutliveARestart()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                // Both waits are started before Restart, so the buttons can only be locked by
                // state read back from the saved data.
                Data.GetCoinTreasure();
                Data.GetMovieCoin();
                play.Restart();
                play.Do("wait 3", "tap Chest", "tap Video");
                Assert.True(play.Printed("not tappable now: Chest"));
                Assert.True(play.Printed("not tappable now: Video"));
                Assert.Contains("UI Root/Video: [play_icon_g]", play.Screen());
                Assert.InRange(Data.GetNextMovieTime(), 3600 - 10, 3600);
                Assert.InRange(Data.GetNextTreasureTime(), 3 * 3600 - 10, 3 * 3600);
            }
        }
    }
}
