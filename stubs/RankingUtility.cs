// Stand-in for the platform leaderboard (a sign-in service): a plain stand-in that keeps the best score in memory.
using UnityEngine;

public static class RankingUtility
{
    static int bestScore;
    static bool hasScore;

    public static void Auth()
    {
        Engine.Print("Leaderboard: signed in");
    }

    public static void ReportScore(int score)
    {
        if (!hasScore || score > bestScore) {
            bestScore = score;
            hasScore = true;
        }
        Engine.Print("Leaderboard: score " + score + " reported, best " + bestScore);
    }

    public static void ShowLeaderboardUI()
    {
        Engine.Print("Leaderboard: " + (hasScore ? "best score " + bestScore : "no score yet"));
    }
}
