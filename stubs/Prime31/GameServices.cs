// Stand-in for the store plugin's sign-in and leaderboards (PlayGameServices, GPGManager): no service
// is reached. A local player signs in, and the best score of each leaderboard is kept in memory. Its
// events arrive on a later frame, never inside the call that causes them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGScore { }

// Only sign-in and score submission are raised; the other events are declared for the game's handlers.
#pragma warning disable CS0067
public class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action licenseCheckFailedEvent;
    public static event Action<string> profileImageLoadedAtPathEvent;
    public static event Action<string> finishedSharingEvent;
    public static event Action userSignedOutEvent;
    public static event Action<string> reloadDataForKeyFailedEvent;
    public static event Action<string> reloadDataForKeySucceededEvent;
    public static event Action<string> loadCloudDataForKeyFailedEvent;
    public static event Action<int, string> loadCloudDataForKeySucceededEvent;
    public static event Action<string> updateCloudDataForKeyFailedEvent;
    public static event Action<int, string> updateCloudDataForKeySucceededEvent;
    public static event Action<string> clearCloudDataForKeyFailedEvent;
    public static event Action<string> clearCloudDataForKeySucceededEvent;
    public static event Action<string> deleteCloudDataForKeyFailedEvent;
    public static event Action<string> deleteCloudDataForKeySucceededEvent;
    public static event Action<string, string> unlockAchievementFailedEvent;
    public static event Action<string, bool> unlockAchievementSucceededEvent;
    public static event Action<string, string> incrementAchievementFailedEvent;
    public static event Action<string, bool> incrementAchievementSucceededEvent;
    public static event Action<string, string> revealAchievementFailedEvent;
    public static event Action<string> revealAchievementSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;

    internal static void authenticated(string player) { Engine.Post(() => authenticationSucceededEvent?.Invoke(player)); }

    internal static void scoreSubmitted(string leaderboardId, Dictionary<string, object> report)
    {
        Engine.Post(() => submitScoreSucceededEvent?.Invoke(leaderboardId, report));
    }
}

public class PlayGameServices
{
    static readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();

    public static void attemptSilentAuthentication() { GPGManager.authenticated("local player"); }

    public static void authenticate() { GPGManager.authenticated("local player"); }

    // Keeps the best score of each leaderboard and answers with a report.
    public static void submitScore(string leaderboardId, long score)
    {
        bool newBest = !best.TryGetValue(leaderboardId, out long old) || score > old;
        if (newBest) best[leaderboardId] = score;
        GPGManager.scoreSubmitted(leaderboardId, new Dictionary<string, object>
        {
            { "leaderboardId", leaderboardId }, { "score", score }, { "best", best[leaderboardId] }, { "newBest", newBest },
        });
    }

    // Shows the boards on a later frame, after the sign-in that comes with them.
    public static void showLeaderboards()
    {
        Engine.Post(() =>
        {
            Engine.Out.WriteLine("Leaderboards:");
            foreach (KeyValuePair<string, long> board in best)
                Engine.Out.WriteLine("  " + board.Key + ": " + board.Value);
        });
    }
}
