/*
 * Plays flights until the bird falls and checks the outro: the two rebirths and their berry costs,
 * then restart and home. A second test checks that a berry count too low for rebirth offers the
 * shop and returns to the outro.
 */
using Xunit;

// The outro's restart, home, and rebirth for 5 then 15 berries; too few berries lead to the shop.
public class OutroTests
{
    [Fact]
    public void RebirthGoesOnFromTheSameScoreForFiveThenFifteenBerries()
    {
        using Session s = new Session(Session.Played(x => x.BerriesAmount = 20));
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlayEasy", "wait 1", "tap 400 60");
        // The awaited text matches either column-pass sound by substring, so flying stops at the
        // first pass. The wait then lets the bird fall and the outro appear.
        s.Fly(15, awaited: "Sound: ColumnsPass");
        s.Do("wait 4");
        string outro = s.Screen();
        string score = Session.Counter(outro, "DialogOutro/CounterCurrent");
        // Each pass prints one of two sounds, so their summed counts give the score.
        Assert.Equal((s.Count("Sound: ColumnsPass1") + s.Count("Sound: ColumnsPass2")).ToString(), score);
        Assert.Equal("ButtonRebirth", Session.Shown(outro, "ButtonRebirthGroup/ButtonRebirth"));
        Assert.Null(Session.Shown(outro, "ButtonRebirthGroup/ButtonRebirth2"));

        s.Do("tap ButtonRebirth", "wait 4.5");
        string reborn = s.Screen();
        Assert.Equal("TagReborn", Session.Shown(reborn, "DialogReady/TagReborn"));
        Assert.Equal(score, Session.Counter(reborn, "DialogHUD/Counter"));
        Assert.Equal("15", Session.Shown(reborn, "DialogHUD/BerriesText"));
        // The reborn round goes on from the same score with no column on screen yet.
        Assert.Null(Session.Shown(reborn, "Column(Clone)/Top"));
        Assert.Contains("<BerriesAmount>15</BerriesAmount>", s.Settings());

        s.Do("tap 400 60", "wait 4");
        Assert.Equal("ButtonRebirth2", Session.Shown(s.Screen(), "ButtonRebirthGroup/ButtonRebirth2"));
        s.Do("tap ButtonRebirth2", "wait 4.5");
        Assert.Equal("0", Session.Shown(s.Screen(), "DialogHUD/BerriesText"));
        s.Do("tap 400 60", "wait 4");
        string third = s.Screen();
        // After two rebirths, neither rebirth button nor the no-berries button is offered.
        Assert.Null(Session.Shown(third, "ButtonRebirthGroup/ButtonRebirth"));
        Assert.Null(Session.Shown(third, "ButtonRebirthGroup/ButtonRebirthNoBerries"));

        s.Do("tap ButtonRestart", "wait 1.5");
        string ready = s.Screen();
        Assert.Equal("ModeTagEasy", Session.Shown(ready, "DialogReady/ModeTagsGroup/ModeTagEasy"));
        // Restart starts a fresh easy round, not a reborn one.
        Assert.Null(Session.Shown(ready, "DialogReady/TagReborn"));
        s.Do("tap 400 60", "wait 4", "tap ButtonHome", "wait 1.5");
        Assert.Equal("1.1", Session.Shown(s.Screen(), "DialogIntro/VersionTag"));
        Assert.DoesNotContain("Exception", s.End());
    }

    [Fact]
    public void TooFewBerriesForRebirthLeadToTheBerriesShopAndBack()
    {
        using Session s = new Session(Session.Played(x => x.BerriesAmount = 4));
        // With no flapping after the first tap, the bird falls and the outro shows within the
        // wait.
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlay", "wait 1", "tap 400 60", "wait 4");
        Assert.Null(Session.Shown(s.Screen(), "ButtonRebirthGroup/ButtonRebirth"));
        s.Do("tap ButtonRebirthNoBerries", "wait 1");
        Assert.Equal("ButtonBuyBerriesPackage1", Session.Shown(s.Screen(), "DialogShopBerries/ButtonBuyBerriesPackage1"));
        s.Do("tap ButtonBerriesBack", "wait 1");
        string back = s.Screen();
        Assert.Equal("ButtonRebirthNoBerries", Session.Shown(back, "ButtonRebirthGroup/ButtonRebirthNoBerries"));
        // Back returns to the outro with the shop's shared berry counter hidden.
        Assert.Null(Session.Shown(back, "DialogShopCommon/BerriesCounter"));
        Assert.DoesNotContain("Exception", s.End());
    }
}
