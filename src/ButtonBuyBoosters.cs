/// <summary>
/// Buys one unit of the selected booster: if the price exceeds the berries held it forwards to the
/// no-berries page; otherwise it deducts the price, adds one, and refreshes the boosters page
/// before asking for its selector to flash, so that the selector is set. It then refreshes the
/// header and saves.
/// </summary>
public class ButtonBuyBoosters : GUIButton
{
    protected override void action()
    {
        Booster booster = GSceneGame.obj.dialogShopBoosters.activeBooster();
        if (booster.price() > GSceneGame.berriesAmount())
            GSceneGame.obj.dialogShopBoosters.forward(GSceneGame.obj.dialogShopNoBerries);
        else
        {
            GSceneGame.addBerries(-booster.price());
            booster.add(1);
            
            GSceneGame.obj.dialogShopBoosters.updateUI();
            GSceneGame.obj.dialogShopBoosters.activeBoosterSelector().flashBoosterCount();
            
            GSceneGame.obj.dialogShopCommon.updateUI();
            
            App.saveSettings();
        }
    }
}
