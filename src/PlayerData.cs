/*
 * Keeps the player's saved settings and progress (sound, language, tutorial and reminder flags,
 * coin balance, per-sausage counts and two cooldown times) as fields mirrored in PlayerPrefs. Init
 * runs from Awake. It first fills every field with a default, then overwrites each one whose key
 * already exists in PlayerPrefs. After that, most setters and mutators change the field and write
 * the same key back, so reads are served from memory. Cooldowns are saved as formatted text, moved
 * forward by GetCoinTreasure and GetMovieCoin, and read back as seconds remaining. Claiming the
 * coin treasure can also replace the pending local notification.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerData : ManagerBase<PlayerData>
{
    private const string KEY_SOUND = "Sound";
    private const string KEY_COIN = "Coin";

    //コイン取得間隔
    private const string KEY_NEXT_GET_TREASURE_TIME = "NextGetTreasureTime";
    //コイン動画取得間隔
    private const string KEY_NEXT_COIN_MOVIE = "NextCoinMovie";

    //ソーセージ取得情報
    private const string KEY_SAUSAGE_COUNT = "Susage";
    //チュートリアルフラグ：1=表示
    private const string KEY_IS_TUTORIAL = "IsTutorial";
    //言語情報
    private const string KEY_LANGUAGE = "Language";

    //最高連勝数記録
    private const string KEY_MAX_WIN_COUNT = "MaxWinCount";

    //プッシュ通知フラグ
    private const string KEY_REMINDER = "Reminder";

    /// <summary>
    /// Used both to write the cooldown times and to ParseExact them in Init. If the two uses
    /// differ, saved times fail to parse and fall back to the fixed past time.
    /// </summary>
    private const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";
    /// <summary>
    /// Both intervals are in hours: TREASURE_INTERVAL is used by GetCoinTreasure and
    /// COIN_MOVIE_INTERVAL by GetMovieCoin.
    /// </summary>
    private const int TREASURE_INTERVAL = 3;
    private const int COIN_MOVIE_INTERVAL = 1;

    //サウンド設定
    private int sound;
    //コイン所持数
    private int coin;
    //チュートリアル
    private int isTutorial;

	//Reminderフラグ
	private int isReminder;

    //言語設定
    private int language;

    //次にコインテレビを受け取れる時間
    private DateTime nextGetTreasureTime;
    //次に動画を受け取れる時間
    private DateTime nextMovieTime;

    //ソーセージリスト
    private Dictionary<int, int> sausageList;

    public PlayerData()
    {
    }
    public int Coin
    {
        get
        {
            return coin;
        }
    }
    public int Sound
    {
        get
        {
            return sound;
        }
        set
        {
            sound = value;
            PlayerPrefs.SetInt(KEY_SOUND, sound);
        }
    }
    public int Language
    {
        get
        {
            return language;
        }
        set
        {
            language = value;
            PlayerPrefs.SetInt(KEY_LANGUAGE, language);
        }
    }
    public int IsTutorial
    {
        get
        {
            return isTutorial;
        }
        set
        {
            isTutorial = value;
            PlayerPrefs.SetInt(KEY_IS_TUTORIAL, isTutorial);
        }
    }
    public int IsReminder
    {
        get
        {
            return isReminder;
        }
        set
        {
            isReminder = value;
            PlayerPrefs.SetInt(KEY_REMINDER, isReminder);
        }
    }

    /// <summary>
    /// Unlike the other settings, this one has no cached field. Each get reads PlayerPrefs and
    /// yields 0 when the key has never been written.
    /// </summary>
    public int MaxWinCount
    {
        get
        {
            int result = 0;
            if (PlayerPrefs.HasKey(KEY_MAX_WIN_COUNT))
            {
                result = PlayerPrefs.GetInt(KEY_MAX_WIN_COUNT);
            }
            return result;
        }
        set
        {
            PlayerPrefs.SetInt(KEY_MAX_WIN_COUNT, value);
        }
    }

    public void AddCoin(int value)
    {
        coin += value;
        PlayerPrefs.SetInt(KEY_COIN, coin);
    }
    /// <summary>
    /// Refuses and leaves the balance untouched when the spend would go below zero. For example,
    /// with 50 coins UseCoin(80) returns false, while UseCoin(50) leaves 0 and returns true.
    /// </summary>
    public bool UseCoin(int value)
    {
        if (coin - value < 0)
        {
            return false;
        }
        else
        {
            coin -= value;
            PlayerPrefs.SetInt(KEY_COIN, coin);
            return true;
        }
    }

    /// <summary>
    /// Starts the treasure cooldown from now and saves it. The reminder check reads PlayerPrefs
    /// with a default of 1, matching Init's default, so a player who never changed the setting
    /// still gets the notification.
    /// </summary>
    public void GetCoinTreasure()
    {
        DateTime time = DateTime.Now;
        nextGetTreasureTime = time.AddHours(TREASURE_INTERVAL);
        string strTime = nextGetTreasureTime.ToString(DATE_FORMAT);
        PlayerPrefs.SetString(KEY_NEXT_GET_TREASURE_TIME, strTime);
        //プッシュ通知の設定
        if(PlayerPrefs.GetInt(KEY_REMINDER,1) == 1) {
            SetCoinTreasureNotification();
        }
    }

    /// <summary>
    /// Grants the movie reward through the shared Instance, then restarts the one-hour movie
    /// cooldown and saves it.
    /// </summary>
    public void GetMovieCoin()
    {
        PlayerData.Instance.AddCoin(CommonConst.REWARD_MOVIE_GOLD);
        DateTime time = DateTime.Now;
        nextMovieTime = time.AddHours(COIN_MOVIE_INTERVAL);
        string strTime = nextMovieTime.ToString(DATE_FORMAT);
        PlayerPrefs.SetString(KEY_NEXT_COIN_MOVIE, strTime);
    }

    /// <summary>
    /// Returns seconds until the stored time, truncated toward zero. For example, 90.7 s ahead
    /// gives 90. The value is negative once that time has passed or after ResetTreasureTime.
    /// </summary>
    public int GetNextTreasureTime()
    {
        return (int)(nextGetTreasureTime - DateTime.Now).TotalSeconds;
    }

    public int GetNextMovieTime()
    {
        return (int)(nextMovieTime - DateTime.Now).TotalSeconds;
    }

    /// <summary>
    /// Deletes only the saved treasure key. Both in-memory times move to a fixed past time, so
    /// GetNextTreasureTime and GetNextMovieTime turn negative. The saved movie time is kept, and
    /// Init will load it again.
    /// </summary>
    public void ResetTreasureTime()
    {
        PlayerPrefs.DeleteKey(KEY_NEXT_GET_TREASURE_TIME);
        nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
        nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
    }

    public void SetCoinTreasureNotification()
    {
        //通知タイトル
        string titleName = CommonFunc.GetLocalizeText("Title Name");
        //通知文言
        string teatureGetMessage = CommonFunc.GetLocalizeText("Collect Coin Message");
        //決められた時間後に通知が届くようにする
        int treasureTime = GetNextTreasureTime() / 60;
        //遅延5分
        int notificationTimeDelay = 5;
        //これから新しくセットされる通知のみを表示する
        NativeToolkit.ClearAllLocalNotifications();
        NativeToolkit.ScheduleLocalNotification(titleName, teatureGetMessage, 0, treasureTime + notificationTimeDelay, "default_sound", true, "ic_notification", "ic_notification_large");
    }

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Defaults are set before any PlayerPrefs read so that a missing key keeps them: sound 1,
    /// tutorial 1, reminder 1, language index 0, no coins.
    /// </summary>
    public override void Init()
    {
        coin = 0;
        sound = 1;
        isTutorial = 1;
        isReminder = 1;
        sausageList = new Dictionary<int, int>();
        language = 0;

        if (PlayerPrefs.HasKey(KEY_SOUND))
        {
            sound = PlayerPrefs.GetInt(KEY_SOUND);
        }
        if (PlayerPrefs.HasKey(KEY_COIN))
        {
            coin = PlayerPrefs.GetInt(KEY_COIN);
        }
        //言語情報取得
        if (PlayerPrefs.HasKey(KEY_LANGUAGE))
        {
            language = PlayerPrefs.GetInt(KEY_LANGUAGE);
        }
        else
        {
            // With no saved language, picks the index in CommonConst.LANGUAGE_LIST whose entry
            // equals the localization manager's current language. Index 0 stays when nothing
            // matches, and the choice is not saved until Language is set.
            string currentLang = I2.Loc.LocalizationManager.CurrentLanguage;
            for (int i = 0; i < CommonConst.LANGUAGE_LIST.Length; i++)
            {
                if (currentLang == CommonConst.LANGUAGE_LIST[i])
                {
                    language = i;
                }
            }
        }
        if (PlayerPrefs.HasKey(KEY_IS_TUTORIAL))
        {
            isTutorial = PlayerPrefs.GetInt(KEY_IS_TUTORIAL);
        }

        if (PlayerPrefs.HasKey(KEY_REMINDER))
        {
            isReminder = PlayerPrefs.GetInt(KEY_REMINDER);
        }

        // Sausage number 1 starts with a count of 1. A saved count under its key replaces this in
        // the loop below.
        sausageList.Add(1, 1);
        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
        {
            SausageData data = CommonConst.SAUSAGE_DATA_LIST[i];
            // Each count is stored under KEY_SAUSAGE_COUNT followed by the number, so No 3 uses
            // "Susage3". Sausages without a saved key are not added, and GetSausageCount reports
            // them as 0.
            if (PlayerPrefs.HasKey(KEY_SAUSAGE_COUNT + data.No))
            {
                if (sausageList.ContainsKey(data.No))
                {
                    sausageList[data.No] = PlayerPrefs.GetInt(KEY_SAUSAGE_COUNT + data.No);
                }
                else
                {
                    sausageList.Add(data.No, PlayerPrefs.GetInt(KEY_SAUSAGE_COUNT + data.No));
                }
            }
        }

        // A saved time that is empty or does not match DATE_FORMAT leaves the fixed past time in
        // place, and a parse exception is caught here.
        nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_NEXT_GET_TREASURE_TIME))
        {
            string strTreasureTime = PlayerPrefs.GetString(KEY_NEXT_GET_TREASURE_TIME);
            if (!String.IsNullOrEmpty(strTreasureTime))
            {
                try
                {
                    nextGetTreasureTime = DateTime.ParseExact(strTreasureTime, DATE_FORMAT, null);
                }
                catch
                {
                    nextGetTreasureTime = DateTime.Parse("2000/01/01 00:00:00");
                }
            }
        }

        // Same load-and-fallback steps as the treasure time above, applied to the movie cooldown.
        nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
        if (PlayerPrefs.HasKey(KEY_NEXT_COIN_MOVIE))
        {
            string strMovieTime = PlayerPrefs.GetString(KEY_NEXT_COIN_MOVIE);
            if (!String.IsNullOrEmpty(strMovieTime))
            {
                try
                {
                    nextMovieTime = DateTime.ParseExact(strMovieTime, DATE_FORMAT, null);
                }
                catch
                {
                    nextMovieTime = DateTime.Parse("2000/01/01 00:00:00");
                }
            }
        }
    }

    public override void InitFinished()
    {
    }

    /// <summary>
    /// Increments an existing count or starts a new one at 1, then writes the resulting count to
    /// that sausage's key.
    /// </summary>
    public void AddSausage(int id)
    {
        if (sausageList.ContainsKey(id))
        {
            ++sausageList[id];
        }
        else
        {
            sausageList.Add(id, 1);
        }
        PlayerPrefs.SetInt(KEY_SAUSAGE_COUNT + id, sausageList[id]);
    }

    public int GetSausageCount(int id)
    {
        if (sausageList.ContainsKey(id))
        {
            return sausageList[id];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Sums saved counts over every entry in CommonConst.SAUSAGE_DATA_LIST with the given rarity.
    /// Counts held for numbers missing from that list are not included.
    /// </summary>
    public int GetSausageCountByRare(CommonConst.Rare rare)
    {
        int result = 0;
        for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++)
        {
            if (CommonConst.SAUSAGE_DATA_LIST[i].Rare == rare)
            {
                result += GetSausageCount(CommonConst.SAUSAGE_DATA_LIST[i].No);
            }
        }
        return result;
    }


}
