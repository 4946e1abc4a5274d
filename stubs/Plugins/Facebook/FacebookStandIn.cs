// Part of the Facebook SDK stand-in, for tests only: lets a sign-in through and answers Graph calls.
using System;
using System.Collections.Generic;
using Facebook;

public static class FacebookStandIn
{
	internal static string SignInUserId;
	internal static string SignInAccessToken;

	/// <summary>Answers FB.API (query, method, form fields), and the dialogs FB.Feed ("me/feed") and FB.AppRequest ("me/apprequests"); null: every call answers with an error.</summary>
	public static Func<string, HttpMethod, Dictionary<string, string>, FBResult> GraphAnswerer;

	/// <summary>Every later FB.Login signs this user in; a null user id makes sign-ins cancel again.</summary>
	public static void LetSignInThrough(string userId, string accessToken)
	{
		SignInUserId = userId;
		SignInAccessToken = accessToken;
	}
}
