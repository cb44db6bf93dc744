/*
 * Drives the game in a separate process through Session and checks the intro menu: the mode 4
 * unlock, the startup bonus table and its mystery box, the sound toggle, leaderboards and links,
 * Escape handling, and the counter scene. Most tests start from a played-before data folder built
 * by Session.Played, which a delegate can adjust. They send tap, key and wait commands, then match
 * object paths in the printed screen text with Session.Shown or Session.Counter. Saved state is
 * checked by decoding the settings file again. After End, the whole output is searched for quit
 * and exception lines.
 */
using System;
using System.Linq;
using Xunit;

// Mode 4, the startup bonus table and its mystery boxes, sound, leaderboards and links,
// Escape on the intro, and the counter scene.
public class MenuTests
{
    /// <summary>
    /// Dismisses the startup dialog and waits a second, so the intro's buttons can take the
    /// caller's first tap. A null delegate keeps Played's defaults, since Played only invokes it
    /// when present.
    /// </summary>
    static Session Intro(Action<App.XSettings> settings)
    {
        Session s = new Session(Session.Played(settings));
        s.Do("tap DialogStartupContinue", "wait 1");
        return s;
    }

    /// <summary>
    /// 120 berries covers the 100-berry unlock and leaves 120 - 100 = 20, the figure the HUD and
    /// the saved BerriesAmount must show.
    /// </summary>
    [Fact]
    public void Mode4UnlocksForAHundredBerriesAndPlaysTheWhiteBird()
    {
        using Session s = Intro(x => x.BerriesAmount = 120);
        Assert.Equal("Lock", Session.Shown(s.Screen(), "ButtonPlayMode4/ButtonLocked/Lock"));
        s.Do("tap ButtonPlayMode4", "wait 0.3");
        Assert.Equal("ButtonUnlockMode4", Session.Shown(s.Screen(), "DialogConfirmMode4Unlock/ButtonUnlockMode4"));
        // Escape must close the confirm dialog without spending anything, so a second tap is
        // needed to reopen it.
        s.Do("key Escape", "wait 0.3");
        Assert.Null(Session.Shown(s.Screen(), "DialogConfirmMode4Unlock/ButtonUnlockMode4"));
        // The two-second wait lets the unlock run to its end, which the "Unlocking over" line
        // confirms.
        s.Do("tap ButtonPlayMode4", "wait 0.3", "tap ButtonUnlockMode4", "wait 2");
        string unlocked = s.Screen();
        Assert.Equal("20", Session.Shown(unlocked, "DialogHUD/BerriesText"));
        Assert.Null(Session.Shown(unlocked, "ButtonPlayMode4/ButtonLocked/Lock"));
        Assert.Contains("Unlocking over", s.Output);
        Assert.Contains("<Mode4Unlocked>true</Mode4Unlocked>", s.Settings());
        Assert.Contains("<BerriesAmount>20</BerriesAmount>", s.Settings());
        s.Do("tap ButtonPlayMode4", "wait 1");
        string ready = s.Screen();
        Assert.Equal("ModeTagMode4", Session.Shown(ready, "DialogReady/ModeTagsGroup/ModeTagMode4"));
        Assert.Equal("WhiteBird", Session.Shown(ready, "FlappyReadyWhite(Clone)/Body"));
        // A tap starts the flight, and the bird clone must keep the white texture that the ready
        // screen showed.
        s.Do("tap 400 60");
        Assert.Equal("WhiteBird", Session.Shown(s.Screen(), "FlappyWhite(Clone)/Body/BodySprite"));
        string all = s.End();
        // No Escape ever reached the intro, so the game must not have quit.
        Assert.DoesNotContain("Application.Quit", all);
        Assert.DoesNotContain("Exception", all);
    }

    [Fact]
    public void Mode4WithTooFewBerriesOpensTheBerriesShop()
    {
        using Session s = Intro(x => x.BerriesAmount = 99);
        s.Do("tap ButtonPlayMode4", "wait 0.5");
        Assert.Equal("ButtonBuyBerriesPackage1", Session.Shown(s.Screen(), "DialogShopBerries/ButtonBuyBerriesPackage1"));
        s.Do("tap ButtonBerriesBack", "wait 0.3");
        Assert.Equal("ButtonPlayMode4", Session.Shown(s.Screen(), "IntroSide/ButtonPlayMode4"));
        // Leaving the shop through its back button must not unlock the mode.
        Assert.DoesNotContain("<Mode4Unlocked>true", s.Settings());
    }

