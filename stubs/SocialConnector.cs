// Stand-in for the share sheet plugin: a plain stand-in that prints what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url, string imagePath)
    {
        string image = File.Exists(imagePath) ? imagePath + " (" + new FileInfo(imagePath).Length + " bytes)" : imagePath + " (missing)";
        Engine.Print("Share: \"" + text + "\" " + url + " image " + image);
    }
}
