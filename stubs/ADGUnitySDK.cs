// Stand-in for the ADG ad SDK: a plain stand-in that prints the banner and interstitial it shows.
using UnityEngine;

public class ADGUnitySDK : MonoBehaviour
{
    public static string IOSLocationID;
    public static string AndroidLocationID;
    public static string AdType;
    public static float X;
    public static float Y;
    public static string Horizontal;
    public static string Vertical;
    public static int[] Margin;
    public static string MessageObjName;
    public static bool IsIOSEasyPosition;

    public static string IOSInterLocationID;
    public static string AndroidInterLocationID;
    public static int BackgroundType;
    public static int CloseButtonType;
    public static int Span;
    public static bool IsPercentage;
    public static bool IsPreventAccidentClick;

    static bool IsAndroid { get { return Application.platform == RuntimePlatform.Android; } }

    public static void initADG()
    {
        // Of the banner settings, only the current platform's location ID, AdType, the alignment
        // strings and Margin are read; X, Y, IsIOSEasyPosition and MessageObjName are never used
        // in this stub.
        Engine.Print("ADG: banner " + (IsAndroid ? AndroidLocationID : IOSLocationID) + " (" + AdType + ") set up at "
            + Vertical + " " + Horizontal + ", margin " + (Margin == null ? "none" : string.Join(",", Margin)));
    }

    public static void showADG()
    {
        Engine.Print("ADG: banner shown at " + Vertical + " " + Horizontal);
    }

    public static void hideADG()
    {
        Engine.Print("ADG: banner hidden");
    }

    public static void finishADG()
    {
        Engine.Print("ADG: banner finished");
    }

    public static void initInterADG()
    {
        Engine.Print("ADG: interstitial " + (IsAndroid ? AndroidInterLocationID : IOSInterLocationID) + " set up");
    }

    public static void loadInterADG()
    {
        Engine.Print("ADG: interstitial loaded");
    }

    public static void showInterADG()
    {
        Engine.Print("ADG: interstitial shown");
    }
}
