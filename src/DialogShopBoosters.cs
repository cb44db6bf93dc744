/*
 * Booster shop page. It holds the selected booster, starting with speed-up, and updateUI writes
 * that booster's upper-cased name and price, frames the matching selector and refreshes every
 * selector's count. A selector click calls setActiveBooster, which re-renders. The buy button
 * reads activeBooster and, after updateUI, activeBoosterSelector.
 */
using UnityEngine;

public class DialogShopBoosters : DialogShop
{
//   Inspector
//---------------------------------------------------
    public DialogShopNoBerries dialogNoBerries;
    
    public ButtonBoosterSelector[] boosters;
    
    public TextMesh BoosterTitle;
    public TextMesh BoosterPrice;
    
    private Booster ActiveBooster = GSceneGame.boosters.speedUp;
    /// <summary>
    /// Stays null until updateUI finds a selector whose booster equals ActiveBooster; a null active
    /// booster leaves the previous value in place.
    /// </summary>
    private ButtonBoosterSelector ActiveBoosterSelector = null;

    public override void updateUI()
    {
      // A null booster blanks both texts instead of failing.
      BoosterTitle.text = ActiveBooster == null ? "" : ActiveBooster.name().ToUpper();
      BoosterPrice.text = ActiveBooster == null ? "" : "" + ActiveBooster.price();
      
      if (boosters.Length == 0)
          Debug.LogWarning("Booster selectors length is 0");
        
        foreach (ButtonBoosterSelector bbs in boosters)
        {
            if (ActiveBooster == null)
            {
                bbs.activateBooster(false);
            }
            else
            {
                bbs.activateBooster(ActiveBooster == bbs.booster());
                
                // Assigned on every match, so if several selectors share a booster the last one in
                // the array wins.
                if (ActiveBooster == bbs.booster())
                {
                    ActiveBoosterSelector = bbs;
                    bbs.activateBooster(true);
                }
                else
                {
                    bbs.activateBooster(false);
                }
            }
            
            bbs.updateUI();
        }
    }

    public void showNoBerriesDialog()
    {
        forward(GSceneGame.obj.dialogShopNoBerries);
    }

    public void setActiveBooster(Booster booster)
    {
        ActiveBooster = booster;
        updateUI();
    }
    
    public Booster activeBooster()
    {
      return ActiveBooster;}
    
    public ButtonBoosterSelector activeBoosterSelector()
    {return ActiveBoosterSelector;}
}
