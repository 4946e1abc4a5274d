// Stands in for the Facebook SDK's HttpMethod and callback delegates.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	public delegate void FacebookDelegate(FBResult result);

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);
}
