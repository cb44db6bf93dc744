/*
 * Starts a played-before normal round and checks pausing. The bird's pixel position must not
 * change while paused, and resuming by Escape or by button continues the flight. Restart and home
 * are then checked from the pause menu, with home also tried while the score still rolls.
 */
using Xunit;

// Pause, resume (button or Escape), restart and home.
public class PauseTests
{
    [Fact]
    public void PauseFreezesTheFlightUntilResumedAndLeadsToRestartOrHome()
    {
        using Session s = new Session(Session.Played());
        // ButtonPlay starts normal mode, so only the normal resume button may show.
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonPlay", "wait 1", "tap 400 60", "wait 0.3", "tap ButtonPause", "wait 0.5");
        string paused = s.Screen();
        Assert.Equal("ButtonResumeNormal", Session.Shown(paused, "ResumeGroup/ButtonResumeNormal"));
        Assert.Null(Session.Shown(paused, "ResumeGroup/ButtonResumeEasy"));
        Assert.Null(Session.Shown(paused, "HUD/ButtonPause"));
        s.Do("wait 1");
        // An unchanged position after a second of pause shows the flight is frozen.
        Assert.Equal(Session.Position(paused, "Body/BodySprite"), Session.Position(s.Screen(), "Body/BodySprite"));

        s.Do("key Escape", "wait 0.1");
        string resumed = s.Screen();
        Assert.Null(Session.Shown(resumed, "ResumeGroup/ButtonResumeNormal"));
        // A smaller second coordinate means the bird is lower, the same reading Fly uses when
        // deciding to tap. So the flight moved again after Escape.
        Assert.True(Session.Position(resumed, "Body/BodySprite")[1] < Session.Position(paused, "Body/BodySprite")[1]);

        // Flying half a second keeps the bird aloft before the next pause.
        s.Fly(0.5f);
        s.Do("tap ButtonPause", "wait 0.3", "tap ButtonResumeNormal", "wait 0.3");
        string byButton = s.Screen();
        Assert.Null(Session.Shown(byButton, "ResumeGroup/ButtonResumeNormal"));
        Assert.Equal("ButtonPause", Session.Shown(byButton, "HUD/ButtonPause"));

        s.Do("tap ButtonPause", "wait 0.3", "tap ButtonPauseRestart", "wait 1.5");
        string restarted = s.Screen();
        Assert.Equal("ModeTagNormal", Session.Shown(restarted, "DialogReady/ModeTagsGroup/ModeTagNormal"));
        // After restart, the body is absent until the next tap starts the flight.
        Assert.Null(Session.Shown(restarted, "Flappy(Clone)/Body/BodySprite"));

        s.Do("tap 400 60", "wait 0.3", "tap ButtonPause", "wait 0.3", "tap ButtonPauseHome", "wait 1.5");
        Assert.Equal("1.1", Session.Shown(s.Screen(), "DialogIntro/VersionTag"));

        // Home while the score still rolls: the intro's counter stays blank.
        s.Do("tap ButtonPlayEasy", "wait 1", "tap 400 60", "wait 0.3").Fly(8, 400, "Sound: ColumnsPass");
        // Home is taken right after the pause, while the score counter can still be rolling.
        s.Do("tap ButtonPause", "wait 0.25", "tap ButtonPauseHome", "wait 1.5");
        string home = s.Screen();
        Assert.Equal("1.1", Session.Shown(home, "DialogIntro/VersionTag"));
        Assert.Equal("", Session.Counter(home, "DialogHUD/Counter"));
        Assert.DoesNotContain("Exception", s.End());
    }
}
