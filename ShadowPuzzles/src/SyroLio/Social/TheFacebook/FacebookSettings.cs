/*
 * Static Facebook state: the Open Graph namespace, the current user and the shared identity map.
 */
namespace SyroLio.Social.TheFacebook
{
	public static class FacebookSettings
	{
		public static string Namespace;
		internal static FacebookUser CurrentUser;
		
		public static readonly FacebookIdentityMap Map;
		
		static FacebookSettings()
		{
			Map = new FacebookIdentityMap();
		}
	}
}
