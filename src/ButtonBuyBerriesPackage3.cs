/// <summary>
/// Product button that buys berry package 3 through the Store.
/// </summary>
public class ButtonBuyBerriesPackage3 : ButtonProduct
{
    protected override Product product()
    {return Products.BerryPackage3;}
}
