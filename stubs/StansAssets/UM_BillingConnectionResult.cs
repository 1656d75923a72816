// Stand-in for Stan's Assets Ultimate Mobile UM_BillingConnectionResult: the answer to a billing connect.
public class UM_BillingConnectionResult
{
	public bool isSuccess;
}
