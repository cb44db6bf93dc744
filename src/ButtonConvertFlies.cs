/// <summary>
/// Converts flies to berries by integer division: at a rate of 10, 47 flies add 4 berries and
/// remove 40 flies, leaving 7. Below one rate unit it only hides the flies page; after a conversion
/// it refreshes the counters and saves.
/// </summary>
public class ButtonConvertFlies : GUIButton
{
    protected override void action()
    {
        int convertionResult = GSceneGame.fliesAmount() / App.FliesConversionRate;
        if (convertionResult > 0)
        {
            GSceneGame.addBerries(convertionResult);
            GSceneGame.addFlies(-(convertionResult * App.FliesConversionRate));
            GSceneGame.obj.dialogShopCommon.flashBerriesCount();
            GSceneGame.obj.dialogShopFlies.updateUI();
            GSceneGame.obj.dialogShopIndex.updateUI();
            GSceneGame.obj.dialogShopCommon.updateUI();
            
            App.saveSettings();
        }
        else
        {
            GSceneGame.obj.dialogShopFlies.hide();
        }
    }
}
