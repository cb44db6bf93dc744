/*
 * One entry in a mystery box. Amount counts the picks in the current box, and add grants each pick
 * at once. updateUI shows the count and dims the image to EmptyItemAlpha at zero.
 */
using UnityEngine;

public class MysteryBoxBonusItem : MonoBehaviour {
    public TextMesh TextAmount;
    public AnimateColor ImageColor;

    int Amount;
    static readonly float EmptyItemAlpha = 0.1f;

    public virtual int price() {
        return 1;
    }

    /// <summary>
    /// The base grants nothing; subclasses grant berries or boosters.
    /// </summary>
    public virtual void award(int amount) {
    }

    public void add(int amount) {
        Amount += amount;
        award(amount);

        updateUI();
    }

    public void reset() {
        Amount = 0;
        updateUI();
    }

    public int amount() {
        return Amount;
    }

    public void updateUI() {
        TextAmount.text = string.Empty + amount();
        
        ImageColor.Color = new Color(ImageColor.Color.r, ImageColor.Color.g, ImageColor.Color.b,
                                (amount() > 0) ? 1.0f : EmptyItemAlpha);
    }
}
