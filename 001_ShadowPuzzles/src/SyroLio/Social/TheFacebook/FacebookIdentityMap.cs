using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	public sealed class FacebookIdentityMap : IdentityMap<FacebookUser>
	{
		public FacebookIdentityMap()
		{
		}
		
		protected override string MakeKey( FacebookUser item )
		{
			return item.Id;
		}
		
		protected override void Merge( FacebookUser currentItem, FacebookUser updatedItem )
		{
			currentItem.Name = updatedItem.Name;
			currentItem.Score = updatedItem.Score;
		}
	}
}
