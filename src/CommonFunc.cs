/*
 * Static helpers used across scenes: localized text lookup through I2 Localization, opening
 * external pages, sharing a message together with a store address and a saved screenshot, writing
 * that screenshot, building skill text from a SausageData, and formatting seconds as hh:mm:ss.
 * TakeScreenshot writes the image to the same persistent-data path that ShareScore and ShareSusage
 * hand to SocialConnector.Share, so it must finish first for a share to carry the current screen.
 */
using System.Collections;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 共通関数
/// </summary>
public class CommonFunc : MonoBehaviour
{
    public static bool isTakeSpanShot;

    /// <summary>
    /// ローカライズテキスト取得
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetLocalizeText(string key)
    {
        return I2.Loc.ScriptLocalization.Get(key);
    }

    /// <summary>
    /// AppStore起動
    /// </summary>
    public static void OpenAppStore()
    {
        // レビュー用AppStoreを起動
        Application.OpenURL("market://details?id=YOUR_APP_ID");
    }

    /// <summary>
    /// twitter起動
    /// </summary>
    public static void OpenTwitter()
    {
        // Twitter起動
        Application.OpenURL(I2.Loc.ScriptLocalization.Get("twitterUrl"));
    }

    /// <summary>
    /// score shear
    /// </summary>
    /// <param name="wins"></param>
    public static void ShareScore(int wins)
    {
        string _url = string.Empty;

        // score
        string text = GetLocalizeText("Share Score Message");
        // Replace, not string.Format, fills the marker, so any other braces in the localized
        // message are left untouched; e.g. wins 7 turns {0} into 7.
        text = text.Replace("{0}", wins.ToString());
        text += " #sausagelegend ";
        _url = CommonConst.ANDROID_STORE_URL;

        // screenshot save path
        string path = Application.persistentDataPath + "/" + CommonConst.SCREEN_SHOT_FILENAME;
        SocialConnector.Share(text, _url, path);
    }

    /// <summary>
    /// share sausage
    /// </summary>
    /// <param name="sausageID"></param>
    public static void ShareSusage(int sausageID)
    {
        string _url = string.Empty;

        // text
        string text = GetLocalizeText(string.Format("Sausage Name{0}", sausageID));
        // The key has no space before the number, e.g. ID 12 looks up "Sausage Name12".
        text += " #sausagelegend ";
        _url = CommonConst.ANDROID_STORE_URL;

        // screenshot save path
        string path = Application.persistentDataPath + "/" + CommonConst.SCREEN_SHOT_FILENAME;
        SocialConnector.Share(text, _url, path);
    }

    // スクリーンショット
    /// <summary>
    /// スクリーンショット保存
    /// </summary>
    /// <returns></returns>
    public static IEnumerator TakeScreenshot()
    {
        // スクリーンショット取得中
        isTakeSpanShot = true;

        // ReadPixels copies only what has been rendered so far, so the coroutine waits until the
        // frame is fully drawn before reading.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // Encode texture into PNG
        byte[] screenshot = tex.EncodeToPNG();

        // The PNG bytes already hold the image, and garbage collection does not free a texture, so
        // it is destroyed here.
        Destroy(tex);

        // Save Savefile
        string path = Application.persistentDataPath + "/" + CommonConst.SCREEN_SHOT_FILENAME;
        // Each call overwrites the previous file, so only the latest screenshot is kept.
        File.WriteAllBytes(path, screenshot);

        // スクリーンショット取得終了
        isTakeSpanShot = false;
    }

    /// <summary>
    /// ソーセージ進化条件、効果のローカライズテキスト取得
    /// </summary>
    /// <param name="sausageData"></param>
    /// <returns></returns>
    public static string GetSkillText(SausageData sausageData)
    {
        string text = string.Empty;
        // Condition text comes first and skill text is appended with no separator. A type of 0
        // skips its part, so when both types are 0 the result is an empty string.
        if (sausageData.ConditionType > 0)
        {
            // 進化条件
            text = string.Format(GetLocalizeText(CommonConst.LOCALIZE_CONDITION_TYPE[sausageData.ConditionType]), sausageData.ConditionValue);
        }
        if (sausageData.SkillType > 0)
        {
            // 進化後効果
            text += string.Format(GetLocalizeText(CommonConst.LOCALIZE_SKILL_TYPE[sausageData.SkillType]), sausageData.SkillValue);
        }

        return text;
    }

    /// <summary>
    /// 時間はhh:mm:ss形式の文字列
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetTimeString(int time)
    {
        // E.g. 3725 gives 1 hour, 125 / 60 = 2 minutes and 5 seconds, "01:02:05". Hours do not
        // wrap at 24 and grow past two digits, so 360000 gives "100:00:00".
        int hour = time / 60 / 60;
        int min = (time % (60 * 60)) / 60;
        int sec = time % 60;
        return string.Format("{0:d2}", hour) + ":" + string.Format("{0:d2}", min) + ":" + string.Format("{0:d2}", sec);
    }
}
