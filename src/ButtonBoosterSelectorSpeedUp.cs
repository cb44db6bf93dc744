/// <summary>
/// Booster selector tied to the shared speed-up booster in GSceneGame.boosters.
/// </summary>
public class ButtonBoosterSelectorSpeedUp : ButtonBoosterSelector
{
    public override Booster booster()
    {return GSceneGame.boosters.speedUp;}
}
