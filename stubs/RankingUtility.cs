// Stand-in for the platform leaderboard (a sign-in service): a plain stand-in that keeps the best score in leaderboard.txt in the data folder.
using System.Globalization;
using System.IO;
using UnityEngine;

public static class RankingUtility
{
    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "leaderboard.txt"); } }

    // The best score reported so far, or null before the first report.
    static int? BestScore
    {
        get { return File.Exists(FilePath) ? int.Parse(File.ReadAllText(FilePath), CultureInfo.InvariantCulture) : (int?)null; }
    }

    public static void Auth()
    {
        Engine.Print("Leaderboard: signed in");
    }

    public static void ReportScore(int score)
    {
        int? best = BestScore;
        if (best == null || score > best) {
            best = score;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, score.ToString(CultureInfo.InvariantCulture));
        }
        Engine.Print("Leaderboard: score " + score + " reported, best " + best);
    }

    public static void ShowLeaderboardUI()
    {
        int? best = BestScore;
        Engine.Print("Leaderboard: " + (best != null ? "best score " + best : "no score yet"));
    }
}
