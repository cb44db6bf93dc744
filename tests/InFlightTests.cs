using System.Text.RegularExpressions;
using Xunit;

// What the bird eats in flight (Easy brings a berry, a fly and each bug with every column,
// the lifeforms at the height the bird keeps to).
public class InFlightTests
{
    [Fact]
    public void BerriesCrownFliesAndBugsAreCounted()
    {
        using Session s = new Session(Session.Played(x => x.HiScoreEasy = 1));
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlayEasy", "wait 1", "tap 400 60");
        s.Fly(7);
        string screen = s.Fly(12, awaited: "Sound: BerryConsumed");
        Assert.NotNull(Session.Position(screen, "Body/BodySprite"));
        Assert.Equal("Crown", Session.Shown(screen, "Body/Crown"));
        Assert.Equal(1, s.Count("Sound: CrownBonusConsumed"));
        string outro = s.Do("wait 4").Screen(); // the counts once the flight is over, and saved
        int berries = s.Count("Sound: BerryConsumed");
        Assert.True(berries >= 1);
        Assert.Equal(berries.ToString(), Session.Shown(outro, "DialogHUD/BerriesText"));
        int eaten = int.Parse(Session.Shown(outro, "DialogHUD/FliesText"));
        Assert.True(eaten >= 1);
        foreach (string booster in new[] { "SpeedUp", "Magnet", "Shield", "Surprise" })
        {
            int boosters = int.Parse(Regex.Match(s.Settings(), "<Booster" + booster + "Amount>(\\d+)<").Groups[1].Value);
            Assert.True(boosters >= 1);
            eaten += boosters;
        }
        Assert.Equal(s.Count("Sound: LifeformDevoured"), eaten);
        Assert.DoesNotContain("Exception", s.End());
    }
}
