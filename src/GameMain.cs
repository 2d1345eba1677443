/*
 * Keeps game-wide state in static fields that outlive scene loads, and applies startup settings
 * once from the single GameMain object that survives.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム全体の共通処理
/// </summary>
public class GameMain : MonoBehaviour
{

    // プレイヤー人数
    public static int player1Sausage = 0;
    public static int player2Sausage = 0;

    //プレイモード
    public static PlayMode playMode = PlayMode.SINGLE_MODE;

    // 直前のシーン
    public static string prevScene;

    // ガチャで獲得したソーセージのNo
    public static int sausageGachaGetNo = -1;

    #region 設定

    // ゲームクリア分岐用
    public static bool isClear;

    // クレジットロール再生用
    public static bool isCreditRoll;

    [Header("Setting")]
    private static GameMode gameMode = GameMode.NONE;

    /// <summary>
    /// Reads the mode from PlayerPrefs only on the first call, saving ENDRESS as the default when
    /// no key exists. Later calls return the cached value until SetGameMode changes it.
    /// </summary>
    public static GameMode GetGameMode()
    {
        // Gememodeが未取得であれば初期値を取得する
        if (gameMode == GameMode.NONE)
        {
            if (PlayerPrefs.HasKey("GameMode"))
            {
                gameMode = (GameMode)PlayerPrefs.GetInt("GameMode");
            }
            else
            {
                // 初期値はエンドレスモード
                GameMode mode = GameMode.ENDRESS;
                PlayerPrefs.SetInt("GameMode", (int)mode);

                gameMode = mode;
            }
        }

        return gameMode;
    }

    public static void SetGameMode(GameMode mode)
    {
        gameMode = mode;
        PlayerPrefs.SetInt("GameMode", (int)mode);
    }
    #endregion

    void Awake()
    {
        // ゲーム全体の共通化オブジェクトなので、シーンの遷移で削除しないように
        if (GameObject.Find("GameMain") != gameObject)
        {
            // When the object that Find returns for this name is not this one, this copy destroys
            // itself and returns before any static state is reset.
            Destroy(gameObject);
            return;
        }

        // ゲームFPS設定
        Application.targetFrameRate = 60;

        //time sacle
        Time.timeScale = 1f;

        // プレイモードで初期化
        playMode = PlayMode.SINGLE_MODE;

        // ソーセージ取得数初期化
        player1Sausage = 0;
        player2Sausage = 0;

        DontDestroyOnLoad(gameObject);
    }
}
