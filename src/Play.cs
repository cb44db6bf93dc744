/*
 * Connects the game to Play Games services through GPGManager events. initialize subscribes one
 * static handler per event and terminate removes the same set, so a handler added to one list must
 * be added to the other. Scores are not sent directly: submitHiScores only starts a silent
 * sign-in, and its success handler then sends every mode's record. The other handlers only log
 * results or do nothing.
 */
using System.Collections.Generic;

public class Play
{

    #region GPGDemoResource (http://u3d.as/oT6)

    /// <summary>
    /// Adds the handlers each time it runs, so a second call without terminate in between would
    /// make every handler run twice.
    /// </summary>
    public static void initialize()
    {
        initializeEvents();
    }

    public static void terminate()
    {
        terminateEvents();
    }

    /// <summary>
    /// Scores go out only if this sign-in succeeds, through authenticationSucceededEvent; if it
    /// fails, authenticationFailedEvent only logs and nothing is sent.
    /// </summary>
    public static void submitHiScores()
    {
        PlayGameServices.attemptSilentAuthentication();
    }

    public static void showLeaderboards()
    {
        // The sign-in is asked for before the leaderboard view is opened; its success also
        // triggers submitAuthenticationData, which resends all records.
        PlayGameServices.authenticate();
        PlayGameServices.showLeaderboards();
    }

    /// <summary>
    /// Every += here has a matching -= in terminateEvents, in the same order, so the two lists can
    /// be checked against each other.
    /// </summary>
    private static void initializeEvents()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
        GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
        GPGManager.finishedSharingEvent += finishedSharingEvent;
        GPGManager.userSignedOutEvent += userSignedOutEvent;

        GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;

        GPGManager.loadCloudDataForKeyFailedEvent += loadCloudDataForKeyFailedEvent;
        GPGManager.loadCloudDataForKeySucceededEvent += loadCloudDataForKeySucceededEvent;

        GPGManager.updateCloudDataForKeyFailedEvent += updateCloudDataForKeyFailedEvent;
        GPGManager.updateCloudDataForKeySucceededEvent += updateCloudDataForKeySucceededEvent;

        GPGManager.clearCloudDataForKeyFailedEvent += clearCloudDataForKeyFailedEvent;
        GPGManager.clearCloudDataForKeySucceededEvent += clearCloudDataForKeySucceededEvent;

        GPGManager.deleteCloudDataForKeyFailedEvent += deleteCloudDataForKeyFailedEvent;
        GPGManager.deleteCloudDataForKeySucceededEvent += deleteCloudDataForKeySucceededEvent;

        GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
        GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
        GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;

        GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
    }

    /// <summary>
    /// Removing a handler that was never added leaves the event unchanged, so this is harmless even
    /// before initialize.
    /// </summary>
    private static void terminateEvents()
    {
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
        GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
        GPGManager.finishedSharingEvent -= finishedSharingEvent;
        GPGManager.userSignedOutEvent -= userSignedOutEvent;

        GPGManager.reloadDataForKeyFailedEvent -= reloadDataForKeyFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent -= reloadDataForKeySucceededEvent;

        GPGManager.loadCloudDataForKeyFailedEvent -= loadCloudDataForKeyFailedEvent;
        GPGManager.loadCloudDataForKeySucceededEvent -= loadCloudDataForKeySucceededEvent;

        GPGManager.updateCloudDataForKeyFailedEvent -= updateCloudDataForKeyFailedEvent;
        GPGManager.updateCloudDataForKeySucceededEvent -= updateCloudDataForKeySucceededEvent;

        GPGManager.clearCloudDataForKeyFailedEvent -= clearCloudDataForKeyFailedEvent;
        GPGManager.clearCloudDataForKeySucceededEvent -= clearCloudDataForKeySucceededEvent;

        GPGManager.deleteCloudDataForKeyFailedEvent -= deleteCloudDataForKeyFailedEvent;
        GPGManager.deleteCloudDataForKeySucceededEvent -= deleteCloudDataForKeySucceededEvent;

        GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
        GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
        GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;

        GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
    }

    /// <summary>
    /// Sends the stored HiScore of all four modes on every successful sign-in, not just the mode
    /// just played, and needs GSceneGame.inst to exist. The Play Games leaderboard keeps a player's
    /// best, so a repeated or lower value does not replace a higher one.
    /// </summary>
    private static void submitAuthenticationData()
    {
        PlayGameServices.submitScore(GSceneGame.inst.ModeEasy.LeaderboardID, GSceneGame.inst.ModeEasy.HiScore);
        PlayGameServices.submitScore(GSceneGame.inst.ModeNormal.LeaderboardID, GSceneGame.inst.ModeNormal.HiScore);
        PlayGameServices.submitScore(GSceneGame.inst.ModeHard.LeaderboardID, GSceneGame.inst.ModeHard.HiScore);
        PlayGameServices.submitScore(GSceneGame.inst.Mode4.LeaderboardID, GSceneGame.inst.Mode4.HiScore);
    }

    /// <summary>
    /// Sign-in success is the only point in this class where scores are sent.
    /// </summary>
    private static void authenticationSucceededEvent(string param)
    {
        Dbg.logOk("authenticationSucceededEvent: " + param);
        submitAuthenticationData();
    }

    private static void authenticationFailedEvent(string error)
    {
        Dbg.logErr("authenticationFailedEvent: " + error);
    }

    private static void licenseCheckFailedEvent()
    {
        Dbg.logErr("licenseCheckFailedEvent");
    }

    private static void profileImageLoadedAtPathEvent(string path)
    {
        Dbg.log("profileImageLoadedAtPathEvent: " + path);
    }

    private static void finishedSharingEvent(string errorOrNull)
    {
        Dbg.log("finishedSharingEvent. errorOrNull param: " + errorOrNull);
    }

    private static void userSignedOutEvent()
    {
        Dbg.log("userSignedOutEvent");
    }

    /// <summary>
    /// The cloud data handlers here and below do nothing except delete success, which logs; they
    /// are still subscribed and removed with the rest.
    /// </summary>
    private static void reloadDataForKeyFailedEvent(string error)
    {
    }

    private static void reloadDataForKeySucceededEvent(string param)
    {
    }

    private static void loadCloudDataForKeyFailedEvent(string error)
    {
    }

    private static void loadCloudDataForKeySucceededEvent(int key, string data)
    {
    }

    private static void updateCloudDataForKeyFailedEvent(string error)
    {
    }

    private static void updateCloudDataForKeySucceededEvent(int key, string data)
    {
    }

    private static void clearCloudDataForKeyFailedEvent(string error)
    {
    }

    private static void clearCloudDataForKeySucceededEvent(string param)
    {
    }

    private static void deleteCloudDataForKeyFailedEvent(string error)
    {
    }

    private static void deleteCloudDataForKeySucceededEvent(string param)
    {
        Dbg.logOk("deleteCloudDataForKeySucceededEvent: " + param);
    }

    private static void unlockAchievementFailedEvent(string achievementId, string error)
    {
        Dbg.logErr("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    private static void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Dbg.logOk("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    private static void incrementAchievementFailedEvent(string achievementId, string error)
    {
        Dbg.logErr("incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    private static void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Dbg.logOk("incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    private static void revealAchievementFailedEvent(string achievementId, string error)
    {
        Dbg.logErr("revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    private static void revealAchievementSucceededEvent(string achievementId)
    {
        Dbg.logOk("revealAchievementSucceededEvent: " + achievementId);
    }

    /// <summary>
    /// Failures only go to the log, so a rejected score is not retried until the next successful
    /// sign-in.
    /// </summary>
    private static void submitScoreFailedEvent(string leaderboardId, string error)
    {
        Dbg.logErr("submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }

    /// <summary>
    /// Dumps the whole score report to the log for inspection.
    /// </summary>
    private static void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
    {
        Dbg.logOk("submitScoreSucceededEvent");
        Prime31.Utils.logObject(scoreReport);
    }

    private static void loadScoresFailedEvent(string leaderboardId, string error)
    {
        Dbg.logErr("loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }

    /// <summary>
    /// Logs the loaded scores as they arrive without storing them.
    /// </summary>
    private static void loadScoresSucceededEvent(List<GPGScore> scores)
    {
        Dbg.logOk("loadScoresSucceededEvent");
        Prime31.Utils.logObject(scores);
    }

    #endregion


}
