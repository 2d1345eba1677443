using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BattleTests
    {
        static BattleManager Battle { get { return ManagerBase<BattleManager>.Instance; } }

        // Title → Select (centering the sausage at that list index) → Battle, after the tutorial.
        static Play StartSingle(int index = 0)
        {
            Play play = new Play();
            ManagerBase<PlayerData>.Instance.IsTutorial = 0;
            ManagerBase<PlayerData>.Instance.AddSausage(index + 1);
            play.Do("tap Play1P", "wait 1", "center Player1Select/" + index, "tap Start", "wait 3");
            return play;
        }

        static void Swing(Play play, int player, float seconds)
        {
            play.Do("press Player" + player + "Input", "wait " + seconds, "release Player" + player + "Input", "hit " + player);
        }

        [Fact]
        public void SinglePlayerHitsWinsAndChainsIntoTheBoss()
        {
            using (Play play = StartSingle())
            {
                SausageData cpu = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];
                Assert.NotEqual(CommonConst.Rare.Legendary, cpu.Rare);
                Assert.Equal("CPU", play.Label("Player2Input/Kind"));
                Assert.Equal("0 Wins", play.Label("Stage/WinCount"));
                Assert.False(Battle.player2InputManager.GetComponent<BoxCollider>().enabled);
                Assert.True(Battle.player2InputManager.GetComponent<NpcManager>().enabled);

                Swing(play, 1, 1.5f);
                int reduced = cpu.SkillType == 4 && cpu.ConditionType == 4 ? 5 : 0;
                Assert.Equal(cpu.MaxHp - 20 + reduced, Battle.player2InputManager.Hp);
                Assert.True(Battle.player2InputManager.Power < 3f);
                Assert.Equal(1, play.Out.Count(line => line.Contains("MAGIC SPELL Distinct Thrust")));
                Assert.True(play.Printed("Effect: Swing01@16"));
                Assert.Contains(ManagerBase<EffectPoolManager>.Instance.HitEffect, effect => effect.activeSelf);

                int coins = ManagerBase<PlayerData>.Instance.Coin;
                play.Do("key E", "wait 1.1");
                Swing(play, 1, 0.3f);
                Assert.Equal(BattleManager.GameState.RESULT_WIN, Battle.gameState);
                play.Do("wait 10");
                Assert.Equal(coins + cpu.Coin, ManagerBase<PlayerData>.Instance.Coin);
                Assert.Equal(BattleManager.GameState.PLAY, Battle.gameState);
                Assert.Equal("1 Wins", play.Label("Stage/WinCount"));
                Assert.Equal(0.25f, Battle.bossGauge.fillAmount);

                for (int i = 0; i < 2; i++)
                {
                    play.Do("key Q", "wait 6");
                    Assert.NotEqual(CommonConst.Rare.Legendary, CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Rare);
                }
                play.Do("key Q", "wait 3");
                Assert.Equal(CommonConst.Rare.Legendary, CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Rare);
                Assert.True(play.Printed("Music: Massacre at the Abyss (Battle)"));
                Assert.True(Battle.bossReadyObj.activeSelf);
            }
        }
    }
}
