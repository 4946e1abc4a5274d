// Stands in for the Facebook SDK's FB class: signs in one stand-in user of its own (FacebookStandIn) and answers, on a later
// frame, the Graph calls the game makes from what it saved in this process; anything else, or any call while nobody is
// signed in, answers with an error.
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

public static class FB
{
	private const string kNotSignedIn = "The player is not signed in to Facebook.";
	private const string kObjects = "me/objects/";

	private static int _lastId;

	public static string AppId
	{
		get { return "0"; }
	}

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		StandInDriver.Later(() =>
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		});
	}

	/// <summary>Answers later: the stand-in user signed in, or cancelled while a test refuses sign-ins.</summary>
	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		StandInDriver.Later(() =>
		{
			IsLoggedIn = !FacebookStandIn.RefuseSignIn;
			string text = IsLoggedIn
				? Json.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", FacebookStandIn.UserId }, { "access_token", FacebookStandIn.AccessToken } })
				: "{\"is_logged_in\":false,\"cancelled\":true}";
			callback?.Invoke(new FBResult(text));
		});
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		Answer(query, method, null, callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		Answer(query, method, formData, callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Answer(query, method, null, callback);
	}

	/// <summary>The feed dialog: the post is kept and answered with its id.</summary>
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

	/// <summary>The request dialog, which the stand-in does not serve.</summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
		int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Answer("me/apprequests", HttpMethod.POST, null, callback);
	}

	private static void Answer(string query, HttpMethod method, Dictionary<string, string> fields, FacebookDelegate callback)
	{
		StandInDriver.Later(() => callback?.Invoke(Graph(query, method, fields)));
	}

	/// <summary>The user, the objects the game keeps ("me/objects/..."), written and read back, and its feed posts.</summary>
	private static FBResult Graph(string query, HttpMethod method, Dictionary<string, string> fields)
	{
		if (!IsLoggedIn)
		{
			return new FBResult(string.Empty, kNotSignedIn);
		}
		if (FacebookStandIn.FailGraphCalls)
		{
			return new FBResult(string.Empty, "The Graph call failed.");
		}
		if (query == "me?fields=id,name" && method == HttpMethod.GET)
		{
			return new FBResult(Json.Serialize(new Dictionary<string, object> { { "id", FacebookStandIn.UserId }, { "name", FacebookStandIn.UserName } }));
		}
		if (query.StartsWith(kObjects) && method == HttpMethod.GET)
		{
			var found = new List<object>();
			Dictionary<string, object> kept;
			if (FacebookStandIn.Objects.TryGetValue(query, out kept))
			{
				found.Add(kept);
			}
			return new FBResult(Json.Serialize(new Dictionary<string, object> { { "data", found } }));
		}
		var graphObject = query.StartsWith(kObjects) && fields != null && fields.ContainsKey("object") ? Json.Deserialize(fields["object"]) as IDictionary : null;
		if (graphObject != null && graphObject["data"] is IDictionary)
		{
			FBResult answer = NewId();
			FacebookStandIn.Objects[query] = new Dictionary<string, object> { { "id", _lastId.ToString() }, { "data", graphObject["data"] } };
			return answer;
		}
		if (query == "me/feed")
		{
			FacebookStandIn.Posts.Add(fields);
			return NewId();
		}
		return new FBResult(string.Empty, "The stand-in does not serve " + method + " " + query);
	}

	private static FBResult NewId()
	{
		_lastId++;
		return new FBResult(Json.Serialize(new Dictionary<string, object> { { "id", _lastId.ToString() } }));
	}
}
