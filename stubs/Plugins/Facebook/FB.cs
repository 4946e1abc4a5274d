// Stands in for the Facebook SDK's FB class: a sign-in service that signs nobody in and answers Graph calls with an error, on a later frame.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public static class FB
{
	private const string kNotSignedIn = "The player is not signed in to Facebook.";

	public static string AppId
	{
		get { return "0"; }
	}

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get; private set; }

	public static string UserId { get; private set; } = string.Empty;

	public static string AccessToken { get; private set; } = string.Empty;

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		StandInDriver.Later(() =>
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		});
	}

	/// <summary>Answers later: cancelled, unless a test let a sign-in through (FacebookStandIn).</summary>
	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		StandInDriver.Later(() =>
		{
			IsLoggedIn = FacebookStandIn.SignInUserId != null;
			UserId = IsLoggedIn ? FacebookStandIn.SignInUserId : string.Empty;
			AccessToken = IsLoggedIn ? FacebookStandIn.SignInAccessToken : string.Empty;
			string text = IsLoggedIn
				? Facebook.MiniJSON.Json.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } })
				: "{\"is_logged_in\":false,\"cancelled\":true}";
			callback?.Invoke(new FBResult(text));
		});
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		Answer(query, method, null, callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		Answer(query, method, formData, callback);
	}

	/// <summary>The form's fields are not passed on to a test's answerer.</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Answer(query, method, null, callback);
	}

	/// <summary>The feed dialog: answered as a POST to "me/feed".</summary>
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		var fields = new Dictionary<string, string>
		{
			{ "to", toId }, { "link", link }, { "name", linkName }, { "caption", linkCaption },
			{ "description", linkDescription }, { "picture", picture }, { "source", mediaSource }
		};
		Answer("me/feed", HttpMethod.POST, fields, callback);
	}

	/// <summary>The request dialog: answered as a POST to "me/apprequests".</summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		var fields = new Dictionary<string, string> { { "message", message }, { "data", data }, { "title", title } };
		Answer("me/apprequests", HttpMethod.POST, fields, callback);
	}

	/// <summary>On a later frame: the test's answerer if one is set, else an error.</summary>
	private static void Answer(string query, HttpMethod method, Dictionary<string, string> fields, FacebookDelegate callback)
	{
		StandInDriver.Later(() =>
		{
			FBResult result = FacebookStandIn.GraphAnswerer != null
				? FacebookStandIn.GraphAnswerer(query, method, fields)
				: new FBResult(string.Empty, kNotSignedIn);
			callback?.Invoke(result);
		});
	}
}
