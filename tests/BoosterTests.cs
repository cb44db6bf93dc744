/*
 * Runs the game through Session scripts of taps and waits, then checks the booster panel, each
 * booster in flight and the shop's boosters page. It reads named objects from printed screens,
 * sound and log lines from the output, and the saved settings. Each test seeds its booster and
 * berry counts through Session.Played, so every count it asserts starts from a known value.
 */
using System.Linq;
using Xunit;

// The booster panel in flight and each booster; the shop's boosters page.
public class BoosterTests
{
    /// <summary>
    /// Seeds the data, dismisses the startup dialog, picks Easy, taps past the ready dialog and
    /// flies one second, so callers begin mid-flight with the panel closed.
    /// </summary>
    static Session Flying(System.Action<App.XSettings> boosters)
    {
        Session s = new Session(Session.Played(boosters));
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlayEasy", "wait 1", "tap 400 60");
        s.Fly(1);
        return s;
    }

    // How far the cities scrolled between two screens (a city moves less than the space between two).
    static int CitiesMoved(string before, string after)
    {
        int[][] was = Session.Positions(before, "Cities/City(Clone)"), now = Session.Positions(after, "Cities/City(Clone)");
        // Pairs every city before with every city after and keeps the smallest positive x drop.
        // With cities at 100 and 300 becoming 95 and 295, the drops are 5, -195, 205 and 5, so the
        // result is 5. If no city moved left, Min throws on the empty sequence.
        return was.SelectMany(b => now.Select(a => b[0] - a[0])).Where(d => d > 0).Min();
    }

    /// <summary>
    /// Taps at 60 60 open and close the panel. While it is open the cities drift by only 1 to 6 in
    /// half a second, which shows the game running slowed.
    /// </summary>
    [Fact]
    public void PanelSlowsTheGameAndTheShieldTakesAHit()
    {
        using Session s = Flying(x => x.BoosterShieldAmount = 2);
        Assert.Null(Session.Shown(s.Screen(), "ButtonsGroup/ButtonBoosterLifeformShieldBug"));
        s.Do("tap 60 60", "wait 0.3");
        string open = s.Screen();
        s.Do("wait 0.5");
        Assert.InRange(CitiesMoved(open, s.Screen()), 1, 6);
        Assert.Equal("2", Session.Shown(open, "ButtonBoosterLifeformShieldBug/Count"));
        s.Do("tap 60 60", "wait 0.05");
        Assert.Null(Session.Shown(s.Screen(), "ButtonsGroup/ButtonBoosterLifeformShieldBug"));
        s.Fly(0.5f);

        // Activating shows the three-ring shield and spends one booster, so 2 becomes 1; pressing
        // again while it runs is refused.
        string shielded = s.Do("tap 60 60", "wait 0.3", "tap ButtonBoosterLifeformShieldBug").Fly(0.3f);
        Assert.Contains("* activating: BoosterShield", s.Output);
        Assert.Equal("ShieldRing3", Session.Shown(shielded, "Body/ShieldRing3"));
        Assert.Equal("1", Session.Shown(s.Do("tap 60 60", "wait 0.3").Screen(), "ButtonBoosterLifeformShieldBug/Count"));
        s.Do("tap ButtonBoosterLifeformShieldBug").Fly(0.3f);
        Assert.Contains("Booster 'BoosterShield' is already active!", s.Output);

        // A single obstacle hit costs a ring instead of the bird: the hit sound is heard once, the
        // body is still drawn 1.5 s later, and ring 3 gives way to ring 2.
        string hit = s.Fly(8, 560, "Sound: ObstacleHit");
        hit = s.Fly(1.5f);
        Assert.Equal(1, s.Count("Sound: ObstacleHit"));
        Assert.NotNull(Session.Position(hit, "Body/BodySprite"));
        Assert.Equal("ShieldRing2", Session.Shown(hit, "Body/ShieldRing2"));
        Assert.Null(Session.Shown(hit, "Body/ShieldRing3"));
        Assert.DoesNotContain("Exception", s.End());
    }

    /// <summary>
    /// With the panel hidden, taps at 210 770 and on the shield button do nothing, both on the
    /// intro and under the pause: nothing is activated and the saved amount stays 1.
    /// </summary>
    [Fact]
    public void TheHiddenPanelTakesNoTapsOnTheIntroOrUnderThePause()
    {
        using Session s = new Session(Session.Played(x => x.BoosterShieldAmount = 1));
        s.Do("tap DialogStartupContinue", "wait 1", "tap 210 770", "wait 0.3", "tap ButtonBoosterLifeformShieldBug", "wait 0.3");
        Assert.Null(Session.Shown(s.Screen(), "ButtonsGroup/ButtonBoosterLifeformShieldBug"));
        s.Do("tap ButtonPlayEasy", "wait 1", "tap 400 60", "wait 0.3", "tap ButtonPause", "wait 0.5", "tap 210 770", "wait 0.3");
        string paused = s.Screen();
        Assert.Equal("ButtonResumeEasy", Session.Shown(paused, "ResumeGroup/ButtonResumeEasy"));
        Assert.Null(Session.Shown(paused, "ButtonsGroup/ButtonBoosterLifeformShieldBug"));
        string all = s.End();
        Assert.DoesNotContain("activating", all);
        Assert.Contains("<BoosterShieldAmount>1</BoosterShieldAmount>", s.Settings());
        Assert.DoesNotContain("Exception", all);
    }

