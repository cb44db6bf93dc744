/*
 * A shop button bound to one booster: subclasses supply booster(), a click makes it the boosters
 * shop's active booster, and that shop calls activateBooster and updateUI to frame the choice and
 * show the owned count.
 */
using UnityEngine;

public class ButtonBoosterSelector : GUIButton
{
//   Inspector
//---------------------------------------------------
    public GameObject FrameActive;
    public TextMesh TextCount;
    
    protected override void action()
    {
        GSceneGame.obj.dialogShopBoosters.setActiveBooster(booster());
    }

    public void activateBooster(bool doActivate)
    {
      FrameActive.SetActive(doActivate);
    }

    public virtual Booster booster()
    {
        return null;
    }
    
    public void updateUI()
    {
        // The base booster() returns null, so a plain selector shows 0.
        if (booster() != null)
            TextCount.text = "" + booster().amount();
        else
            TextCount.text = "0";
    }
    
    public void flashBoosterCount()
    {
        TextCount.animation.Play();
    }
}
