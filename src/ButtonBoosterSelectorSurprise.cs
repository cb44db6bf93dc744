/// <summary>
/// Booster selector tied to the shared surprise booster in GSceneGame.boosters.
/// </summary>
public class ButtonBoosterSelectorSurprise : ButtonBoosterSelector
{
    public override Booster booster()
    {return GSceneGame.boosters.surprise;}
}
