// Stand-in for Stan's Assets Android Native's GooglePurchaseTemplate (one Google Play purchase).
public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string developerPayload;
	public GooglePurchaseState state;
}
