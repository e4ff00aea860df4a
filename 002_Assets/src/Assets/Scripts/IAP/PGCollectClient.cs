// Stands in for the publisher's collect (analytics) client: device activation, paid orders and ad events are recorded nowhere anyone reads.
public class PGCollectClient
{
	public static PGCollectClient Instance
	{
		get { return Singleton<PGCollectClient>.Instance; }
	}

	private PGCollectClient() { }

	public void DeviceActive() { }

	public void IAPSuccess(string _orderID, string _cents, string _productID) { }

	public void AdEvent(string _results) { }
}