    [Fact]
    public void PlayingYesterdayUnlocksAnItemThatIsClaimedOnce()
    {
        using Session s = Intro(x => x.LastPlayedTime = DateTime.Now.AddDays(-1));
        string intro = s.Screen();
        Assert.Null(Session.Shown(intro, "StartupBonus0/Image"));
        string table = s.Do("tap ButtonBonuses", "wait 0.3").Screen();
        // The table replaces the intro side, so ButtonPlay disappears while DialogIntro's
        // ButtonBonuses stays.
        Assert.Null(Session.Shown(table, "IntroSide/ButtonPlay"));
        Assert.Equal("ButtonBonuses", Session.Shown(table, "DialogIntro/ButtonBonuses"));
        Assert.Contains("Unlocking items.", s.Output);
        Assert.Equal("BonusUnlocked", Session.Shown(table, "StartupBonus0/Image"));
        Assert.Equal("BonusLocked", Session.Shown(table, "StartupBonus1/Image"));
        // The locked second item is tapped first and only plays its locked sound. The unlocked
        // first item is then tapped twice: the first tap claims it, and the second prints "Item
        // already claimed.".
        s.Do("tap StartupBonus1", "wait 0.1", "tap StartupBonus0", "wait 0.1", "tap StartupBonus0", "wait 0.1");
        string claimed = s.Screen();
        Assert.Equal("BonusClaimed", Session.Shown(claimed, "StartupBonus0/Image"));
        Assert.Equal("1", Session.Shown(claimed, "DialogHUD/BerriesText"));
        Assert.Equal(1, s.Count("Sound: StartupBonusLocked"));
        Assert.Equal(1, s.Count("Sound: StartupBonusClaimed"));
        Assert.Contains("Item already claimed.", s.Output);
        // Carriage returns are stripped so the multiline match works with either line ending. The
        // claimed array must start true, false.
        Assert.Contains("<StartupBonusesClaimed>\n    <boolean>true</boolean>\n    <boolean>false</boolean>", s.Settings().Replace("\r", ""));
        // On the table, Escape flips back to the intro rather than quitting.
        string back = s.Do("key Escape", "wait 0.3").Screen();
        Assert.Equal("ButtonPlay", Session.Shown(back, "IntroSide/ButtonPlay"));
        Assert.Null(Session.Shown(back, "StartupBonus0/Image"));
    }

    // A mystery box spends its whole budget: each item's amount times its price adds up to it, and
    // each amount is added and saved.
    static void AssertBoxSpent(string screen, string settings, string box, int budget)
    {
        // Prices follow the item order. For example, amounts 4, 1, 2, 1, 5 cost 4 + 7 + 4 + 5 + 5
        // = 25, a budget this helper accepts.
        int[] prices = { 1, 7, 2, 5, 1 };
        string[] items = { "Berries", "SpeedUp", "Magnet", "Shield", "Surprise" };
        // int.Parse throws when an item's Amount isn't on screen, which fails the test.
        int[] amounts = items.Select(i => int.Parse(Session.Shown(screen, box + "/MysteryBox" + i + "/Amount"))).ToArray();
        Assert.Equal(budget, amounts.Zip(prices, (a, p) => a * p).Sum());
        // Berries come first. The HUD must equal the box's berry amount alone, so the session is
        // expected to hold no berries before the box.
        Assert.Equal(amounts[0].ToString(), Session.Shown(screen, "DialogHUD/BerriesText"));
        // Boosters start at index 1. Each amount must appear in its saved element, for example
        // "<BoosterShieldAmount>2<".
        for (int i = 1; i < 5; i++)
            Assert.Contains("<Booster" + items[i] + "Amount>" + amounts[i] + "<", settings);
    }

    [Fact]
    public void MysteryBoxSpendsItsBudgetAndTheFullTableResets()
    {
        using Session s = Intro(x => { x.StartupBonusesUnlocked = new[] { true, true, true, true, true, true, true, false, false, false }; x.StartupBonusesClaimed = new[] { true, true, true, true, true, true, false, false, false, false }; });
        s.Do("tap ButtonBonuses", "wait 0.3", "tap StartupBonus6", "wait 0.3");
        string screen = s.Screen();
        AssertBoxSpent(screen, s.Settings(), "DialogMysteryBoxLarge", 25);
        Assert.Equal("ButtonPlay", Session.Shown(screen, "IntroSide/ButtonPlay")); // the claim flips back to the intro
        // Claiming the last unlocked item resets the table, so no true is left in either saved
        // array.
        Assert.DoesNotContain("<boolean>true</boolean>", s.Settings());
        // ButtonEscape closes the box. Reopening the table must then show all seven items locked
        // again.
        string table = s.Do("tap ButtonEscape", "wait 0.3", "tap ButtonBonuses", "wait 0.3").Screen();
        for (int i = 0; i < 7; i++)
            Assert.Equal("BonusLocked", Session.Shown(table, "StartupBonus" + i + "/Image"));
        // The first Escape flips the table back to the intro, and the second, now on the intro,
        // quits.
        s.Do("key Escape", "wait 0.3", "key Escape", "wait 0.3");
        Assert.Contains("Application.Quit", s.End());
    }

