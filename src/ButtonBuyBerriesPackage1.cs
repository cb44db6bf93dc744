/// <summary>
/// Product button that buys berry package 1 through the Store.
/// </summary>
public class ButtonBuyBerriesPackage1 : ButtonProduct
{
    protected override Product product()
    {return Products.BerryPackage1;}
}
