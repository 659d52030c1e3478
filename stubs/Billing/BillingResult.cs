// Stand-in for Stan's Assets Android Native's BillingResult (a Google Play billing answer): success, a message
// and the purchase it is about.
public class BillingResult
{
	public readonly bool isSuccess;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, string message, GooglePurchaseTemplate purchase = null)
	{
		this.isSuccess = isSuccess;
		this.message = message;
		this.purchase = purchase;
	}
}
