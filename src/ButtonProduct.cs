/*
 * Store purchase button: product() names the item, a click buys it through Store.purchase, and
 * updateUI copies its price text into the tag.
 */
using UnityEngine;

public class ButtonProduct : GUIButton
{
//   Inspector
//---------------------------------------------------
    public TextMesh PriceTag;
    
    protected override void action()
    {
        Store.purchase(product());
    }
    
    protected virtual Product product()
    {return null;}
    
    public void updateUI()
    {
        // The base product() returns null, so a plain ButtonProduct or a missing tag leaves the
        // text unchanged.
        if (product() != null && PriceTag != null)
            PriceTag.text = product().Price;
    }
}
