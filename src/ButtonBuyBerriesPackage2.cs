/// <summary>
/// Product button that buys berry package 2 through the Store.
/// </summary>
public class ButtonBuyBerriesPackage2 : ButtonProduct
{
    protected override Product product()
    {return Products.BerryPackage2;}
}
