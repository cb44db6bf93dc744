using Xunit;

// Job 3: what the bird eats in flight (Easy brings a berry, a fly and each bug with every column,
// the lifeforms at the height the bird keeps to).
public class InFlightTests
{
    [Fact]
    public void BerriesCrownFliesAndBugsAreCounted()
    {
        using Session s = new Session(Session.Played(x => x.HiScoreEasy = 1));
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlayEasy", "wait 1", "tap 400 60");
        s.Fly(7);
        s.Fly(12, awaited: "Sound: BerryConsumed");
        string screen = s.Do("tap 60 60", "wait 0.3").Screen(); // the booster panel shows the bugs eaten
        Assert.NotNull(Session.Position(screen, "Body/BodySprite"));
        Assert.Equal("Crown", Session.Shown(screen, "Body/Crown"));
        Assert.Equal(1, s.Count("Sound: CrownBonusConsumed"));
        int berries = s.Count("Sound: BerryConsumed");
        Assert.True(berries >= 1);
        Assert.Equal(berries.ToString(), Session.Shown(screen, "DialogHUD/BerriesText"));
        int eaten = int.Parse(Session.Shown(screen, "DialogHUD/FliesText"));
        Assert.True(eaten >= 1);
        foreach (string bug in new[] { "SpeedBug", "MagnetBug", "ShieldBug", "SurpriseBug" })
        {
            int boosters = int.Parse(Session.Shown(screen, "ButtonBoosterLifeform" + bug + "/Count"));
            Assert.True(boosters >= 1);
            eaten += boosters;
        }
        Assert.Equal(s.Count("Sound: LifeformDevoured"), eaten);
        Assert.DoesNotContain("Exception", s.End());
    }
}
