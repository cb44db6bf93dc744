/*
 * Walks a fresh data folder through the first-run introduction: the hint and play side, the shop's
 * free berries and free flies, and the go dialog, then relaunches to see the introduction is not
 * shown again.
 */
using Xunit;

// The first-run introduction through the shop, with its free berries and flies.
public class IntroductionTests
{
    [Fact]
    public void FirstRunPlaysTheIntroductionOnce()
    {
        string data = Session.NewDataFolder();
        using Session s = new Session(data);
        // Escape on the introduction neither skips it nor quits the app: the hint still shows, and
        // no Application.Quit line appears at the end.
        s.Do("tap DialogStartupContinue", "wait 1", "key Escape", "wait 0.3");
        string intro = s.Screen();
        Assert.Equal("Introduction", Session.Shown(intro, "GroupUI/Hint"));
        Assert.Equal("ButtonPlay", Session.Shown(intro, "IntroSide/ButtonPlay"));
        s.Do("tap ButtonShop", "wait 0.3", "tap ButtonBerries", "wait 0.3");
        Assert.Equal("ButtonGetFreeBerries", Session.Shown(s.Screen(), "DialogShopFreeBerries/ButtonGetFreeBerries"));
        s.Do("tap ButtonGetFreeBerries", "wait 0.3");
        string index = s.Screen();
        Assert.Equal("5", Session.Shown(index, "DialogShopCommon/BerriesCounter"));
        Assert.Equal("ButtonFlies", Session.Shown(index, "DialogShopIndex/ButtonFlies"));
        s.Do("tap ButtonFlies", "wait 0.3", "tap ButtonGetFreeFlies", "wait 0.3");
        Assert.Equal("ButtonGo", Session.Shown(s.Screen(), "DialogGo/ButtonGo"));
        Assert.Contains("<IntroductionPlayed>true</IntroductionPlayed>", s.Settings());
        // The free gifts leave 5 berries and 8 flies, and the introduction is saved as played
        // before Go is tapped.
        Assert.Contains("<FliesAmount>8</FliesAmount>", s.Settings());
        Assert.Contains("<BerriesAmount>5</BerriesAmount>", s.Settings());
        s.Do("tap ButtonGo", "wait 0.3");
        string after = s.Screen();
        Assert.Equal("ButtonPlay", Session.Shown(after, "IntroSide/ButtonPlay"));
        Assert.Null(Session.Shown(after, "GroupUI/Hint"));
        string all = s.End();
        Assert.DoesNotContain("Application.Quit", all);
        Assert.DoesNotContain("Exception", all);
        using Session again = new Session(data);
        // A relaunch on the same folder shows no hint, so the saved flag holds.
        again.Do("tap DialogStartupContinue", "wait 1");
        Assert.Null(Session.Shown(again.Screen(), "GroupUI/Hint"));
    }
}
