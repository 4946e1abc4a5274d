using SyroLio.Domain;

namespace SyroLio.Social.TheFacebook
{
	/// <summary>
	/// A Facebook player: the signed-in user or a friend.
	/// </summary>
	public sealed class FacebookUser : DomainObject
	{
		public string Id;
		public string Name;
		public int Score;
		public bool IsInstalled;
	}
}
