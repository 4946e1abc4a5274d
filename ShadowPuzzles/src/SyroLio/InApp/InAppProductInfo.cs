/*
 * Read-only pair of a store product id and its price as text.
 */
namespace SyroLio.InApp
{
	public sealed class InAppProductInfo
	{
		public InAppProductInfo()
		{
		}
		
		public InAppProductInfo( string id, string price )
		{
			Id = id;
			Price = price;
		}
		
		public readonly string Id;
		public readonly string Price;
	}
}
