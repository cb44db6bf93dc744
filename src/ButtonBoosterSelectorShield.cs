/// <summary>
/// Booster selector tied to the shared shield booster in GSceneGame.boosters.
/// </summary>
public class ButtonBoosterSelectorShield : ButtonBoosterSelector
{
    public override Booster booster()
    {return GSceneGame.boosters.shield;}
}
