using System.Linq;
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
            return Data.GetSausageKindCount(rare);
        }

        static GameObject[] Shots()
        {
            return Engine.Objects.Where(o => o.GetComponent<TankProjectile>() != null).ToArray();
        }

        [Fact]
        public void DebugPanelButtonsChangeSoundsAndSavedData()
        {
            using (Play play = new Play(debug: true))
            {
                play.Do("wait 1", "tap TestBgm", "tap TestBgm", "tap TestSe", "tap TestSe");
                Assert.Equal("Tavern Lively (LOOP)", play.Label("Debug/BgmName"));
                Assert.True(play.Printed("Music: Tavern Lively (LOOP)"));
                Assert.Equal("Fire Sound 3", play.Label("Debug/SeName"));
                Assert.True(play.Printed("Effect: Fire Sound 3"));
                for (int i = 0; i < 6; i++)
                {
                    play.Do("tap TestBgm");
                }
                Assert.Equal("Generic - Armies and Kingdoms (adventure)", play.Label("BgmName"));

                Data.IsTutorial = 0;
                Data.GetCoinTreasure();
                play.Do("tap AddCoin", "tap ResetTreasureTime", "wait 0.1");
                Assert.Equal(3000, Data.Coin);
                Assert.True(Data.GetNextTreasureTime() <= 0);
                Assert.Contains("UI Root/Chest: [coin_g_icon_n]", play.Screen());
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
                        Assert.Equal(before[i] + ((int)rare - 1 == i ? 1 : 0), after[i]);
                    }
                }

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
                int[] forced = { 13, 20, 25 };
                string[] buttons = { "GachaRare", "GachaEpic", "GachaLegendary" };
                for (int i = 0; i < 3; i++)
                {
                    SausageData sausage = CommonConst.SAUSAGE_DATA_LIST[forced[i]];
                    play.Do("wait 1", "tap " + buttons[i], "wait 6");
                    Assert.Equal("Gacha", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                    Assert.Equal(sausage.Name, play.Label("Result/Name"));
                    Assert.Equal(CommonConst.Rare.Rare + i, sausage.Rare);
                    Assert.Equal(1, Data.GetSausageCount(sausage.No));
                    Assert.Equal(500, Data.Coin);
                    Assert.Equal(-1, GameMain.sausageGachaGetNo);
                    play.Restart();
                }
            }
        }

        [Fact]
        public void TankDrivesForwardAndShiftsSidewaysWithItsTrails()
        {
            using (Play play = new Play(scene: "TrailDemo"))
            {
                TankAlwaysForward tank = Object.FindObjectOfType(typeof(TankAlwaysForward)) as TankAlwaysForward;
                Vector3 start = tank.transform.position;
                float offset = tank.TrailMaterial.mainTextureOffset.x;
                play.Do("wait 1");
                Assert.Equal(start.z + 60 * 0.05f, tank.transform.position.z, 3);
                Assert.Equal(offset + 60 * 0.01f, tank.TrailMaterial.mainTextureOffset.x, 3);
                Assert.Equal(start.x, tank.transform.position.x, 3);

                play.Do("key A");
                Assert.Equal(start.x + 1f, tank.transform.position.x, 3);
                foreach (string trail in new[] { "LeftTrack", "RightTrack", "Exhaust" })
                {
                    Assert.True(play.Printed("Trail: " + trail + " shifted 30 points by (1.00, 0.00, 0.00)"));
                }
                play.Do("key D", "key D");
                Assert.Equal(start.x - 1f, tank.transform.position.x, 3);
                Assert.Equal(2, play.Out.Count(line => line.StartsWith("Trail: LeftTrack shifted 30 points by (-1.00,")));
            }
        }

        [Fact]
        public void SpaceFiresOneProjectileThatFliesAndExpires()
        {
            using (Play play = new Play(scene: "TrailDemo"))
            {
                play.Do("key Space");
                GameObject shot = Assert.Single(Shots());
                Transform nozzle = Commands.Find("Tank/Nozzle").transform;
                Assert.Equal(nozzle.position.z, shot.transform.position.z, 3);
                Assert.Equal(nozzle.position.y, shot.transform.position.y, 3);
                float fired = shot.transform.position.z;

                play.Do("wait 0.3", "key Space");
                Assert.Single(Shots());
                Assert.Equal(fired + 10f * 19 / 60, shot.transform.position.z, 3);

                play.Do("wait 1.6");
                Assert.True(shot);
                play.Do("wait 0.2");
                Assert.False(shot);
                Assert.Empty(Shots());
                play.Do("key Space");
                Assert.Single(Shots());
            }
        }
    }
}
