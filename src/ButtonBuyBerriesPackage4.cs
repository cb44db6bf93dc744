/// <summary>
/// Product button that buys berry package 4 through the Store.
/// </summary>
public class ButtonBuyBerriesPackage4 : ButtonProduct
{
    protected override Product product()
    {return Products.BerryPackage4;}
}
