using System.IO;
using Xunit;

// Job 1: launch, settings, runs, intro with version tag, the on-screen log.
public class LaunchTests
{
    [Fact]
    public void FirstLaunchShowsStartupThenIntroAndSavesSettings()
    {
        using Session s = new Session();
        string first = s.Screen();
        Assert.Equal("Startup", Session.Shown(first, "DialogStartup/Title"));
        Assert.Null(Session.Shown(first, "DialogIntro/VersionTag"));
        s.Do("tap DialogStartupContinue", "wait 1");
        string intro = s.Screen();
        string all = s.End();
        Assert.Null(Session.Shown(intro, "DialogStartup/Title"));
        Assert.Equal("1.1", Session.Shown(intro, "DialogIntro/VersionTag"));
        string[] log = Session.AllShown(intro, "Log/Lines/LogLine(Clone)");
        Assert.Equal(3, log.Length);
        Assert.Equal("App data saved.", log[2]);
        Assert.Contains("First run.", all);
        Assert.DoesNotContain("Exception", all);
        Assert.True(File.Exists(Path.Combine(s.Data, "set1")));
        Assert.True(File.Exists(Path.Combine(s.Data, "csa1")));
    }
}
