/*
 * Plays whole flights through Session scripts and checks what the HUD, the ready and outro
 * dialogs, the sounds, the saved settings and the score submissions show. The Easy test crashes
 * the bird on purpose, so the shown score can be compared with the column-pass sounds.
 * ColumnSpacing measures how far apart a mode places its columns, so that Normal and Hard can be
 * compared.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A flight in each mode, from ready to the outro; the record kept, saved and submitted.
public class FlightTests
{
    [Fact]
    public void EasyFlightScoresPassedColumnsAndKeepsTheRecord()
    {
        using Session s = new Session();
        s.Do("tap DialogStartupContinue", "wait 1");
        Assert.Null(Session.Shown(s.Screen(), "DialogHUD/HiScoreText"));
        s.Do("tap ButtonPlayEasy", "wait 1");
        string ready = s.Screen();
        Assert.Equal("0", Session.Shown(ready, "DialogHUD/HiScoreText"));
        Assert.Equal("ModeTagEasy", Session.Shown(ready, "DialogReady/ModeTagsGroup/ModeTagEasy"));
        Assert.Null(Session.Shown(ready, "ModeTagNormal"));
        s.Do("tap 400 60");
        string flying = s.Fly(7);
        Assert.Null(Session.Shown(flying, "DialogReady/ModeTagsGroup/ModeTagEasy"));
        Assert.NotNull(Session.Position(flying, "Body/BodySprite"));
        int shown = int.Parse(Session.Counter(flying, "DialogHUD/Counter"));
        // Each passed column plays one of two pass sounds, so the counter can be at most their
        // total; it must also be at least 1 after seven seconds.
        Assert.InRange(shown, 1, s.Count("Sound: ColumnsPass1") + s.Count("Sound: ColumnsPass2"));

        s.Fly(8, 600, "Sound: ObstacleHit");
        s.Do("wait 4");
        string outro = s.Screen();
        // The hit sound must be followed directly by the death tune; carriage returns are removed
        // so the check holds with either line ending.
        Assert.Contains("Sound: ObstacleHit\nSound: DeathTune", s.Output.Replace("\r", ""));
        string score = (s.Count("Sound: ColumnsPass1") + s.Count("Sound: ColumnsPass2")).ToString();
        Assert.Equal(score, Session.Counter(outro, "DialogOutro/CounterCurrent"));
        Assert.Equal("HiScore", Session.Shown(outro, "DialogOutro/HiScore"));
        Assert.Null(Session.Shown(outro, "SignsGroup/SignEqual"));
        Assert.Equal("ModeTagEasy", Session.Shown(outro, "DialogOutro/ModeTagsGroup/ModeTagEasy"));
        Assert.Equal("1", Session.Shown(outro, "FlightOverTag/FlightNumber"));
        string all = s.End();
        Assert.Contains("<HiScoreEasy>" + score + "</HiScoreEasy>", s.Settings());
        Assert.Contains("<FlightNumber>1</FlightNumber>", s.Settings());
        // Multiline anchors count only lines that are exactly the event name, so this requires
        // four successful submissions.
        Assert.Equal(4, Regex.Matches(all, "^submitScoreSucceededEvent$", RegexOptions.Multiline).Count);
        Assert.Contains("leaderboardId: leaderboard.easy\n  score: " + score, all);
        Assert.DoesNotContain("Exception", all);
    }

    // The space between the first two columns' middles (between their halves) once both are on the
    // screen, the bird kept up meanwhile: a mode's speed and interval set it.
    static int ColumnSpacing(Session s)
    {
        // Nine taps 0.2 s apart keep the bird up for 1.8 s while columns come onto the screen.
        for (int i = 0; i < 9; i++) s.Do("tap 400 60", "wait 0.2");
        string screen = s.Screen();
        // Tops and bottoms are paired in the order they are listed, each pair giving its middle x
        // with integer division: a top at 100 and a bottom at 104 give 102. Sorting makes the
        // first two values the leftmost columns.
        int[] middles = Session.Positions(screen, "Top").Zip(Session.Positions(screen, "Bottom"), (top, bottom) => (top[0] + bottom[0]) / 2).Order().ToArray();
        return middles[1] - middles[0];
    }

    [Fact]
    public void NormalAndHardApplyTheirModes()
    {
        using Session s = new Session(Session.Played());
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlay", "wait 1");
        Assert.Equal("ModeTagNormal", Session.Shown(s.Screen(), "DialogReady/ModeTagsGroup/ModeTagNormal"));
        int normalSpacing = ColumnSpacing(s);
        s.Do("wait 4");
        string normal = s.Screen();
        Assert.Equal("ModeTagNormal", Session.Shown(normal, "DialogOutro/ModeTagsGroup/ModeTagNormal"));
        Assert.Equal("SignEqual", Session.Shown(normal, "SignsGroup/SignEqual"));
        Assert.Equal("1", Session.Shown(normal, "FlightOverTag/FlightNumber"));
        s.Do("tap ButtonHome", "wait 2", "tap ButtonPlayHard", "wait 1");
        Assert.Equal("ModeTagHard", Session.Shown(s.Screen(), "DialogReady/ModeTagsGroup/ModeTagHard"));
        // Hard must place its columns 24 to 40 closer together than Normal.
        Assert.InRange(ColumnSpacing(s), normalSpacing - 40, normalSpacing - 24);
        s.Do("wait 4");
        string hard = s.Screen();
        Assert.Equal("ModeTagHard", Session.Shown(hard, "DialogOutro/ModeTagsGroup/ModeTagHard"));
        Assert.Null(Session.Shown(hard, "ModeTagNormal"));
        Assert.Equal("2", Session.Shown(hard, "FlightOverTag/FlightNumber"));
        Assert.DoesNotContain("Exception", s.End());
    }
}
