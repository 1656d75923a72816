// Stand-in for Stan's Assets Ultimate Mobile UM_PurchaseResult: the answer to a purchase (ResponceCode 7 = already owned).
public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public int ResponceCode;
}
