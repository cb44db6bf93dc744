/*
 * Base class for booster buttons. A press hides the booster panel and makes the flappy fly. It
 * then runs the booster that booster() returns, if there is one.
 */
using UnityEngine;

public class ButtonBooster : GUIButton {
    public Material MaterialPresent;
    public Material MaterialEmpty;
    public TextMesh Text;
    public Renderer Sprite;

	protected override void action() {
        GSceneGame.obj.hud.boosterPanel.hide();
        GSceneGame.obj.flappy.fly();

        if (booster() != null) {
            booster().run();
        }
    }

	/// <summary>
	/// Shows the count and MaterialPresent while the amount is above zero; at zero the number is
	/// hidden and MaterialEmpty is used.
	/// </summary>
	public void updateDisplay() {
        Text.text = string.Empty + booster().amount();

		if (booster().amount() > 0) {
            Text.gameObject.SetActive(true);
			Sprite.material = MaterialPresent;
		} else {
            Text.gameObject.SetActive(false);
			Sprite.material = MaterialEmpty;
		}
    }

    public virtual Booster booster() {
        return null;
    }

    void addBoosterFx() {
    }
}
