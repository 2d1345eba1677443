/*
 * Checks the title screen's first state, its state after the tutorial, and how saved data and game
 * mode survive Play.Restart. Each test drives its own Play and reads PlayerData, PlayerPrefs,
 * GameMain or the screen dump.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests
    {
        [Fact]
        public void FreshTitleGreysTheTutorialLockedButtons()
        {
            using (Play play = new Play())
            {
                play.Do("wait 3");
                string screen = play.Screen();
                Assert.Contains("UI Root/Version: \"ver.1.0.2\"", screen);
                Assert.Contains("UI Root/Coin: \"0\"", screen);
                // Before the tutorial ends, the chest, video and draw sprites use the "_g" names,
                // and the chest shows no timer.
                Assert.Contains("UI Root/Chest: [coin_g_icon_g]", screen);
                Assert.DoesNotContain("Chest/Time", screen);
                Assert.Contains("UI Root/Video: [play_icon_g]", screen);
                Assert.Contains("UI Root/Draw: [sausage_g_icon_g]", screen);
                Assert.True(play.Printed("Music: Generic - Armies and Kingdoms (adventure)"));
                Assert.True(play.Printed("Leaderboard: signed in"));
                Assert.True(play.Printed("banner shown at the top"));
                Assert.Equal(1f, Commands.Find("Logo").GetComponent<UISprite>().alpha);
                Assert.False(Commands.Find("UI Root").GetComponent<TitleManager>().crown.activeSelf);
            }
        }

        [Fact]
        public void ChestCountsDownAndDrawOpensWithCoinsAfterTheTutorial()
        {
            using (Play play = new Play())
            {
                PlayerData data = ManagerBase<PlayerData>.Instance;
                data.IsTutorial = 0;
                data.AddCoin(300);
                data.GetCoinTreasure();
                data.AddSausage(25);
                play.Restart();
                play.Do("wait 3");
                string screen = play.Screen();
                Assert.Contains("UI Root/Coin: \"300\"", screen);
                // Taking the chest before Restart starts a timer that reads just under three
                // hours.
                Assert.Contains("UI Root/Chest/Time: \"02:59:5", screen);
                // After the tutorial, with 300 coins, draw and video switch to the "_n" sprites.
                Assert.Contains("UI Root/Draw: [sausage_g_icon_n]", screen);
                Assert.Contains("UI Root/Video: [play_icon_n]", screen);
                // The trailing comma keeps this from matching Chest/Time, and it checks Chest is
                // not listed ahead of another tappable.
                Assert.DoesNotContain("UI Root/Chest,", screen);
                // Owning sausage 25 shows the crown right after starting.
                Assert.True(Commands.Find("UI Root").GetComponent<TitleManager>().crown.activeSelf);
            }
        }

        [Fact]
        public void SavedDataIsReadBackByANewStart()
        {
            using (Play play = new Play())
            {
                PlayerData data = ManagerBase<PlayerData>.Instance;
                data.AddCoin(450);
                data.AddSausage(7);
                data.GetCoinTreasure();
                play.Restart();
                // The singleton is fetched again after Restart instead of reusing the old
                // reference.
                data = ManagerBase<PlayerData>.Instance;
                Assert.Equal(450, data.Coin);
                Assert.Equal(1, data.GetSausageCount(7));
                Assert.Equal(1, data.GetSausageCount(1));
                Assert.InRange(data.GetNextTreasureTime(), 3 * 3600 - 5, 3 * 3600);
                // UseCoin refuses to spend more than the balance and leaves the balance unchanged.
                Assert.False(data.UseCoin(451));
                Assert.Equal(450, data.Coin);
            }
        }

        [Fact]
        public void GameModeStartsEndlessAndIsKept()
        {
            using (Play play = new Play())
            {
                Assert.Equal(GameMode.ENDRESS, GameMain.GetGameMode());
                GameMain.SetGameMode(GameMode.NONE);
                play.Restart();
                // After a restart, NONE is read back and not replaced by the default.
                Assert.False(PlayerPrefs.GetInt("GameMode") == (int)GameMode.ENDRESS);
                GameMain.SetGameMode(GameMode.ENDRESS);
                play.Restart();
                Assert.Equal(GameMode.ENDRESS, GameMain.GetGameMode());
                Assert.Equal((int)GameMode.ENDRESS, PlayerPrefs.GetInt("GameMode"));
            }
        }
    }
}
