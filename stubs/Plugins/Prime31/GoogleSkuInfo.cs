// Stands in for Prime31's GoogleSkuInfo: a product on sale and its price text (the stand-in store lists none).
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId { get; private set; }

		public string price { get; private set; }
	}
}
