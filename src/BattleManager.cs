/*
 * Runs one fight scene for single, versus and tutorial play: it sets up both fighters, plays the
 * ready countdown, keeps the HP and power gauges in step with the two PlayerInputManager objects
 * every frame, and plays the result sequence for each outcome. Assigning gameState is the hub:
 * each result value stops the BGM and starts a named coroutine that moves the camera and reveals
 * panels, while WAIT and PLAY trigger nothing extra. In single play a win runs BattleWinAnim, then
 * NextStage, then Init one second later, then ReadyAnim, which sets PLAY again; each round raises
 * winCount and picks a new opponent and background. The nextClick flag is cleared only at the end
 * of ReadyAnim, so it blocks repeated button presses between a result and the next fight.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
public class BattleManager : ManagerBase<BattleManager>
{
    /// <summary>
    /// Only WAIT and PLAY are non-result states. The gameState setter reacts to every other value,
    /// and Update animates the gauges in any state but WAIT.
    /// </summary>
    public enum GameState {
        WAIT,
        PLAY,
        RESULT_LOSE,
        RESULT_GAMEOVER,
        RESULT_WIN,
        TUTORIAL_WIN,
        PLAYER_1_WIN,
        PLAYER_2_WIN,
    }
    public enum AttackType {
        PATTERN_1,
    }
    public GameObject mainCamera;
    public GameObject player;
    public PlayerInputManager player1InputManager;
    public PlayerInputManager player2InputManager;
    public Exploder.ExploderObject exploderObj;
    public UISprite bgSprite;
    /// <summary>
    /// Indexed by BgData.Time cast to int: SetBg activates only the entry at that index and
    /// deactivates all the others.
    /// </summary>
    public GameObject[] lightList;
    public GameObject trail;
    public Animator mainCameraAnimator;
    /// <summary>
    /// Set when the player takes the reward-ad retry. A later loss then hides RetryBtn, so the
    /// retry is offered only until one is taken while this object lives.
    /// </summary>
    private bool isRetry;
    public GameObject lapchon;

    [Header("UI")]
    public UILabel player1KindLabel;
    public UILabel player2KindLabel;
    public UILabel player1NameLabel;
    public UILabel player2NameLabel;
    public UISprite player1HpGauge;
    public UISprite player2HpGauge;
    public UISprite player1HpGauge2;
    public UISprite player2HpGauge2;
    public UISprite player1PowerGauge;
    public UISprite player2PowerGauge;
    public GameObject readyObj;
    public GameObject bossReadyObj;
    public GameObject backBtn;
    public GameObject bossGaugeObj;
    public UISprite bossGauge;
    public GameObject tutorial1p;
    public GameObject tutorial2p;
    public UILabel player1SkillLabel;
    public UILabel player2SkillLabel;

    [Header("UI 一人プレイのみ")]
    public UILabel winCountLabel;
    public UILabel nowCoinCountLabel;
    public GameObject gameWinObj;
    public GameObject gameLoseObj;
    public GameObject gameOverObj;
    public GameObject gameTutorialWinObj;

    /// <summary>
    /// True when NpcRandomSelect picked a boss opponent. Init and ReadyAnim read it to choose the
    /// boss BGM, the boss ready panel and a longer ready wait.
    /// </summary>
    bool isBoss;

    [Header("UI 二人プレイのみ")]
    public GameObject game1pWin;
    public GameObject game2pWin;

    protected bool isInitFinished = false;

    public int WinCount {
        get {
            return winCount;
        }
    }

    /// <summary>
    /// The camera rests here during a fight. The two win positions shift it toward the left or
    /// right side (x -1.83 or 1.83) and move it closer (z -3.36).
    /// </summary>
    private readonly Vector3 defaultMainCameraPos = new Vector3(0.0f, 0.0f, -5.43f);
    private readonly Vector3 player1WinMainCameraPos = new Vector3(-1.83f, -0.76f, -3.36f);
    private readonly Vector3 player2WinMainCameraPos = new Vector3(1.83f, -0.76f, -3.36f);
    /// <summary>
    /// Each channel is a 0–1 value written as a number over 255. UpdatePower restores this color
    /// whenever a gauge is below full.
    /// </summary>
    private readonly Vector4 POWER_DEFAULT_COLOR = new Vector4(255f/255f, 192f/255f, 79f/255f, 255f/255f);
    private GameState _gameState;
    /// <summary>
    /// Every assignment runs the switch, even when the value is unchanged, so setting the same
    /// result twice starts its coroutine twice.
    /// </summary>
    public GameState gameState {
        get {
            return _gameState;
        }
        set {
            _gameState = value;
            switch (_gameState) {
            case GameState.RESULT_WIN:
                SoundManager.Instance.StopBgm ();
                SoundManager.Instance.PlaySe ("Event 12");
                StartCoroutine ("BattleWinAnim");
                break;
            case GameState.RESULT_LOSE:
                mainCameraAnimator.SetTrigger ("win2");
                SoundManager.Instance.StopBgm ();
                SoundManager.Instance.PlaySe ("Event 8");
                // The loss buttons stay hidden here, and BattleLoseAnim reveals them after its
                // fade has started.
                gameLoseObj.transform.FindChild ("SkipBtn").gameObject.SetActive (false);
                gameLoseObj.transform.FindChild ("RetryBtn").gameObject.SetActive (false);
                StartCoroutine ("BattleLoseAnim");
                break;
            case GameState.RESULT_GAMEOVER:
                SoundManager.Instance.StopBgm ();
                gameLoseObj.SetActive (false);
                gameOverObj.SetActive (true);
                // The win count and all buttons start hidden. GameOverAnim reveals the buttons
                // after its two-second wait.
                gameOverObj.transform.FindChild ("WinCount").localScale = Vector3.zero;
                gameOverObj.transform.FindChild ("GoTreasureBox").gameObject.SetActive (false);
                gameOverObj.transform.FindChild ("GoGacha").gameObject.SetActive (false);
                gameOverObj.transform.FindChild ("TitleBtn").gameObject.SetActive (false);
                gameOverObj.transform.FindChild ("ShareBtn").gameObject.SetActive (false);
                gameOverObj.transform.FindChild ("ReaderBoardBtn").gameObject.SetActive (false);

                StartCoroutine ("GameOverAnim");
                break;
            case GameState.PLAYER_1_WIN:
                mainCameraAnimator.SetTrigger ("win1");
                SoundManager.Instance.StopBgm ();
                SoundManager.Instance.PlaySe ("Event 12");

                // Title and Retry stay hidden until Player1WinAnim shows them one second later.
                // The player 2 case below does the same.
                game1pWin.transform.FindChild ("TitleBtn").gameObject.SetActive(false);
                game1pWin.transform.FindChild ("RetryBtn").gameObject.SetActive(false);

                StartCoroutine ("Player1WinAnim");
                break;
            case GameState.PLAYER_2_WIN:
                mainCameraAnimator.SetTrigger ("win2");
                SoundManager.Instance.StopBgm ();
                SoundManager.Instance.PlaySe ("Event 12");
                game2pWin.transform.FindChild ("TitleBtn").gameObject.SetActive(false);
                game2pWin.transform.FindChild ("RetryBtn").gameObject.SetActive(false);
                StartCoroutine ("Player2WinAnim");
                break;
            case GameState.TUTORIAL_WIN:
                mainCameraAnimator.SetTrigger ("win1");
                SoundManager.Instance.StopBgm ();
                SoundManager.Instance.PlaySe ("Event 12");
                // CoinGacha stays hidden until TutorialWinAnim turns it on, one second after the
                // panel appears.
                gameTutorialWinObj.transform.FindChild ("CoinGacha").gameObject.SetActive (false);
                gameTutorialWinObj.transform.FindChild ("TitleBtn").gameObject.SetActive (false);
                StartCoroutine ("TutorialWinAnim");
                break;
            default:
                break;
            }
        }
    }
    /// <summary>
    /// Fights won in the current single-play run. Awake resets it and only NextStage raises it; it
    /// drives the boss schedule, the labels and the high score.
    /// </summary>
    int winCount = 0;
    /// <summary>
    /// Guards against double taps. Retry, BattleModeRetry, BackBtn, GoTitle and NextStage set it,
    /// and only the end of ReadyAnim clears it, when a new fight begins.
    /// </summary>
    bool nextClick = false;

    /// <summary>
    /// Trailing HP values for the second HP gauges. Update lowers them toward the current HP, so
    /// recent damage shows as a shrinking band.
    /// </summary>
    protected float player1PrevHp = 0;
    protected float player2PrevHp = 0;

    /// <summary>
    /// The last background whose GroupId is not 7. ChangeGroupBg reads its group, and Init and
    /// BattleModeRetry read its BGM.
    /// </summary>
    BgData nowBgData;

    /// <summary>
    /// NPC HP saved by RecoverLife and restored by the next Init. Zero means nothing is saved, so
    /// an HP of exactly 0 is not carried over.
    /// </summary>
    float prevNpcHp;

    /// <summary>
    /// Runs after TUTORIAL_WIN. The panel appears after one second and its CoinGacha button after
    /// another second, then a Tutorial analytics event is sent.
    /// </summary>
    IEnumerator TutorialWinAnim() {
        yield return new WaitForSeconds (1);
        gameTutorialWinObj.SetActive (true);
        yield return new WaitForSeconds (1);
        gameTutorialWinObj.transform.FindChild ("CoinGacha").gameObject.SetActive (true);
        Analytics.CustomEvent("Tutorial", null);
    }

    /// <summary>
    /// Single-play win. Moves the camera, shows the win panel and pays out the beaten opponent's
    /// Coin value. It then applies player 1's skill type 5 (bonus coins) and type 1 (heal), and
    /// goes straight to NextStage without waiting for a button.
    /// </summary>
    private IEnumerator BattleWinAnim()
    {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player1WinMainCameraPos,
                                              "easeType", "easeOutQuad",
                                              "time", 1f));
        yield return new WaitForSeconds(1.0f);
        gameWinObj.SetActive(true);
        // Adds 1 because NextStage has not yet counted this win. With 2 earlier wins the label
        // reads 3 plus the localized suffix.
        string winCountString = (winCount + 1).ToString () + CommonFunc.GetLocalizeText ("Wins");
        gameWinObj.transform.FindChild ("WinCount").GetComponent<UILabel> ().text = winCountString;


        // The reward comes from the opponent's data, not from player 1's sausage.
        int getCoinCount = CommonConst.SAUSAGE_DATA_LIST [GameMain.player2Sausage].Coin;


        if (CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SkillType == 5) {
            ShowSkillText (PlayerKind.PLAYER1, CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SausageSkillName));
            // The bonus is SkillValue percent of the base reward. For example, Coin 10 with
            // SkillValue 50 adds 5, for a total of 15.
            int addCoinValue = Mathf.RoundToInt (getCoinCount * CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SkillValue / 100);
            getCoinCount += addCoinValue;
            Debug.Log (addCoinValue + "枚スキルで多い");
        }

        // The coins are saved before nowCoinCountLabel is refreshed below, so the label shows the
        // total including this reward.
        ManagerBase<PlayerData>.Instance.AddCoin(getCoinCount);


        gameWinObj.transform.FindChild ("CoinCount").GetComponent<UILabel> ().text = getCoinCount.ToString();

        gameWinObj.transform.FindChild ("Coin").gameObject.SetActive (true);
        yield return new WaitForSeconds (0.5f);
        gameWinObj.transform.FindChild ("CoinCount").gameObject.SetActive (true);

        if (CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SkillType == 1) {
            ShowSkillText (PlayerKind.PLAYER1, CommonFunc.GetLocalizeText(CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SausageSkillName));
            // Heals SkillValue percent of MaxHp, rounded to a whole number. For example, MaxHp 100
            // with SkillValue 30 heals 30.
            int healValue = Mathf.RoundToInt(player1InputManager.MaxHp * CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].SkillValue / 100.0f);
            Debug.Log (healValue + "スキルで回復");
            player1InputManager.Heal (healValue);
            ManagerBase<SoundManager>.Instance.PlaySe ("Spawn_01");
        }
        nowCoinCountLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString ();

        ManagerBase<SoundManager>.Instance.PlaySe("Coin 01");

        // NextStage sets nextClick and schedules Init, so the next fight's setup starts here with
        // no button press.
        NextStage();
    }

    /// <summary>
    /// Callback named in the iTween ValueTo call of BattleLoseAnim. iTween calls it with the
    /// interpolated 0–1 value to fade in the panel sprite.
    /// </summary>
    public void LoseSetAlpha(float value) {
        gameLoseObj.transform.FindChild ("Sprite").GetComponent<UISprite> ().alpha = value;
    }
    /// <summary>
    /// Single-play loss. The camera swings to the opponent's side and the panel fades in over 0.5 s
    /// after a 0.3 s delay. A screenshot is taken at 0.25 s, and after one second in all, Skip and,
    /// when allowed, Retry appear.
    /// </summary>
    private IEnumerator BattleLoseAnim()
    {

        iTween.MoveTo(mainCamera, iTween.Hash("position", player2WinMainCameraPos,
                                              "easeType", "easeOutQuad",
                                              "time", 1f));
        gameLoseObj.SetActive(true);

        gameLoseObj.transform.FindChild ("Sprite").GetComponent<UISprite>().alpha = 0;
        iTween.ValueTo (gameObject, iTween.Hash ("from", 0f,
            "to", 1f,
            "delay", 0.3f,
            "time", 0.5f,
            "onupdate", "LoseSetAlpha"));

        yield return new WaitForSeconds (0.25f);
        StartCoroutine(CommonFunc.TakeScreenshot ());

        yield return new WaitForSeconds (0.75f);

        // Retry is offered only when the reward retry has not already been used and an
        // incentivized ad is ready. Otherwise the player can only skip.
        if (isRetry || !Heyzap.HZIncentivizedAd.IsAvailable ()) {
            gameLoseObj.transform.FindChild("RetryBtn").gameObject.SetActive(false);
        } else {
            gameLoseObj.transform.FindChild("RetryBtn").gameObject.SetActive(true);
        }
        gameLoseObj.transform.FindChild ("SkipBtn").gameObject.SetActive (true);



        Analytics.CustomEvent("Retry", new Dictionary<string, object>
            {
                { "Win Count", winCount},

            });

    }

    /// <summary>
    /// Resets the time scale to 1 before leaving, since fights run at 1.3.
    /// </summary>
    public void GoTreasureBox() {
        Time.timeScale = 1;
        ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2");
        SceneManager.LoadScene ("CoinTreasure");
    }
    public void GoGacha() {
        Time.timeScale = 1;
        ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2");
        SceneManager.LoadScene ("Gacha");
    }

    /// <summary>
    /// Polls once a second while the game-over panel is active and treasure time remains,
    /// refreshing the countdown and keeping the button grayed with its collider off. When the loop
    /// ends, for either reason, the button gets its normal sprite, becomes clickable and shows its
    /// title.
    /// </summary>
    IEnumerator GetTreasureTimeAnim() {
        UILabel timeLabel = gameOverObj.transform.FindChild ("GoTreasureBox/TimeLabel").GetComponent<UILabel> ();
        UISprite treasureSprite = gameOverObj.transform.FindChild ("GoTreasureBox").GetComponent<UISprite> ();
        yield return new WaitForSeconds (1);
        while (gameOverObj.activeSelf && ManagerBase<PlayerData>.Instance.GetNextTreasureTime () > 0) {
            timeLabel.text = CommonFunc.GetTimeString (ManagerBase<PlayerData>.Instance.GetNextTreasureTime ());
            timeLabel.gameObject.SetActive (true);
            treasureSprite.spriteName = "coin_g_icon_g";
            treasureSprite.gameObject.GetComponent<BoxCollider> ().enabled = false;

            yield return new WaitForSeconds (1);
        }
        treasureSprite.spriteName = "coin_g_icon_n";
        treasureSprite.gameObject.GetComponent<BoxCollider> ().enabled = true;
        timeLabel.gameObject.SetActive (false);
        gameOverObj.transform.FindChild ("GoTreasureBox/Title").gameObject.SetActive (true);
    }

    /// <summary>
    /// Versus win for player 1. The camera moves to player 1's side and the banner's scale tween
    /// replays from the start. After one second the Title and Retry buttons appear and the winner
    /// is logged.
    /// </summary>
    IEnumerator Player1WinAnim() {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player1WinMainCameraPos,
            "easeType", "easeOutQuad",
            "time", 1f));
        game1pWin.SetActive (true);
        game1pWin.transform.FindChild ("Sprite").GetComponent<TweenScale> ().ResetToBeginning ();
        game1pWin.transform.FindChild ("Sprite").GetComponent<TweenScale> ().PlayForward ();
        yield return new WaitForSeconds (1.0f);
        game1pWin.transform.FindChild ("TitleBtn").gameObject.SetActive(true);
        game1pWin.transform.FindChild ("RetryBtn").gameObject.SetActive(true);
        Analytics.CustomEvent("VS Mode", new Dictionary<string, object>
                {
                    { "Winner", 1}
                });
    }

    /// <summary>
    /// Mirror of Player1WinAnim for player 2, using the right-side camera position and game2pWin.
    /// </summary>
    IEnumerator Player2WinAnim() {
        iTween.MoveTo(mainCamera, iTween.Hash("position", player2WinMainCameraPos,
            "easeType", "easeOutQuad",
            "time", 1f));
        game2pWin.SetActive (true);
        game2pWin.transform.FindChild ("Sprite").GetComponent<TweenScale> ().ResetToBeginning ();
        game2pWin.transform.FindChild ("Sprite").GetComponent<TweenScale> ().PlayForward ();
        yield return new WaitForSeconds (1.0f);
        game2pWin.transform.FindChild ("TitleBtn").gameObject.SetActive(true);
        game2pWin.transform.FindChild ("RetryBtn").gameObject.SetActive(true);

        Analytics.CustomEvent("VS Mode", new Dictionary<string, object>
            {
                { "Winner", 2}
            });
    }

    /// <summary>
    /// Each call starts its own coroutine. For the same player, an earlier call still hides the
    /// label two seconds after it began, even if a later call has changed the text.
    /// </summary>
    public void ShowSkillText(PlayerKind playerKind, string text) {

        StartCoroutine (ShowSkillAnim (playerKind, text));
    }

    private IEnumerator ShowSkillAnim(PlayerKind playerKind, string text)  {

        if (playerKind == PlayerKind.PLAYER1) {
            player1SkillLabel.text = text;
            player1SkillLabel.gameObject.SetActive (true);
        } else {
            player2SkillLabel.text = text;
            player2SkillLabel.gameObject.SetActive (true);
        }
        yield return new WaitForSeconds (2);
        if (playerKind == PlayerKind.PLAYER1) {
            player1SkillLabel.gameObject.SetActive (false);
        } else {
            player2SkillLabel.gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// iTween onupdate callback that GameOverAnim uses to fade in the game-over sprite.
    /// </summary>
    public void GameOverSetAlpha(float value) {
        gameOverObj.transform.FindChild ("Sprite").GetComponent<UISprite> ().alpha = value;
    }

    /// <summary>
    /// Saves and reports a new best, then fades in the panel with a 0.5 s delay and a 1 s fade.
    /// After two seconds it reveals the hidden buttons. The treasure button is grayed while its
    /// timer runs, and the gacha button is grayed when coins are below PLAY_GACHA_COIN.
    /// </summary>
    IEnumerator GameOverAnim() {
        gameOverObj.transform.FindChild ("Sprite").GetComponent<UISprite> ().alpha = 0;

        // A best is saved only when winCount is above zero and above the stored value. With
        // MaxWinCount 3, a run of 4 is saved and reported; a run of 3 or 0 is not.
        if (winCount > 0 && winCount > ManagerBase<PlayerData>.Instance.MaxWinCount) {
            Debug.Log ("hiscore 更新 " + winCount);
            ManagerBase<PlayerData>.Instance.MaxWinCount = winCount;
            RankingUtility.ReportScore (winCount);
        }

        Analytics.CustomEvent("gameOver", new Dictionary<string, object>
                {
                    { "Win Count", winCount},
                });

        iTween.ValueTo (gameObject, iTween.Hash ("from", 0f,
            "to", 1f,
            "delay", 0.5f,
            "time", 1f,
            "onupdate", "GameOverSetAlpha"));


        gameOverObj.transform.FindChild ("WinCount").GetComponent<UILabel> ().text = winCount + CommonFunc.GetLocalizeText ("Wins");

        yield return new WaitForSeconds (2);

        UISprite treasureSprite = gameOverObj.transform.FindChild ("GoTreasureBox").GetComponent<UISprite> ();
        UISprite sausageGachaSprite = gameOverObj.transform.FindChild ("GoGacha").GetComponent<UISprite> ();

        // A positive wait time starts GetTreasureTimeAnim, which keeps the countdown updated and
        // unlocks the button once the wait ends.
        if (ManagerBase<PlayerData>.Instance.GetNextTreasureTime () > 0) {


            gameOverObj.transform.FindChild ("GoTreasureBox").gameObject.SetActive (true);
            gameOverObj.transform.FindChild ("GoTreasureBox/TimeLabel").GetComponent<UILabel> ().text = CommonFunc.GetTimeString(ManagerBase<PlayerData>.Instance.GetNextTreasureTime ());
            gameOverObj.transform.FindChild ("GoTreasureBox/Title").gameObject.SetActive (false);
            gameOverObj.transform.FindChild ("GoTreasureBox/TimeLabel").gameObject.SetActive (true);

            treasureSprite.spriteName = "coin_g_icon_g";
            treasureSprite.gameObject.GetComponent<BoxCollider> ().enabled = false;

            StartCoroutine ("GetTreasureTimeAnim");
        } else {
            gameOverObj.transform.FindChild ("GoTreasureBox").gameObject.SetActive (true);
            gameOverObj.transform.FindChild ("GoTreasureBox/Title").gameObject.SetActive (true);
            gameOverObj.transform.FindChild ("GoTreasureBox/TimeLabel").gameObject.SetActive (false);

            treasureSprite.spriteName = "coin_g_icon_n";
            treasureSprite.gameObject.GetComponent<BoxCollider> ().enabled = true;
        }

        // The gacha button is shown either way; only its sprite and collider show whether it can
        // be used.
        if (ManagerBase<PlayerData>.Instance.Coin < CommonConst.PLAY_GACHA_COIN) {

            gameOverObj.transform.FindChild ("GoGacha").gameObject.SetActive (true);

            sausageGachaSprite.spriteName = "sausage_g_icon_g";
            sausageGachaSprite.gameObject.GetComponent<BoxCollider> ().enabled = false;
        } else {
            gameOverObj.transform.FindChild ("GoGacha").gameObject.SetActive (true);

            sausageGachaSprite.spriteName = "sausage_g_icon_n";
            sausageGachaSprite.gameObject.GetComponent<BoxCollider> ().enabled = true;
        }
        gameOverObj.transform.FindChild ("ShareBtn").gameObject.SetActive (true);
        gameOverObj.transform.FindChild ("TitleBtn").gameObject.SetActive (true);
        gameOverObj.transform.FindChild ("ReaderBoardBtn").gameObject.SetActive (true);

    }
    /// <summary>
    /// Restores normal time before the game-over sequence and requests an interstitial ad.
    /// </summary>
    public void ShowGameOver() {
        Time.timeScale = 1;
        gameState = GameState.RESULT_GAMEOVER;
        ManagerBase<AdManager>.Instance.ShowInterstitial ();
    }

    /// <summary>
    /// Hides both loss buttons and requests a reward video. Setting isRetry makes any later loss
    /// hide RetryBtn, and nextClick stays set until the next ReadyAnim completes.
    /// </summary>
    public void Retry() {
        if (nextClick) {
            return;
        }
        nextClick = true;
        ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2");
        gameLoseObj.transform.FindChild ("SkipBtn").gameObject.SetActive (false);
        gameLoseObj.transform.FindChild ("RetryBtn").gameObject.SetActive (false);
        ManagerBase<AdManager>.Instance.ShowRewardVideoAd ();
        isRetry = true;

    }

    /// <summary>
    /// Versus rematch. Removes both fighters, refills both HP bars, hides the win banners and calls
    /// Init one second later, which sets the fighters up again and replays the ready sequence.
    /// </summary>
    public void BattleModeRetry() {
        if (nextClick) {
            return;
        }
        nextClick = true;
        ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2");
        ManagerBase<SoundManager>.Instance.PlayBgm (nowBgData.Bgm);
        player1InputManager.DestroyPlayer();
        player2InputManager.DestroyPlayer();
        player1InputManager.Hp = player1InputManager.MaxHp;
        player2InputManager.Hp = player2InputManager.MaxHp;
        game1pWin.SetActive (false);
        game2pWin.SetActive (false);

        Invoke("Init", 1.0f);
    }

    /// <summary>
    /// Refills only player 1's HP and remembers the NPC's current HP, so the next Init restores it
    /// instead of a full bar. Both fighters are removed here, and Init sets them up again via
    /// SetSausage.
    /// </summary>
    public void RecoverLife() {
        prevNpcHp = player2InputManager.Hp;
        player1InputManager.DestroyPlayer();
        player2InputManager.DestroyPlayer();
        player1InputManager.Hp = player1InputManager.MaxHp;
    }

    public void BackBtn() {
        if (nextClick) {
            return;
        }
        nextClick = true;

        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3");
        Time.timeScale = 1.0f;
        SceneManager.LoadScene("Select");
    }

    /// <summary>
    /// The time scale is raised before the nextClick check, so even a blocked call changes it.
    /// </summary>
    public void NextStage() {
        Time.timeScale = 1.3f;

        if (nextClick) {
            return;
        }
        nextClick = true;
        // The count is raised first, so UpdateBossGauge, ChangeGroupBg and NpcRandomSelect all see
        // the new value.
        winCount++;
        UpdateBossGauge();
        ChangeGroupBg();
        player1InputManager.DestroyPlayer();
        player2InputManager.DestroyPlayer();
        NpcRandomSelect();

        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");

        Invoke("Init", 1.0f);
    }
    /// <summary>
    /// Starts the first fight. With winCount 0 the boss check (0 + 1) % BOSS_BATTLE_COUNT is
    /// nonzero unless that count is 1, and the first background is drawn from the whole
    /// BG_DATA_LIST rather than by group.
    /// </summary>
    void Awake()
    {
        nowCoinCountLabel.gameObject.SetActive (false);
        winCount = 0;

        NpcRandomSelect();
        SetBg(CommonConst.BG_DATA_LIST [UnityEngine.Random.Range (0, CommonConst.BG_DATA_LIST.Length)]);
        Init();
    }

    /// <summary>
    /// Single play only; other modes leave player2Sausage and isBoss untouched. Every
    /// BOSS_BATTLE_COUNT-th fight draws from Legendary sausages and sets isBoss; every other fight
    /// draws from those below Legendary.
    /// </summary>
    void NpcRandomSelect() {
        if (GameMain.playMode == PlayMode.SINGLE_MODE) {
            List<SausageData> enableSausageList = new List<SausageData> ();


            // Checks the fight about to be played. For example, with a count of 5, the fight after
            // 4 wins gives (4 + 1) % 5 == 0, so it is a boss.
            if ((winCount + 1) % CommonConst.BOSS_BATTLE_COUNT == 0) {
                isBoss = true;
                for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
                    if (CommonConst.SAUSAGE_DATA_LIST [i].Rare == CommonConst.Rare.Legendary) {
                        enableSausageList.Add (CommonConst.SAUSAGE_DATA_LIST [i]);
                    }
                }
            } else {
                isBoss = false;
                for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
                    if (CommonConst.SAUSAGE_DATA_LIST [i].Rare < CommonConst.Rare.Legendary) {
                        enableSausageList.Add (CommonConst.SAUSAGE_DATA_LIST [i]);
                    }
                }
            }

            // No is 1-based, so No - 1 is the index into SAUSAGE_DATA_LIST. The pool must be
            // non-empty, as indexing an empty list throws.
            GameMain.player2Sausage = enableSausageList [UnityEngine.Random.Range (0, enableSausageList.Count)].No - 1;
        }
    }


    /// <summary>
    /// Boss fights get a random boss background. Other fights get a random background from the
    /// current group, which may be the same background again.
    /// </summary>
    void ChangeGroupBg() {
    
        int oldGroupId = nowBgData.GroupId;
        List<BgData> enableBgDataList = new List<BgData> ();


        if ((winCount + 1) % CommonConst.BOSS_BATTLE_COUNT == 0) {
            SetBg (CommonConst.BG_DATA_BOSS_LIST [UnityEngine.Random.Range (0, CommonConst.BG_DATA_BOSS_LIST.Length)]);
        } else {
            for (int i = 0; i < CommonConst.BG_DATA_LIST.Length; i++) {
                if (CommonConst.BG_DATA_LIST [i].GroupId == oldGroupId) {
                    enableBgDataList.Add (CommonConst.BG_DATA_LIST [i]);
                }
            }

            SetBg (enableBgDataList [UnityEngine.Random.Range (0, enableBgDataList.Count)]);
        }
    }

    /// <summary>
    /// Applies a background's sprite, BGM and lighting. Backgrounds with GroupId 7 are shown but
    /// not stored in nowBgData, so later group picks and BGM restores keep using the previous
    /// background.
    /// </summary>
    protected void SetBg(BgData bgData) {
        if (bgData.GroupId != 7) {
            nowBgData = bgData;
        }
        bgSprite.spriteName = bgData.Name;
        ManagerBase<SoundManager>.Instance.PlayBgm (bgData.Bgm);
        for (int i = 0; i < lightList.Length; i++) {
            if (i == (int)bgData.Time) {
                lightList [i].SetActive (true);
            } else {
                lightList [i].SetActive (false);
            }
        }
    }

    /// <summary>
    /// Fill is the wins since the last boss divided by 4. For example, winCount 2 gives 0.5, and
    /// any multiple of BOSS_BATTLE_COUNT empties the gauge.
    /// </summary>
    void UpdateBossGauge() {
        if (winCount % CommonConst.BOSS_BATTLE_COUNT == 0) {
            bossGauge.fillAmount = 0.0f;
        } else {
            bossGauge.fillAmount = (winCount % CommonConst.BOSS_BATTLE_COUNT) / 4.0f;
        }
    }

    /// <summary>
    /// Sets up a fight after Awake, NextStage, BattleModeRetry or the T key. It sets BGM and
    /// mode-specific UI, resets the camera and panels, and sets WAIT with a 1.3 time scale. It then
    /// loads both fighters, restores any HP saved by RecoverLife, syncs the gauges and starts
    /// ReadyAnim.
    /// </summary>
    public override void Init()
    {

        if (isBoss) {
            ManagerBase<SoundManager>.Instance.PlayBgm ("Massacre at the Abyss (Battle)");
        } else {
            ManagerBase<SoundManager>.Instance.PlayBgm (nowBgData.Bgm);
        }

        if (GameMain.playMode == PlayMode.SINGLE_MODE) {
            tutorial1p.SetActive (true);
            string winCountString = winCount + CommonFunc.GetLocalizeText ("Wins");
            winCountLabel.text = winCountString;
            nowCoinCountLabel.gameObject.SetActive (true);
            nowCoinCountLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString ();
            backBtn.SetActive (false);
            bossGaugeObj.SetActive (true);
            UpdateBossGauge ();

        } else if (GameMain.playMode == PlayMode.BATTLE_MODE) {
            tutorial1p.SetActive (true);
            tutorial2p.SetActive (true);
            bossGaugeObj.SetActive (false);
            backBtn.SetActive (true);
        }

        mainCamera.transform.position = defaultMainCameraPos;



        bossReadyObj.SetActive (false);
        readyObj.SetActive(false);
        gameWinObj.SetActive(false);
        gameLoseObj.SetActive(false);
        gameOverObj.SetActive(false);
        // WAIT stops Update from moving the gauges until ReadyAnim sets PLAY.
        gameState = GameState.WAIT;
        Time.timeScale = 1.3f;

        player1NameLabel.text = CommonConst.SAUSAGE_DATA_LIST [GameMain.player1Sausage].Name;
        player2NameLabel.text = CommonConst.SAUSAGE_DATA_LIST [GameMain.player2Sausage].Name;

        player1KindLabel.text = CommonFunc.GetLocalizeText("Player1");
        if (GameMain.playMode == PlayMode.SINGLE_MODE) {
            player2KindLabel.text = CommonFunc.GetLocalizeText("CPU");
        } else {
            player2KindLabel.text = CommonFunc.GetLocalizeText("Player2");
        }

        player1InputManager.SetSausage();
        // In tutorial play the second fighter is set up by SetTutorialLog instead of from
        // player2Sausage.
        if (GameMain.playMode == PlayMode.TUTORIAL) {
            player2InputManager.SetTutorialLog();
        } else {
            player2InputManager.SetSausage();
        }

        // Runs after SetSausage, so the saved NPC HP overrides the value set there.
        if (prevNpcHp != 0) {
            player2InputManager.Hp = prevNpcHp;
            prevNpcHp = 0;
        }

        UpdatePower();
        UpdateHp();
        // The trailing values start equal to the current HP, so the second gauges match the first
        // and show no band.
        player1PrevHp = player1InputManager.Hp;
        player2PrevHp = player2InputManager.Hp;
        player1HpGauge2.fillAmount = player1PrevHp / player1InputManager.MaxHp;
        player2HpGauge2.fillAmount = player2PrevHp / player2InputManager.MaxHp;

        // InitFinished runs only on the first Init.
        if (!isInitFinished) {
            InitFinished ();

        }
        StartCoroutine("ReadyAnim");


    }

    /// <summary>
    /// Boss fights show bossReadyObj and wait 4.5 s instead of 2.5 s; the readyObj tweens reset and
    /// replay either way. Clearing nextClick at the end re-enables the buttons it guards.
    /// </summary>
    protected IEnumerator ReadyAnim() {
        if (isBoss) {
            bossReadyObj.SetActive(true);
        } else {
            readyObj.SetActive(true);
        }
        readyObj.transform.FindChild("Ready").GetComponent<TweenScale>().ResetToBeginning();
        readyObj.transform.FindChild("Ready").GetComponent<TweenAlpha>().ResetToBeginning();
        readyObj.transform.FindChild("Fight").GetComponent<TweenScale>().ResetToBeginning();
        readyObj.transform.FindChild("Ready").GetComponent<TweenScale>().PlayForward();
        readyObj.transform.FindChild("Ready").GetComponent<TweenAlpha>().PlayForward();
        readyObj.transform.FindChild("Fight").GetComponent<TweenScale>().PlayForward();
        if (isBoss) {
            yield return new WaitForSeconds(4.5f);
        } else {
            yield return new WaitForSeconds(2.5f);
        }
        bossReadyObj.SetActive(false);
        readyObj.SetActive(false);
        gameState = GameState.PLAY;
        nextClick = false;
        tutorial1p.SetActive (false);
        tutorial2p.SetActive (false);
    }

    public void UpdatePower() {
        player1PowerGauge.fillAmount = player1InputManager.Power / player1InputManager.MaxPower;
        player2PowerGauge.fillAmount = player2InputManager.Power / player2InputManager.MaxPower;
        // The enabled check keeps the color tween from restarting every frame while the gauge
        // stays full. Any value below full disables the tween and restores POWER_DEFAULT_COLOR.
        if (player1InputManager.Power == player1InputManager.MaxPower && !player1PowerGauge.GetComponent<TweenColor> ().enabled) {
            player1PowerGauge.GetComponent<TweenColor> ().enabled = true;
            player1PowerGauge.GetComponent<TweenColor> ().PlayForward ();
        } else if (player1InputManager.Power != player1InputManager.MaxPower) {
            player1PowerGauge.GetComponent<TweenColor> ().enabled = false;
            player1PowerGauge.GetComponent<UISprite> ().color = POWER_DEFAULT_COLOR;
        }

        if (player2InputManager.Power == player2InputManager.MaxPower && !player2PowerGauge.GetComponent<TweenColor> ().enabled) {
            player2PowerGauge.GetComponent<TweenColor> ().enabled = true;
            player2PowerGauge.GetComponent<TweenColor> ().PlayForward ();
        } else if (player2InputManager.Power != player2InputManager.MaxPower) {
            player2PowerGauge.GetComponent<TweenColor> ().enabled = false;
            player2PowerGauge.GetComponent<UISprite> ().color = POWER_DEFAULT_COLOR;
        }
    }

    /// <summary>
    /// A full bar uses sprite life_02 and any lower HP uses life_03. The fill is Hp divided by
    /// MaxHp for each player.
    /// </summary>
    public void UpdateHp() {
        if (player1InputManager.Hp == player1InputManager.MaxHp) {
            player1HpGauge.spriteName = "life_02";
        } else {
            player1HpGauge.spriteName = "life_03";
        }

        if (player2InputManager.Hp == player2InputManager.MaxHp) {
            player2HpGauge.spriteName = "life_02";
        } else {
            player2HpGauge.spriteName = "life_03";
        }

        player1HpGauge.fillAmount = player1InputManager.Hp / player1InputManager.MaxHp;
        player2HpGauge.fillAmount = player2InputManager.Hp / player2InputManager.MaxHp;
    }


    /// <summary>
    /// Passes WinCount, the current run's wins, to CommonFunc.ShareScore.
    /// </summary>
    public void ShareScore()
    {
        CommonFunc.ShareScore(WinCount);
    }

    public override void InitFinished()
    {
        isInitFinished = true;
        Debug.Log("Initialized GameManager");
    }

    public void Update()
    {

        // During PLAY these keys force outcomes. Q wins and W loses for the current mode, E sets
        // NPC HP to 1, R applies the first background, T reloads the fight with player2Sausage 9,
        // and U sets player 1 HP to 1. The else-if chain handles at most one key per frame.
        if (Input.GetKeyUp(KeyCode.Q) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            if (GameMain.playMode == PlayMode.SINGLE_MODE) {
                gameState = GameState.RESULT_WIN;
            } else {
                gameState = GameState.PLAYER_1_WIN;
            }
        }
        else if (Input.GetKeyUp(KeyCode.W) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            if (GameMain.playMode == PlayMode.SINGLE_MODE) {
                gameState = GameState.RESULT_LOSE;
            } else {
                gameState = GameState.PLAYER_2_WIN;
            }
        }
        else if (Input.GetKeyUp(KeyCode.E) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            player2InputManager.Hp = 1;
        }
        else if (Input.GetKeyUp(KeyCode.R) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            SetBg(CommonConst.BG_DATA_LIST[0]);
        }
        else if (Input.GetKeyUp(KeyCode.T) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            player1InputManager.DestroyPlayer();
            player2InputManager.DestroyPlayer();
            GameMain.player2Sausage = 9;
            Init();
        } else if (Input.GetKeyUp(KeyCode.U) && ManagerBase<BattleManager>.Instance.gameState == GameState.PLAY)
        {
            player1InputManager.Hp = 1;

        }


        // While a trailing value differs from HP, it drops 20 HP per second of scaled time and is
        // clamped to HP, so a heal snaps it up at once. For example, going from 100 to 60 takes 2
        // s of game time, about 1.5 s real time at scale 1.3.
        if (gameState != GameState.WAIT) {
            UpdateHp ();
            UpdatePower();
            if (player1InputManager.Hp != player1PrevHp) {
                player1PrevHp -= 20.0f * Time.deltaTime;
                if (player1PrevHp < player1InputManager.Hp) {
                    player1PrevHp = player1InputManager.Hp;
                }
                player1HpGauge2.fillAmount = player1PrevHp / player1InputManager.MaxHp;
            }

            if (player2InputManager.Hp != player2PrevHp) {
                player2PrevHp -= 20.0f * Time.deltaTime;
                if (player2PrevHp < player2InputManager.Hp) {
                    player2PrevHp = player2InputManager.Hp;
                }
                player2HpGauge2.fillAmount = player2PrevHp / player2InputManager.MaxHp;
            }
        }

    }
    public void GoSelect() {
        Time.timeScale = 1.0f;
        ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3");
        SceneManager.LoadScene ("Select");
    }

    /// <summary>
    /// Guarded by nextClick like BackBtn, and resets the time scale before loading the title scene.
    /// </summary>
    public void GoTitle() {
        if (nextClick) {
            return;
        }
        nextClick = true;
        Time.timeScale = 1.0f;
        SceneManager.LoadScene ("Title");
    }

    public void RederBordBtnClick() {

        ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 2");
        RankingUtility.ShowLeaderboardUI();
        Debug.LogWarning ("リーダーボード");
    }

    /// <summary>
    /// Opens a fixed store link through Application.OpenURL.
    /// </summary>
    public void OpenAppStore() {
        Application.OpenURL("http://links.example/app");
    }

}
