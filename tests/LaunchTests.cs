/*
 * Checks start-up in three cases. The first launch shows its dialogs, on-screen log and data
 * files. An old XML settings file is moved into the current store and the run counter carries on.
 * Stored settings that were changed by hand are replaced by defaults.
 */
using System.IO;
using System.Xml.Serialization;
using Xunit;

// Launch, settings, runs, intro with version tag, the on-screen log.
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

    [Fact]
    public void OldXmlSettingsAreMigratedThenReadBackAndRunsCounted()
    {
        string data = Session.NewDataFolder();
        // Writes settings as a plain XML file with AppRun 3; each launch then adds one run, giving
        // 4 and then 5.
        using (StreamWriter old = new StreamWriter(Path.Combine(data, "settings.xml")))
            new XmlSerializer(typeof(App.XSettings)).Serialize(old, new App.XSettings { BerriesAmount = 42, AppRun = 3, IntroductionPlayed = true });
        using Session s = new Session(data);
        Assert.Equal("42", Session.Shown(s.Screen(), "DialogHUD/BerriesText"));
        Assert.Contains("Migrated from settings version 0", s.End());
        // Migration removes the old file, so the second launch reads the current store and reports
        // version 1.
        Assert.False(File.Exists(Path.Combine(data, "settings.xml")));
        Assert.Contains("<AppRun>4</AppRun>", Session.SettingsIn(data));
        using Session again = new Session(data);
        Assert.Equal("42", Session.Shown(again.Screen(), "DialogHUD/BerriesText"));
        Assert.Contains("Loaded settings version 1", again.End());
        Assert.Contains("<AppRun>5</AppRun>", Session.SettingsIn(data));
    }

    [Fact]
    public void AnEditedSettingsFileFailsItsChecksumAndDefaultsAreUsed()
    {
        string data = Session.Played(x => x.BerriesAmount = 50);
        string file = Path.Combine(data, "set1");
        // set1 holds Base64-encoded XML. Changing 50 berries to 500 and re-encoding keeps the file
        // readable but makes its checksum fail.
        string xml = com.crypto.decodeStringBase64(File.ReadAllText(file)).Replace("<BerriesAmount>50<", "<BerriesAmount>500<");
        File.WriteAllText(file, com.crypto.encodeStringBase64(xml));
        using Session s = new Session(data);
        Assert.Contains("Checksum error", s.End());
        // The rejected settings are replaced by defaults: no berries, and AppRun counted as 1.
        Assert.Contains("<BerriesAmount>0</BerriesAmount>", s.Settings());
        Assert.Contains("<AppRun>1</AppRun>", s.Settings());
    }
}