    [Fact]
    public void MagnetSpeedUpAndSurpriseRunFromThePanel()
    {
        using Session s = Flying(x => { x.BoosterMagnetAmount = 1; x.BoosterSpeedUpAmount = 1; x.BoosterSurpriseAmount = 1; });
        // Spending the only magnet shows its wave and switches its button to the empty image; the
        // shield was never seeded, so it has none to give.
        string magnet = s.Do("tap 60 60", "wait 0.3", "tap ButtonBoosterLifeformMagnetBug").Fly(0.5f);
        Assert.Contains("* activating: BoosterMagnet", s.Output);
        Assert.Equal("Wave", Session.Shown(magnet, "AttractionField/Wave0"));
        Assert.Equal("MagnetEmpty", Session.Shown(s.Do("tap 60 60", "wait 0.3").Screen(), "ButtonsGroup/ButtonBoosterLifeformMagnetBug"));
        s.Do("tap ButtonBoosterLifeformShieldBug").Fly(0.3f);
        Assert.Contains("Not enough boosters", s.Output);

        string before = s.Do("tap 60 60", "wait 0.3", "tap ButtonBoosterLifeformSpeedBug").Fly(1.5f);
        Assert.Contains("* activating: BoosterSpeedUp", s.Output);
        // Measured after 1.5 s so that the speed-up is in effect: 80 to 110 in half a second, far
        // beyond the 1 to 6 seen with the panel open.
        string after = s.Fly(0.5f);
        Assert.InRange(CitiesMoved(before, after), 80, 110);

        s.Do("tap 60 60", "wait 0.3", "tap ButtonBoosterLifeformSurpriseBug").Fly(0.3f);
        Assert.Contains("* activating: BoosterSurprise", s.Output);
        Assert.Contains("Booster BoosterSurprise cancelled the activation", s.Output);
        Assert.DoesNotContain("Exception", s.End());
    }

    [Fact]
    public void BoostersAreBoughtWithBerriesAndKeptAcrossLaunches()
    {
        string data = Session.Played(x => x.BerriesAmount = 8);
        using Session s = new Session(data);
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonShop", "wait 0.3", "tap ButtonBoosters", "wait 0.3");
        string page = s.Screen();
        Assert.Equal("SPEEDUP", Session.Shown(page, "BoosterTitle"));
        // Speed-up is the page's default and costs 7. Buying after selecting Surprise takes 8
        // berries to 7, so Surprise costs 1, and the purchase is saved at once.
        Assert.Equal("7", Session.Shown(page, "BoosterPrice"));
        s.Do("tap ButtonBoosterSelectorSurprise", "wait 0.1", "tap ButtonBuyBoosters", "wait 0.1");
        string bought = s.Screen();
        Assert.Equal("SURPRISE", Session.Shown(bought, "BoosterTitle"));
        Assert.Equal("Frame", Session.Shown(bought, "ButtonBoosterSelectorSurprise/FrameActive"));
        Assert.Null(Session.Shown(bought, "ButtonBoosterSelectorSpeedUp/FrameActive"));
        Assert.Equal("1", Session.Shown(bought, "ButtonBoosterSelectorSurprise/TextCount"));
        Assert.Equal("7", Session.Shown(bought, "DialogShopCommon/BerriesCounter"));
        Assert.Contains("<BoosterSurpriseAmount>1</BoosterSurpriseAmount>", s.Settings());

        // Speed-up then takes the last 7 berries, leaving 0, so the Shield purchase opens the
        // not-enough-berries dialog.
        s.Do("tap ButtonBoosterSelectorSpeedUp", "wait 0.1", "tap ButtonBuyBoosters", "wait 0.1", "tap ButtonBoosterSelectorShield", "wait 0.1", "tap ButtonBuyBoosters", "wait 0.3");
        Assert.Equal("Not enough berries", Session.Shown(s.Screen(), "DialogShopNoBerries/Title"));
        s.Do("tap ButtonBuyBerries", "wait 0.5");
        Assert.Equal("ButtonBuyBerriesPackage1", Session.Shown(s.Screen(), "ButtonBuyBerriesPackage1"));
        s.Do("tap ButtonBerriesBack", "wait 0.3", "tap ButtonBuyBoosters", "wait 0.3", "tap ButtonNoBerriesBack", "wait 0.3");
        string back = s.Screen();
        Assert.Equal("SHIELD", Session.Shown(back, "BoosterTitle"));
        Assert.Equal("1", Session.Shown(back, "ButtonBoosterSelectorSpeedUp/TextCount"));
        Assert.Equal("0", Session.Shown(back, "DialogShopCommon/BerriesCounter"));
        Assert.DoesNotContain("Exception", s.End());
        using Session again = new Session(data);
        // A second launch on the same data folder still shows both bought boosters, so the
        // purchases were written to storage.
        again.Do("tap DialogStartupContinue", "wait 1", "tap ButtonShop", "wait 0.3", "tap ButtonBoosters", "wait 0.3");
        string relaunched = again.Screen();
        Assert.Equal("1", Session.Shown(relaunched, "ButtonBoosterSelectorSurprise/TextCount"));
        Assert.Equal("1", Session.Shown(relaunched, "ButtonBoosterSelectorSpeedUp/TextCount"));
    }
}