    [Fact]
    public void SoundTurnsOffAndOnAndIsSaved()
    {
        using Session s = Intro(null);
        // ButtonRate is tapped after muting to make a click that must not be heard.
        s.Do("tap ButtonSound", "wait 0.1", "tap ButtonRate", "wait 0.1");
        string off = s.Screen();
        Assert.Equal("SoundOff", Session.Shown(off, "ButtonSound/StateOff"));
        Assert.Null(Session.Shown(off, "ButtonSound/StateOn"));
        Assert.Equal(2, s.Count("Sound: ButtonClick")); // continue, and the sound button's own click before it mutes
        Assert.Contains("<SoundEnabled>false</SoundEnabled>", s.Settings());
        using Session again = new Session(s.Data);
        again.Do("tap DialogStartupContinue", "wait 1");
        Assert.Equal("SoundOff", Session.Shown(again.Screen(), "ButtonSound/StateOff"));
        again.Do("tap ButtonSound", "wait 0.1", "tap ButtonRate", "wait 0.1");
        Assert.Equal("SoundOn", Session.Shown(again.Screen(), "ButtonSound/StateOn"));
        // With sound starting off, only one click is heard across these three taps.
        Assert.Equal(1, again.Count("Sound: ButtonClick"));
        Assert.Contains("<SoundEnabled>true</SoundEnabled>", again.Settings());
    }

    [Fact]
    public void LeaderboardsShowTheRecordsAndLinksOpenTheirAddresses()
    {
        using Session s = Intro(x => { x.HiScoreEasy = 3; x.HiScoreNormal = 5; x.HiScoreHard = 7; });
        s.Do("tap ButtonLeaderboards", "wait 0.2", "tap ButtonRate", "wait 0.1", "tap ButtonFacebook", "wait 0.1");
        string all = s.End();
        // Each leaderboard prints its saved record, and mode4 prints 0 because no record was set
        // for it.
        Assert.Contains("Leaderboards:\n  leaderboard.easy: 3\n  leaderboard.hard: 7\n  leaderboard.mode4: 0\n  leaderboard.normal: 5", all.Replace("\r", ""));
        Assert.Contains("OpenURL: market://details?id=", all);
        Assert.Contains("OpenURL: https://www.facebook.com/", all);
    }

    [Fact]
    public void EscapeOnTheIntroQuitsButOnTheBonusTableFlipsBack()
    {
        using Session s = Intro(x => x.BerriesAmount = 100);
        // 100 berries make the mode 4 tap open the confirm dialog, which Escape closes. A further
        // Escape flips the bonus table back, and neither may quit.
        s.Do("tap ButtonPlayMode4", "wait 0.3", "key Escape", "wait 0.3", "tap ButtonBonuses", "wait 0.3", "key Escape", "wait 0.3");
        Assert.DoesNotContain("Application.Quit", s.Output + s.Screen());
        // A third Escape, now on the intro, quits. The screen command after it serves as a probe.
        s.Do("key Escape", "wait 0.3", "screen");
        string all = s.End();
        Assert.Contains("Application.Quit", all);
        // No screen may be printed after the quit line, so the game must stop handling commands
        // once it quits.
        Assert.DoesNotContain("(end of screen)", all.Substring(all.IndexOf("Application.Quit")));
    }

    [Fact]
    public void TheCounterSceneRollsToItsNumbers()
    {
        using Session s = new Session(args: "counter");
        // Each key rolls the counter, and the 1.2-second wait lets the roll settle before reading.
        // Alpha0 leaves every digit blank, so Counter returns "".
        s.Do("key Space", "wait 1.2");
        Assert.Equal("100", Session.Counter(s.Screen(), "SceneEditor/Counter"));
        s.Do("key Alpha1", "wait 1.2");
        Assert.Equal("123", Session.Counter(s.Screen(), "SceneEditor/Counter"));
        s.Do("key Alpha0", "wait 1.2");
        Assert.Equal("", Session.Counter(s.Screen(), "SceneEditor/Counter"));
    }
}
