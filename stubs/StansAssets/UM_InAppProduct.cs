// Stand-in for Stan's Assets Ultimate Mobile UM_InAppProduct: a store product with one test price.
public class UM_InAppProduct
{
	public string id;
	public string LocalizedPrice = "0.99 $";
	public string CurrencyCode = "USD";
	public float ActualPriceValue = 0.99f;
}
