// Stands in for Prime31's GooglePurchase: an owned or just bought product.
namespace Prime31
{
	public class GooglePurchase
	{
		internal GooglePurchase(string productId)
		{
			this.productId = productId;
		}

		public string productId { get; private set; }
	}
}
