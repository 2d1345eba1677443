/*
 * Drives the debug panel, the forced draws and the TrailDemo scene through Play commands, then
 * checks saved data, labels, printed lines and object positions. Shown turns the screen dump's
 * "at" lines into numbers, so position checks read x, y and z by index, followed by any extra
 * value. The second Play in the first test runs without debug to show that the panel and its
 * buttons are then absent.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DebugTests
    {
        static PlayerData Data { get { return ManagerBase<PlayerData>.Instance; } }

        static int Owned(CommonConst.Rare rare)
        {
            return Data.GetSausageCountByRare(rare);
        }

        // What `show` prints of each 3D object of that name: its position, then any offset.
        static float[][] Shown(Play play, string name)
        {
            // Lines must begin with two spaces and the exact name, and numbers are taken only
            // after ": at ", so digits in a name are never read. The invariant culture keeps "."
            // as the decimal point. For example, "at (1.00, 0.50, 3.00) 0.60" gives {1, 0.5, 3,
            // 0.6}.
            return play.Screen().Split('\n').Where(line => line.StartsWith("  " + name + ": at "))
                .Select(line => Regex.Matches(line.Substring(line.IndexOf(": at ")), @"-?[\d.]+")
                    .Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();
        }

        [Fact]
        public void DebugPanelButtonsChangeSoundsAndSavedData()
        {
            using (Play play = new Play(debug: true))
            {
                // Two taps each step the music and sound lists twice, and the labels show the
                // entry reached.
                play.Do("wait 1", "tap TestBgm", "tap TestBgm", "tap TestSe", "tap TestSe");
                Assert.Equal("Tavern Lively (LOOP)", play.Label("Debug/BgmName"));
                Assert.True(play.Printed("Music: Tavern Lively (LOOP)"));
                Assert.Equal("Fire Sound 3", play.Label("Debug/SeName"));
                Assert.True(play.Printed("Effect: Fire Sound 3"));
                // Six more music taps move on to a later entry, and this time the label is found
                // by its short name.
                for (int i = 0; i < 6; i++)
                {
                    play.Do("tap TestBgm");
                }
                Assert.Equal("Generic - Armies and Kingdoms (adventure)", play.Label("BgmName"));

                Data.IsTutorial = 0;
                Data.GetCoinTreasure();
                // AddCoin brings the coins to 3000. ResetTreasureTime makes the chest that was
                // just collected ready again, which shows after a frame.
                play.Do("tap AddCoin", "tap ResetTreasureTime", "wait 0.1");
                Assert.Equal(3000, Data.Coin);
                Assert.True(Data.GetNextTreasureTime() <= 0);
                Assert.Contains("UI Root/Chest: [coin_g_icon_n]", play.Screen());
                // Tutorial switches the flag set to 0 above back to 1.
                play.Do("tap Tutorial", "tap GetAllSausage");
                Assert.Equal(1, Data.IsTutorial);
                Assert.All(CommonConst.SAUSAGE_DATA_LIST, s => Assert.True(Data.GetSausageCount(s.No) >= 1));

                foreach (CommonConst.Rare rare in new[] { CommonConst.Rare.Common, CommonConst.Rare.Rare, CommonConst.Rare.Epic })
                {
                    int[] before = { Owned(CommonConst.Rare.Common), Owned(CommonConst.Rare.Rare), Owned(CommonConst.Rare.Epic), Owned(CommonConst.Rare.Legendary) };
                    play.Do("tap Add" + rare + "Sausage");
                    int[] after = { Owned(CommonConst.Rare.Common), Owned(CommonConst.Rare.Rare), Owned(CommonConst.Rare.Epic), Owned(CommonConst.Rare.Legendary) };
                    for (int i = 0; i < 4; i++)
                    {
                        // Only the tapped rarity's count rises, by one. The index (int)rare - 1
                        // relies on Common being 1 and the rarities following in order.
                        Assert.Equal(before[i] + ((int)rare - 1 == i ? 1 : 0), after[i]);
                    }
                }

                // PrefsAllClear wipes the saved data at once. After a restart the starting sausage
                // 1 is owned again, but coins and the other sausages stay gone.
                play.Do("tap PrefsAllClear");
                Assert.Equal(0, Data.Coin);
                Assert.Equal(0, Data.GetSausageCount(2));
                play.Restart();
                Assert.Equal(0, Data.Coin);
                Assert.Equal(1, Data.GetSausageCount(1));
                Assert.Equal(0, Owned(CommonConst.Rare.Legendary));
            }

            using (Play play = new Play())
            {
                Assert.Null(Object.FindObjectOfType(typeof(DebugManager)));
                Assert.Null(Commands.Find("UI Root/Debug"));
                // Without debug the button does not exist, so the tap prints a miss and the coins
                // stay at 0.
                play.Do("tap AddCoin");
                Assert.True(play.Printed("nothing to touch: AddCoin"));
                Assert.Equal(0, Data.Coin);
            }
        }

        [Fact]
        public void ForcedDrawsRevealTheirSausageForFree()
        {
            using (Play play = new Play(debug: true))
            {
                Data.IsTutorial = 0;
                Data.AddCoin(500);
                // The debug draw buttons force list indexes 13, 20 and 25, one each of Rare, Epic
                // and Legendary.
                int[] forced = { 13, 20, 25 };
                string[] buttons = { "GachaRare", "GachaEpic", "GachaLegendary" };
                for (int i = 0; i < 3; i++)
                {
                    SausageData sausage = CommonConst.SAUSAGE_DATA_LIST[forced[i]];
                    // Six seconds cover the draw up to its result screen.
                    play.Do("wait 1", "tap " + buttons[i], "wait 6");
                    Assert.Equal("Gacha", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                    Assert.Equal(sausage.Name, play.Label("Result/Name"));
                    Assert.Equal(CommonConst.Rare.Rare + i, sausage.Rare);
                    Assert.Equal(1, Data.GetSausageCount(sausage.No));
                    // The coins stay at 500, so forced draws cost nothing, and the pending draw
                    // number is cleared back to -1.
                    Assert.Equal(500, Data.Coin);
                    Assert.Equal(-1, GameMain.sausageGachaGetNo);
                    // Restart returns to the title for the next button, while the saved data
                    // stays.
                    play.Restart();
                }
            }
        }

        [Fact]
        public void TankDrivesForwardAndShiftsSidewaysWithItsTrails()
        {
            using (Play play = new Play(scene: "TrailDemo"))
            {
                float[] start = Assert.Single(Shown(play, "Tank"));
                play.Do("wait 1");
                float[] tank = Assert.Single(Shown(play, "Tank"));
                // In one second the tank moves 60 frames at 0.05 forward, which is 3 units. The
                // value after its position grows by 0.01 per frame, which is 0.6, and x does not
                // change.
                Assert.Equal(start[2] + 60 * 0.05f, tank[2], 2);
                Assert.Equal(start[3] + 60 * 0.01f, tank[3], 2);
                Assert.Equal(start[0], tank[0]);

                // Key A moves the tank 1 along x and moves each of the three trails' 30 points by
                // the same amount.
                play.Do("key A");
                Assert.Equal(start[0] + 1f, Shown(play, "Tank")[0][0]);
                foreach (string trail in new[] { "LeftTrack", "RightTrack", "Exhaust" })
                {
                    Assert.True(play.Printed("Trail: " + trail + " shifted 30 points by (1.00, 0.00, 0.00)"));
                }
                // Each D moves the tank 1 the other way, so +1 - 2 leaves x one below the start.
                play.Do("key D", "key D");
                Assert.Equal(start[0] - 1f, Shown(play, "Tank")[0][0]);
                Assert.Equal(2, play.Out.Count(line => line.StartsWith("Trail: LeftTrack shifted 30 points by (-1.00,")));
            }
        }

        [Fact]
        public void SpaceFiresOneProjectileThatFliesAndExpires()
        {
            using (Play play = new Play(scene: "TrailDemo"))
            {
                play.Do("key Space");
                float[] tank = Shown(play, "Tank")[0];
                // Exactly one shot is expected, so Single fails if none or several appear.
                float[] shot = Assert.Single(Shown(play, "Projectile(Clone)"));
                // Fired from the nozzle, 1 up and 2 ahead of the tank.
                Assert.Equal(tank[1] + 1f, shot[1]);
                Assert.Equal(tank[2] + 2f, shot[2], 2);

                // The second Space adds no shot while one is still flying. In 19 frames at 10
                // units per second the shot travels 10 * 19 / 60, about 3.17.
                play.Do("wait 0.3", "key Space");
                Assert.Equal(shot[2] + 10f * 19 / 60, Assert.Single(Shown(play, "Projectile(Clone)"))[2], 2);

                // The shot is still there at about 1.9 s but gone 0.2 s later, and after that
                // Space fires again.
                play.Do("wait 1.6");
                Assert.Single(Shown(play, "Projectile(Clone)"));
                play.Do("wait 0.2");
                Assert.Empty(Shown(play, "Projectile(Clone)"));
                play.Do("key Space");
                Assert.Single(Shown(play, "Projectile(Clone)"));
            }
        }
    }
}
