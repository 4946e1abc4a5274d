// Stands in for UnityEngine.WWW (URL escaping) and WWWForm (posted to the Facebook stand-in, which has no network).
using System.Web;

namespace UnityEngine
{
	public sealed class WWW
	{
		/// <summary>Form encoding, as Unity's: spaces become '+'.</summary>
		public static string EscapeURL(string s)
		{
			return HttpUtility.UrlEncode(s);
		}
	}

	public sealed class WWWForm
	{
		public void AddField(string fieldName, string value)
		{
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
		}
	}
}
