/*
 * Checks the collection, settings, language, shop, video reward and ad-banner behaviour by driving
 * Play with text commands. The tests read the active scene from SceneManager and the banner state
 * from the last banner line printed. They seed PlayerData directly before opening screens.
 * Purchases, languages and switches are also checked across Play.Restart to show they are kept.
 */
using System.Linq;
using Host;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        static PlayerData Data { get { return ManagerBase<PlayerData>.Instance; } }

        /// <summary>
        /// Unlike GachaTests, the scene is taken from the active Unity scene, not from the screen
        /// dump.
        /// </summary>
        static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Adds one copy per call, so Add(2, 9) leaves nine copies of sausage 2.
        /// </summary>
        static void Add(int no, int copies)
        {
            for (int i = 0; i < copies; i++)
            {
                Data.AddSausage(no);
            }
        }

        static string LastBanner(Play play)
        {
            // Matches both ad providers' banner lines, since each prints a provider prefix before
            // ": banner ".
            return play.Out.Last(line => line.Contains(": banner "));
        }

        [Fact]
        public void CollectionShowsEveryCellWithCountsLocksAndLegendaryNeeds()
        {
            using (Play play = new Play())
            {
                // Together with the starting copy of sausage 1, this gives 10 commons. Sausage 16
                // is an epic.
                Add(2, 9);
                Add(16, 1);
                play.Do("tap Collection", "wait 1");
                string screen = play.Screen();
                // Cell i shows sausage i + 1, and 26 of the first 30 indices hold a cell.
                Assert.Equal(26, Enumerable.Range(0, 30).Count(i => screen.Contains("UI Root/Collection/" + i + ": [Cell]")));
                Assert.Contains("UI Root/CommonCount: \"x10\"", screen);
                Assert.Contains("UI Root/EpicCount: \"x1\"", screen);
                Assert.Contains("Collection/10/RareSprite/RareLabel: \"Rare\"", screen);
                Assert.Contains("Collection/25/RareSprite: [legend_02]", screen);
                Assert.DoesNotContain("Collection/1/Rock", screen);
                // A locked ordinary cell has only the lock image. Legendary cells (21 and 25) list
                // what they need instead.
                Assert.Contains("Collection/10/Rock: [lock]", screen);
                Assert.DoesNotContain("Collection/10/Rock/", screen);
                // A met need is plain, and an unmet one carries the [FF6666] colour tag. Ten
                // commons meet the 10 needed, while 0 rares fall short of 5.
                Assert.Contains("Collection/21/Rock/Common/CountLabel: \"10\"", screen);
                Assert.Contains("Collection/21/Rock/Rare/CountLabel: \"[FF6666]5\"", screen);
                Assert.Contains("Collection/25/Rock/Legendary/CountLabel: \"[FF6666]4\"", screen);

                // A locked cell and a short legendary open nothing and stay here.
                play.Do("tap Collection/10", "tap Collection/21", "wait 0.2");
                Assert.Null(Commands.Find("Detail"));
                // Both taps print this message and open no detail window.
                Assert.True(play.Printed("条件を満たしていません"));
                Assert.Equal("Collection", Scene);
            }
        }

        [Fact]
        public void OwnedCellOpensItsDetailsUntilTheNextTap()
        {
            using (Play play = new Play())
            {
                // Two copies of sausage 11, which is shown in cell 10.
                Add(11, 2);
                play.Do("tap Collection", "wait 1", "tap Collection/10", "wait 0.5");
                string screen = play.Screen();
                Assert.Contains("Detail/Name: \"Ćevapi\"", screen);
                Assert.Contains("Detail/Text: \"" + CommonConst.SAUSAGE_DATA_LIST[10].Detail + "\"", screen);
                Assert.Contains("Detail/LifeValue: \"120\"", screen);
                // The gauge is the life value over 200: 120 / 200 = 0.6.
                Assert.Contains("Detail/LifeGauge: [gauge] fill 0.6", screen);
                Assert.Contains("Detail/SkillName: \"Last Stand\"", screen);
                Assert.Contains("Detail/SkillText: \"" + CommonFunc.GetSkillText(CommonConst.SAUSAGE_DATA_LIST[10]) + "\"", screen);
                Assert.Contains("Detail/Count: \"x2\"", screen);
                Assert.Contains("Detail/RareSprite: [rare]", screen);

                // Any tap on the detail window closes it.
                play.Do("tap Detail/Name", "wait 0.1");
                Assert.Null(Commands.Find("Detail"));
            }
        }

        [Fact]
        public void MetLegendaryOffersGetAndIsRevealedFreeInTheDraw()
        {
            using (Play play = new Play())
            {
                // This seeds 10 commons and 5 rares, which meet cell 21's needs. Cell 22 still
                // needs 30 commons and shows the unmet count.
                Add(2, 9);
                Add(11, 5);
                Data.AddCoin(500);
                play.Do("tap Collection", "wait 1");
                string screen = play.Screen();
                Assert.Contains("Collection/21/GetBtn: [get]", screen);
                Assert.DoesNotContain("Collection/21/Rock", screen);
                Assert.Contains("Collection/22/Rock/Common/CountLabel: \"[FF6666]30\"", screen);

                // Getting a legendary plays the draw without charging: the coins stay at 500 and
                // sausage 22 is added once.
                play.Do("tap Collection/21/GetBtn", "wait 8");
                Assert.Equal("Gacha", Scene);
                Assert.Equal("Magma Frankfurt", play.Label("Result/Name"));
                Assert.Equal("500", play.Label("UI Root/Coin"));
                Assert.Equal(1, Data.GetSausageCount(22));
            }
        }

        [Fact]
        public void SoundAndReminderSwitchesAreKept()
        {
            using (Play play = new Play())
            {
                play.Do("tap Setting", "wait 1");
                // The credit roll stays hidden until sausage 25 is owned.
                Assert.Null(Commands.Find("CreditRoll"));
                play.Do("tap Sound", "tap Reminder");
                Assert.True(play.Printed("Music stopped"));
                Assert.Equal("Sound Off", play.Label("Sound/Label"));
                Assert.Equal("Reminder Off", play.Label("Reminder/Label"));

                // Only output after this point is checked. A restart with sound off must log no
                // music or effect lines.
                int from = play.Out.Count;
                play.Restart();
                play.Do("wait 1", "tap Setting", "wait 1");
                Assert.DoesNotContain(play.Out.Skip(from), line => line.StartsWith("Music: ") || line.StartsWith("Effect: "));
                Assert.Equal("Sound Off", play.Label("Sound/Label"));
                Assert.Equal("Reminder Off", play.Label("Reminder/Label"));
                // With the reminder off, starting the chest wait schedules no notification.
                Data.GetCoinTreasure();
                Assert.False(play.Printed("Notification "));

                play.Do("tap Sound", "tap Reminder");
                // Turning sound back on restarts the title music at once, and both switches are
                // stored as 1.
                Assert.Equal("Music: Generic - Armies and Kingdoms (adventure)", play.Out.Last(line => line.StartsWith("Music")));
                Assert.Equal(1, Data.Sound);
                Assert.Equal(1, Data.IsReminder);
            }
        }

        [Fact]
        public void ChosenLanguageRelabelsTheSettingsAndIsKeptAfterARestart()
        {
            using (Play play = new Play())
            {
                play.Do("tap Setting", "wait 1", "tap Language", "wait 0.1");
                string screen = play.Screen();
                // Exactly ten languages are listed, in the order of DISPLAY_LANGUAGE_LIST.
                Assert.True(Enumerable.Range(0, 10).All(i => screen.Contains("Languages/" + i + "/Label: \"" + CommonConst.DISPLAY_LANGUAGE_LIST[i] + "\"")));
                Assert.DoesNotContain("Languages/10", screen);

                // Index 1 selects Japanese, updates the settings labels at once and stores 1 in
                // Data.Language, which is read back after the restart.
                play.Do("tap Languages/1", "tap LanguageWindow/Close");
                Assert.Null(Commands.Find("LanguageWindow"));
                Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
                Assert.Equal("ja", LocalizationManager.CurrentLanguageCode);
                Assert.Equal(1, Data.Language);
                Assert.Equal("サウンド オン", play.Label("Sound/Label"));

                play.Restart();
                play.Do("tap Setting", "wait 1");
                Assert.Equal("サウンド オン", play.Label("Sound/Label"));
                Assert.Equal("言語 : 日本語", play.Label("Language/Label"));
            }
        }

        [Fact]
        public void SettingsShowCreditsLinksAndGoBack()
        {
            using (Play play = new Play())
            {
                // Sausage 25 unlocks the CreditRoll button checked below.
                Data.AddSausage(25);
                play.Do("tap Setting", "wait 1", "tap Credit", "tap Twitter", "tap Facebook");
                Assert.NotNull(Commands.Find("CreditRoll"));
                Assert.NotNull(Commands.Find("CreditWindow"));
                // Each link button prints the address it opens instead of leaving the game.
                Assert.True(play.Printed("Open URL: https://twitter.com/examplegame"));
                Assert.True(play.Printed("Open URL: https://www.facebook.com/ExampleGame/"));
                play.Do("tap CreditWindow/Close");
                Assert.Null(Commands.Find("CreditWindow"));
                play.Do("tap Back", "wait 0.1");
                Assert.Equal("Title", Scene);
            }
        }

        [Fact]
        public void ShopShowsStorePricesAndPacksPayOnlyWhatTheStorePaid()
        {
            using (Play play = new Play())
            {
                play.Do("tap Shop", "wait 1");
                string screen = play.Screen();
                for (int i = 0; i < 5; i++)
                {
                    // Buttons 1 to 5 show the store's price strings for the products in
                    // Game.ProductIds, in the same order.
                    Assert.Contains("UI Root/" + (i + 1) + "/Price: \"" + UnityPurchasing.PriceStrings[Game.ProductIds[i]] + "\"", screen);
                }
                // On fresh data the video button (0) is greyed and locked.
                Assert.Contains("UI Root/0: [coin01_gray]", screen);
                play.Do("tap 0", "tap 3");
                Assert.True(play.Printed("not tappable now: 0"));
                // With test payment off, the purchase fails and no coins are added.
                Assert.True(play.Printed("OnPurchaseFailed: FAIL. Product: 'coin_20000'"));
                Assert.Equal(0, Data.Coin);

                UnityPurchasing.SetTestPayment(true);
                try
                {
                    int total = 0;
                    // The running total after each pack is 1000, 8000, 28000, 78000 and 228000.
                    int[] coins = { 1000, 7000, 20000, 50000, 150000 };
                    for (int i = 0; i < 5; i++)
                    {
                        play.Do("tap " + (i + 1));
                        total += coins[i];
                        Assert.Equal(total, Data.Coin);
                        Assert.Equal(total.ToString(), play.Label("UI Root/Coin"));
                    }
                }
                finally
                {
                    // The test payment switch is turned off again even when an assertion throws,
                    // so it cannot carry into later tests.
                    UnityPurchasing.SetTestPayment(false);
                }
            }
        }

        [Fact]
        public void ShopVideoPaysWhenReadyAndBackReturnsToTheOpener()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                // With the tutorial done, the shop video pays 100 coins and is then locked until
                // its wait ends.
                play.Do("tap Shop", "wait 1", "tap 0", "wait 0.1");
                Assert.Equal(100, Data.Coin);
                Assert.Equal("100", play.Label("UI Root/Coin"));
                play.Do("tap 0", "tap Back", "wait 1");
                Assert.True(play.Printed("not tappable now: 0"));
                Assert.Equal("Title", Scene);
                // Back returns to whichever screen opened the shop: Title, Select or Collection.
                play.Do("tap Play1P", "wait 1", "tap Shop", "wait 1", "tap Back", "wait 1");
                Assert.Equal("Select", Scene);
                play.Do("tap Back", "wait 1", "tap Collection", "wait 1", "tap Shop", "wait 1", "tap Back", "wait 1");
                Assert.Equal("Collection", Scene);
            }
        }

        [Fact]
        public void TitleVideoPaysThenWaitsAnHourAndBringsTheMusicBack()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                play.Do("wait 1");
                int from = play.Out.Count;
                play.Do("tap Video", "wait 0.1");
                Assert.Equal("100", play.Label("UI Root/Coin"));
                // The next video is an hour away, with up to 10 s allowed for time spent in the
                // test.
                Assert.InRange(Data.GetNextMovieTime(), 3590, 3600);
                var lines = play.Out.Skip(from).ToList();
                int stopped = lines.IndexOf("Music stopped");
                // The two-argument IndexOf searches from the stop onward, so the title music must
                // start again after it was stopped.
                Assert.True(stopped >= 0 && lines.IndexOf("Music: Generic - Armies and Kingdoms (adventure)", stopped) > stopped);
                Assert.Contains("UI Root/Video: [play_icon_g]", play.Screen());
            }
        }

        [Fact]
        public void BannerFollowsTheScreensAndTheBackKeyQuitsUnlessAnAdIsUp()
        {
            using (Play play = new Play())
            {
                Data.IsTutorial = 0;
                play.Do("wait 1");
                // The title and select screens show the banner, while the shop and battle screens
                // hide it.
                Assert.Equal("Heyzap: banner shown at the top", LastBanner(play));
                play.Do("tap Shop", "wait 1");
                Assert.Equal("Heyzap: banner hidden", LastBanner(play));
                play.Do("tap Back", "wait 1", "tap Play1P", "wait 1");
                Assert.Equal("Heyzap: banner shown at the top", LastBanner(play));
                play.Do("tap Start", "wait 1");
                Assert.Equal("Battle", Scene);
                Assert.Equal("Heyzap: banner hidden", LastBanner(play));

                // While the interstitial is up, the first Escape only closes it. The second quits
                // the game.
                ManagerBase<AdManager>.Instance.ShowInterstitial();
                play.Do("key Escape");
                Assert.True(play.Printed("Heyzap: interstitial closed by back press"));
                Assert.False(Engine.HasQuit);
                play.Do("key Escape");
                Assert.True(Engine.HasQuit);
            }
        }

        [Fact]
        public void JapaneseOnAnIPhoneGetsItsBannerFromADG()
        {
            // The first banner on iPhone comes from the default provider.
            using (Play play = new Play(platform: "IPhonePlayer"))
            {
                Assert.Equal("Heyzap: banner shown at the top", LastBanner(play));
                // The language is changed before Restart, so the other provider is set up during
                // the new start.
                LocalizationManager.CurrentLanguage = "Japanese";
                int from = play.Out.Count;
                play.Restart();
                var lines = play.Out.Skip(from).ToList();
                Assert.Contains("Log: ADG init finished", lines);
                Assert.Contains("ADG: banner shown at TOP RIGHT", lines);
                play.Do("tap Shop", "wait 1");
                Assert.Equal("ADG: banner hidden", LastBanner(play));
            }
        }
    }
}
