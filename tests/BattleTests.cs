/*
 * Plays single-player and two-player battles through scripted Play commands, then checks hit
 * points, skills, win and loss screens, coins and the chain of fights that leads to the boss.
 * StartSingle goes from the title into a fight. Swing holds and releases a fighter's input and
 * then delivers the contact with "hit". AfterCpuSwing and UntilPlay run frames until a battle
 * state changes. Where only an outcome matters, the tests use keys: Q wins the fight, W loses it,
 * U drops player 1 to 1 HP, and after E a light 0.3 s swing by player 1 is enough to win.
 */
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
            // Owning the sausage numbered index + 1 is what lets "center Player1Select/index" pick
            // it, so StartSingle(17) adds number 18. The two-player test pairs AddSausage(12) with
            // index 11 in the same way.
            ManagerBase<PlayerData>.Instance.AddSausage(index + 1);
            // The waits give the scenes time to load: one second for the selection screen, three
            // for the battle.
            play.Do("tap Play1P", "wait 1", "center Player1Select/" + index, "tap Start", "wait 3");
            return play;
        }

        static void Swing(Play play, int player, float seconds)
        {
            // A longer hold gives a stronger swing: in these tests 1.5 s counts as full power and
            // 0.3 s as a light swing. Releasing alone changes no HP, and "hit" then delivers the
            // contact, as the two-player test checks.
            play.Do("press Player" + player + "Input", "wait " + seconds, "release Player" + player + "Input", "hit " + player);
        }

        // Runs frames until the computer's next swing, whose contact the host delivers by itself;
        // the swing after it is at least 2 s away.
        static void AfterCpuSwing()
        {
            // The first loop waits for the computer to enter WAIT and the second for it to leave,
            // so the call returns right after a swing. Each cap stops a stuck state from hanging
            // the test and leaves the asserts to fail instead.
            for (int i = 0; i < 300 && Battle.player2InputManager.state != PlayerInputManager.State.WAIT; i++)
            {
                Engine.Frame();
            }
            for (int i = 0; i < 600 && Battle.player2InputManager.state == PlayerInputManager.State.WAIT; i++)
            {
                Engine.Frame();
            }
        }

        // Runs frames until the next fight has begun.
        static void UntilPlay()
        {
            // The 900-frame cap covers the result screen and the next opponent's entrance.
            for (int i = 0; i < 900 && Battle.gameState != BattleManager.GameState.PLAY; i++)
            {
                Engine.Frame();
            }
        }

        [Fact]
        public void SinglePlayerHitsWinsAndChainsIntoTheBoss()
        {
            using (Play play = StartSingle())
            {
                SausageData cpu = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];
                // The first opponent is never the Legendary boss, which only appears once the
                // gauge fills.
                Assert.NotEqual(CommonConst.Rare.Legendary, cpu.Rare);
                Assert.Equal("CPU", play.Label("Player2Input/Kind"));
                Assert.Equal("0 Wins", play.Label("Stage/WinCount"));
                // A computer opponent has no collider to tap and is driven by its enabled
                // NpcManager.
                Assert.False(Battle.player2InputManager.GetComponent<BoxCollider>().enabled);
                Assert.True(Battle.player2InputManager.GetComponent<NpcManager>().enabled);

                AfterCpuSwing();
                Swing(play, 1, 1.5f);
                // Player 1's full-power swing takes 20 HP. An opponent whose skill and condition
                // types are both 4 loses 5 less, a quarter of 20, so 100 max HP would leave 85.
                int reduced = cpu.SkillType == 4 && cpu.ConditionType == 4 ? 5 : 0;
                Assert.Equal(cpu.MaxHp - 20 + reduced, Battle.player2InputManager.Hp);
                Assert.True(Battle.player2InputManager.Power < 3f);
                // The line is counted rather than just found, so an announcement printed twice
                // also fails.
                Assert.Equal(1, play.Out.Count(line => line.Contains("MAGIC SPELL Distinct Thrust")));
                Assert.True(play.Printed("Effect: Swing01@16"));
                string screen = play.Screen();
                Assert.Contains("EffectPool/HitEffect: at", screen);
                Assert.Contains("/Trail(Clone): at", screen);

                // Coins are read before the win so the reward can be checked as a difference.
                int coins = ManagerBase<PlayerData>.Instance.Coin;
                // After key E the computer still takes its swing, and then player 1's light 0.3 s
                // swing wins the fight.
                play.Do("key E");
                AfterCpuSwing();
                play.Do("wait 0.5");
                Swing(play, 1, 0.3f);
                Assert.Equal(BattleManager.GameState.RESULT_WIN, Battle.gameState);
                UntilPlay();
                Assert.Equal(coins + cpu.Coin, ManagerBase<PlayerData>.Instance.Coin);
                Assert.Equal(BattleManager.GameState.PLAY, Battle.gameState);
                Assert.Equal("1 Wins", play.Label("Stage/WinCount"));
                // Each win adds a quarter to the boss gauge, so one win gives 0.25 and the fourth
                // win fills it.
                Assert.Equal(0.25f, Battle.bossGauge.fillAmount);

                // Two quick wins with Q bring the count to three, and the opponents in those
                // fights are still not Legendary.
                for (int i = 0; i < 2; i++)
                {
                    play.Do("key Q");
                    UntilPlay();
                    Assert.NotEqual(CommonConst.Rare.Legendary, CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Rare);
                }
                // The fourth win fills the gauge, so the next opponent is the Legendary boss,
                // announced with its own music and the ready banner.
                play.Do("key Q", "wait 3");
                Assert.Equal(CommonConst.Rare.Legendary, CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Rare);
                Assert.True(play.Printed("Music: Massacre at the Abyss (Battle)"));
                Assert.True(Battle.bossReadyObj.activeSelf);
                SausageData boss = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];
                // The boss's max HP is its listed max HP scaled by NpcHpRate, and it starts the
                // fight at full HP.
                Assert.Equal(boss.MaxHp * boss.NpcHpRate, Battle.player2InputManager.MaxHp);
                Assert.Equal(Battle.player2InputManager.MaxHp, Battle.player2InputManager.Hp);
                Assert.Contains("Player2Input/Hp: [life_02]\n", play.Screen());
            }
        }

        [Fact]
        public void LossOffersOneRetryThatResumesTheDamagedFight()
        {
            using (Play play = StartSingle())
            {
                PlayerData data = ManagerBase<PlayerData>.Instance;
                // The best is set before the run so that the single win from key Q ties it instead
                // of beating it.
                data.MaxWinCount = 1;
                // Key Q wins the first fight, and six seconds bring in the next opponent, whose id
                // is kept to check the retry.
                play.Do("key Q", "wait 6");
                data.AddCoin(300);
                int cpu = GameMain.player2Sausage;
                AfterCpuSwing();
                // This 1.5 s swing leaves the computer damaged, and that HP must survive the
                // retry.
                Swing(play, 1, 1.5f);
                float kept = Battle.player2InputManager.Hp;
                // Player 1 drops to 1 HP; the computer's next swing lands by itself.
                play.Do("key U", "wait 4");
                Assert.Equal(BattleManager.GameState.RESULT_LOSE, Battle.gameState);
                play.Do("wait 4");
                string screen = play.Screen();
                Assert.Contains("GameLose/SkipBtn", screen);
                Assert.Contains("GameLose/RetryBtn", screen);

                // Retry plays a rewarded video and resumes the same fight: the opponent keeps its
                // damaged HP, while player 1 is restored to full.
                play.Do("tap RetryBtn", "wait 4");
                Assert.True(play.Printed("Heyzap: rewarded video plays to the end"));
                Assert.False(Battle.gameLoseObj.activeSelf);
                Assert.Equal(cpu, GameMain.player2Sausage);
                Assert.True(kept < Battle.player2InputManager.MaxHp);
                Assert.Equal(kept, Battle.player2InputManager.Hp);
                Assert.Equal(Battle.player1InputManager.MaxHp, Battle.player1InputManager.Hp);
                play.Do("wait 2");
                Assert.Equal(BattleManager.GameState.PLAY, Battle.gameState);

                // Key W loses again, and because only one retry is offered, the lose screen now
                // shows only Skip.
                play.Do("key W", "wait 2");
                screen = play.Screen();
                Assert.Contains("GameLose/SkipBtn", screen);
                Assert.DoesNotContain("RetryBtn", screen);

                // Equal to the old best: not reported; chest ready, draw open with 300 coins.
                play.Do("tap SkipBtn", "wait 3");
                screen = play.Screen();
                Assert.Contains("GameOver/WinCount: \"1 Wins\"", screen);
                Assert.Contains("GameOver/GoTreasureBox: [coin_g_icon_n]", screen);
                Assert.Contains("GameOver/GoTreasureBox/Title", screen);
                Assert.Contains("GameOver/GoGacha: [sausage_g_icon_n]", screen);
                Assert.False(play.Printed("reported"));
                Assert.Equal(1, data.MaxWinCount);
            }
        }

        [Fact]
        public void SkipAfterAWinShowsGameOverWithTheNewBestShareBoardAndTitle()
        {
            using (Play play = StartSingle())
            {
                // Collecting the chest here starts its countdown, so game over shows the waiting
                // icon and a timer instead of a ready chest.
                ManagerBase<PlayerData>.Instance.GetCoinTreasure();
                play.Do("key Q", "wait 6", "key W", "wait 2", "tap SkipBtn", "wait 3");
                Assert.True(play.Printed("Heyzap: interstitial on screen"));
                string screen = play.Screen();
                Assert.Contains("GameOver/WinCount: \"1 Wins\"", screen);
                Assert.Contains("GameOver/GoTreasureBox: [coin_g_icon_g]", screen);
                // Only a prefix of the countdown, just under 03:00:00, is matched, so the few
                // seconds that pass in game time don't break the check.
                Assert.Contains("GameOver/GoTreasureBox/TimeLabel: \"02:59:5", screen);
                Assert.Contains("GameOver/GoGacha: [sausage_g_icon_g]", screen);
                Assert.DoesNotContain("GameOver/GoTreasureBox,", screen);
                // The single win beats the earlier best, so it is reported to the leaderboard and
                // saved.
                Assert.True(play.Printed("Leaderboard: score 1 reported"));
                Assert.Equal(1, ManagerBase<PlayerData>.Instance.MaxWinCount);

                play.Do("tap ShareBtn");
                string shared = play.Out.Last(line => line.StartsWith("Share: "));
                Assert.Contains("I won 1 fights in a row!", shared);
                // The share text carries the screenshot file name and its size in bytes.
                Assert.Matches(@"Sausage\.png \(\d+ bytes\)", shared);
                // The output is counted before the tap, so only the lines that the tap printed are
                // searched.
                int from = play.Out.Count;
                play.Do("tap ReaderBoardBtn");
                Assert.Contains(play.Out.Skip(from), line => line.StartsWith("Leaderboard: best score"));
                play.Do("tap TitleBtn", "wait 1");
                Assert.Contains("scene: Title", play.Screen());
                // Restart reloads the game. The best score must survive it and be the one that the
                // title's Leaderboard button reports.
                play.Restart();
                Assert.Equal(1, ManagerBase<PlayerData>.Instance.MaxWinCount);
                from = play.Out.Count;
                play.Do("tap Leaderboard");
                Assert.Contains("Leaderboard: best score 1", play.Out.Skip(from));
            }
        }

        [Fact]
        public void TwoPlayersFightWinAndRetryAFreshMatch()
        {
            using (Play play = new Play())
            {
                // Owning number 12 makes list index 11 selectable for player 2.
                ManagerBase<PlayerData>.Instance.AddSausage(12);
                // A sausage centered for a single frame does not keep its status up once passed.
                play.Do("tap Play2P", "wait 1", "center Player2Select/11", "center Player2Select/0", "wait 0.5");
                Assert.Null(Commands.Find("Player2Select/11/Status"));
                play.Do("center Player1Select/0", "center Player2Select/11", "tap Start", "wait 3");
                Assert.Equal(11, GameMain.player2Sausage);
                Assert.Equal("Player1", play.Label("Player1Input/Kind"));
                Assert.Equal("Player2", play.Label("Player2Input/Kind"));
                Assert.Contains("BackBtn", play.Screen());
                // In two-player mode a person controls player 2, so its NpcManager stays off.
                Assert.False(Battle.player2InputManager.GetComponent<NpcManager>().enabled);

                Swing(play, 1, 1.5f);
                // Within the 1 s hit cooldown that the two fighters share.
                Swing(play, 2, 0.6f);
                // Player 1 therefore keeps all 100 HP.
                Assert.Equal(100f, Battle.player1InputManager.Hp);
                // Once the cooldown has passed, a 1.5 s swing is released, but HP only changes
                // when "hit 2" delivers the contact.
                play.Do("wait 1.1", "press Player2Input", "wait 1.5", "release Player2Input", "wait 0.1");
                Assert.Equal(100f, Battle.player1InputManager.Hp);
                play.Do("hit 2");
                Assert.Equal(100f, Battle.player2InputManager.Hp);
                // Player 2 is at 100 after player 1's 20-point swing out of its 120 HP. Player 1
                // takes 30 plus sausage 11's 15% full-power bonus, which is 30 * 15 / 100 = 4 in
                // integer division, leaving 66.
                Assert.Equal(100f - 30 - 30 * 15 / 100, Battle.player1InputManager.Hp);

                // The 1.1 s wait outlasts the shared cooldown from player 2's hit, so player 1's
                // light swing after key E counts and wins.
                play.Do("key E", "wait 1.1");
                Swing(play, 1, 0.3f);
                Assert.Equal(BattleManager.GameState.PLAYER_1_WIN, Battle.gameState);
                // Retry starts a fresh match, with both fighters back at full HP: 120 for player 2
                // and 100 for player 1.
                play.Do("wait 4", "tap Game1PWin/RetryBtn", "wait 4");
                Assert.False(Battle.game1pWin.activeSelf);
                Assert.Equal(120f, Battle.player2InputManager.Hp);
                Assert.Equal(100f, Battle.player1InputManager.Hp);

                // Key U drops player 1 to 1 HP, so player 2's light swing wins the match.
                play.Do("wait 2", "key U", "wait 1.1");
                Swing(play, 2, 0.3f);
                Assert.Equal(BattleManager.GameState.PLAYER_2_WIN, Battle.gameState);
                play.Do("wait 4", "tap Game2PWin/TitleBtn", "wait 1");
                Assert.Contains("scene: Title", play.Screen());

                // Back from a two-player battle leads to the selection screen, not the title.
                play.Do("tap Play2P", "wait 1", "tap Start", "wait 3", "tap BackBtn", "wait 1");
                Assert.Contains("scene: Select", play.Screen());
            }
        }

        [Fact]
        public void DamageSkillsApplyOnlyUnderTheirConditions()
        {
            using (Play play = StartSingle())
            {
                PlayerInputManager p1 = Battle.player1InputManager;
                // The check methods take the sausage data separately, so other sausages' skills
                // are tried against player 1's HP. The fourth argument marks a full-power swing.
                HitAttack hit = p1.Sausage.GetComponentInChildren<HitAttack>();
                SausageData[] list = CommonConst.SAUSAGE_DATA_LIST;
                // Sundae: +15% on full power only; Blutwurst: -25% on full power only.
                Assert.Equal(6, hit.DamageUpSkillCheck(list[11], p1, 40, true, true));
                Assert.Equal(0, hit.DamageUpSkillCheck(list[11], p1, 40, false, true));
                Assert.Equal(10, hit.DamageDownSkillCheck(list[13], p1, 40, true, true));
                Assert.Equal(0, hit.DamageDownSkillCheck(list[13], p1, 40, false, true));
                // Ćevapi: +15% at or below 30% HP; Chikuwa: -20% at or below 50% HP.
                p1.Hp = 31;
                Assert.Equal(0, hit.DamageUpSkillCheck(list[10], p1, 40, true, true));
                p1.Hp = 30;
                Assert.Equal(6, hit.DamageUpSkillCheck(list[10], p1, 40, false, true));
                p1.Hp = 51;
                Assert.Equal(0, hit.DamageDownSkillCheck(list[15], p1, 40, true, true));
                p1.Hp = 50;
                Assert.Equal(8, hit.DamageDownSkillCheck(list[15], p1, 40, false, true));
                // The skill label is read only after a frame has run, and sausage 0's skill is
                // Hollow Guard.
                play.Do("wait 0.1");
                Assert.Equal("Hollow Guard", play.Label("Player1Input/Skill"));
            }
        }

        [Fact]
        public void WinSkillsAddACoinShareAndHeal()
        {
            // Sausage 17's skill adds 20% of the win reward, rounded down, so a reward of 45 pays
            // 45 + 9 = 54, and the win screen shows the whole sum.
            using (Play play = StartSingle(17))
            {
                int coins = ManagerBase<PlayerData>.Instance.Coin;
                int reward = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].Coin;
                play.Do("key Q", "wait 1.5");
                Assert.Equal(coins + reward + reward * 20 / 100, ManagerBase<PlayerData>.Instance.Coin);
                Assert.Equal((reward + reward * 20 / 100).ToString(), play.Label("GameWin/CoinCount"));
                Assert.Equal("Sizzling Bonus", play.Label("Player1Input/Skill"));
            }
            using (Play play = StartSingle(12))
            {
                // Sausage 12 heals 2 HP on a win. U leaves player 1 at 1 HP, Q wins, and the next
                // fight starts at 3, so HP carries over between fights.
                play.Do("key U", "key Q");
                UntilPlay();
                Assert.Equal(BattleManager.GameState.PLAY, Battle.gameState);
                Assert.Equal(1 + 2, Battle.player1InputManager.Hp);
            }
        }
    }
}
