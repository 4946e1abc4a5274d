// Stands in for UnityEngine.WWW and WWWForm: there is no network here, so every request ends at once with an error.
using System.Web;

namespace UnityEngine
{
	public sealed class WWW
	{
		public WWW(string url)
		{
			this.url = url;
		}

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get { return "Cannot resolve destination host"; } }
		public string text { get { return string.Empty; } }
		public byte[] bytes { get { return new byte[0]; } }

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
