/*
 * Checks the shop pages through a separate process: turning flies into berries, a purchase with no
 * payment, back buttons and Escape. StoreTests instead run the game through InProcess, whose calls
 * set how the billing class answers before Run plays the commands. Those tests cut the output at
 * each "screen:\n" marker to read a given screen.
 */
using System.Linq;
using Xunit;

// The shop's index, flies and berries pages, their back buttons and Escape.
public class ShopTests
{
    [Fact]
    public void FliesTurnIntoBerriesAndUnpaidPacksChangeNothing()
    {
        using Session s = new Session(Session.Played(x => { x.BerriesAmount = 3; x.FliesAmount = 25; }));
        s.Do("tap DialogStartupContinue", "wait 1", "tap ButtonShop", "wait 0.3");
        string index = s.Screen();
        Assert.Equal("25", Session.Shown(index, "DialogShopIndex/FliesCounter"));
        Assert.Equal("3", Session.Shown(index, "DialogShopCommon/BerriesCounter"));

        s.Do("tap ButtonFlies", "wait 0.3", "tap ButtonConvertFlies", "wait 0.3");
        string converted = s.Screen();
        Assert.Equal("5", Session.Shown(converted, "DialogShopFlies/FliesCounter"));
        Assert.Equal("5", Session.Shown(converted, "DialogShopCommon/BerriesCounter"));
        Assert.Equal("5", Session.Shown(converted, "DialogHUD/FliesText"));
        Assert.Contains("<FliesAmount>5</FliesAmount>", s.Settings());
        Assert.Contains("<BerriesAmount>5</BerriesAmount>", s.Settings());
        // With only 5 flies, converting again must leave the count unchanged.
        s.Do("tap ButtonConvertFlies", "wait 0.3");
        Assert.Equal("5", Session.Shown(s.Screen(), "DialogShopIndex/FliesCounter"));

        // No wait before the screen, so the store-connecting page is caught while it shows.
        s.Do("tap ButtonBerries");
        Assert.Equal("Connecting to the store", Session.Shown(s.Screen(), "DialogShopInitialize/Title"));
        s.Do("wait 0.3", "tap ButtonBuyBerriesPackage1", "wait 0.3");
        string packs = s.Screen();
        // With no test call enabling payment, the pack purchase fails and the berries stay at 5.
        Assert.Contains("Purchase failed [1] (shop.berries.pack1)", s.Output);
        Assert.Equal("5", Session.Shown(packs, "DialogShopCommon/BerriesCounter"));
        Assert.Equal("ButtonBuyBerriesPackage4", Session.Shown(packs, "DialogShopBerries/ButtonBuyBerriesPackage4"));

        // Escape on the boosters page returns to the shop index, not to the intro.
        s.Do("tap ButtonBerriesBack", "wait 0.3", "tap ButtonBoosters", "wait 0.3", "key Escape", "wait 0.3");
        Assert.Equal("ButtonBoosters", Session.Shown(s.Screen(), "DialogShopIndex/ButtonBoosters"));
        s.Do("tap ButtonShopReturn", "wait 0.3");
        string intro = s.Screen();
        Assert.Equal("ButtonPlay", Session.Shown(intro, "IntroSide/ButtonPlay"));
        Assert.Null(Session.Shown(intro, "DialogShopCommon/BerriesCounter"));
        // Escape on the index closes the whole shop.
        s.Do("tap ButtonShop", "wait 0.3", "key Escape", "wait 0.3");
        Assert.Null(Session.Shown(s.Screen(), "DialogShopIndex/ButtonBoosters"));
        Assert.DoesNotContain("Exception", s.End());
    }
}

// The shop's billing: only a test's own call makes the billing stand-in pay, or refuse billing.
[Collection("InProcess")]
public class StoreTests
{
    /// <summary>
    /// Takes the text after the last marker, which is the final screen printed.
    /// </summary>
    static string LastScreen(InProcess game) { return game.Output.Split("screen:\n").Last(); }

    [Fact]
    public void APaidPackAddsItsBerriesAndSavesThem()
    {
        using InProcess game = new InProcess();
        // Payment must be enabled before Run. The paid pack then takes 2 berries to 77 on screen
        // and in the saved file.
        game.Call("GoogleIAB", "setPaysForTests", true);
        string data = Session.Played(x => x.BerriesAmount = 2);
        game.Run(data, "tap DialogStartupContinue", "wait 1", "tap ButtonShop", "wait 0.3", "tap ButtonBerries", "wait 0.3",
            "tap ButtonBuyBerriesPackage1", "wait 0.5", "screen");
        string screen = LastScreen(game);
        Assert.Contains("Purchase succeeded [1] (shop.berries.pack1)", game.Output);
        Assert.Equal("77", Session.Shown(screen, "DialogShopCommon/BerriesCounter"));
        Assert.Equal("77", Session.Shown(screen, "DialogHUD/BerriesText"));
        Assert.Contains("<BerriesAmount>77</BerriesAmount>", Session.SettingsIn(data));
        Assert.DoesNotContain("Exception", game.Output);
    }

    [Fact]
    public void WithoutBillingTheErrorPageShowsAfterTheTimeout()
    {
        using InProcess game = new InProcess();
        // With billing refused, the first screen still shows the connecting page. Back returns to
        // the index, and reopening the page with a 16-second wait reaches the error page. Element
        // 0 of the split is the output before the first screen.
        game.Call("GoogleIAB", "setBillingSupportedForTests", false);
        game.Run(Session.Played(), "tap DialogStartupContinue", "wait 1", "tap ButtonShop", "wait 0.3", "tap ButtonBerries", "wait 1",
            "screen", "tap ButtonInitializeBack", "wait 0.3", "screen", "tap ButtonBerries", "wait 16", "screen");
        string[] screens = game.Output.Split("screen:\n");
        Assert.Equal("Connecting to the store", Session.Shown(screens[1], "DialogShopInitialize/Title"));
        Assert.Equal("ButtonBerries", Session.Shown(screens[2], "DialogShopIndex/ButtonBerries"));
        Assert.Equal("The store is not available", Session.Shown(screens[3], "DialogShopBerriesError/Title"));
        Assert.Contains("billingNotSupportedEvent", game.Output);
    }
}
