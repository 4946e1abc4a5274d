// Part of the Facebook SDK stand-in: its one user, and what the game saved to the Graph in this process.
// Tests refuse a sign-in or fail the Graph calls here, and Reset it between them.
using System.Collections.Generic;

public static class FacebookStandIn
{
	public const string UserId = "100001";
	public const string UserName = "Stand-in Player";
	internal const string AccessToken = "stand-in-token";

	/// <summary>The objects written with a POST to "me/objects/{namespace}:{name}", by that query: the last one's id and data.</summary>
	internal static readonly Dictionary<string, Dictionary<string, object>> Objects = new Dictionary<string, Dictionary<string, object>>();

	/// <summary>The fields of each feed post, in order.</summary>
	public static readonly List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();

	/// <summary>True: every later FB.Login is cancelled.</summary>
	public static bool RefuseSignIn;

	/// <summary>True: every Graph call answers with an error.</summary>
	public static bool FailGraphCalls;

	/// <summary>Nobody signed in, nothing saved, nothing refused.</summary>
	public static void Reset()
	{
		FB.Logout();
		Objects.Clear();
		Posts.Clear();
		RefuseSignIn = false;
		FailGraphCalls = false;
	}
}
