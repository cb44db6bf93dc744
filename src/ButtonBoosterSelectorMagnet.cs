/// <summary>
/// Booster selector tied to the shared magnet booster in GSceneGame.boosters.
/// </summary>
public class ButtonBoosterSelectorMagnet : ButtonBoosterSelector
{
    public override Booster booster()
    {return GSceneGame.boosters.magnet;}
}
