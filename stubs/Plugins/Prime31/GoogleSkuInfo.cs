// Stands in for Prime31's GoogleSkuInfo: a product on sale and its price text.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		internal GoogleSkuInfo(string productId, string price)
		{
			this.productId = productId;
			this.price = price;
		}

		public string productId { get; private set; }

		public string price { get; private set; }
	}
}
