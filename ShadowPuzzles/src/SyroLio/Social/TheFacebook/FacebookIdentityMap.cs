using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	public sealed class FacebookIdentityMap : IdentityMap<FacebookUser>
	{
		public FacebookIdentityMap()
		{
		}
		
		/// <summary>
		/// Records are matched by Facebook id alone.
		/// </summary>
		protected override string MakeKey( FacebookUser item )
		{
			return item.Id;
		}
		
		protected override void Merge( FacebookUser currentItem, FacebookUser updatedItem )
		{
			// The name always takes the value from the latest record.
			currentItem.Name = updatedItem.Name;
			// A record without a score (a friend or the signed-in user) keeps the loaded one; a record
			// that says the app is installed marks the user installed.
			if( updatedItem.Score != 0 )
			{
				currentItem.Score = updatedItem.Score;
			}
			currentItem.IsInstalled = currentItem.IsInstalled || updatedItem.IsInstalled;
		}
	}
}
