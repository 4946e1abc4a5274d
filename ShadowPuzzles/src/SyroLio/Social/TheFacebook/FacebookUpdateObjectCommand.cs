/*
 * Waits for FacebookInitializationCommand, then posts one form field, "object", holding JSON with
 * title set to Name and data set to Data. With Namespace "game" and Name "level", the path is
 * "me/objects/game:level". A failed initialisation, or a reply with an error, finishes false.
 */
using System.Collections.Generic;
using Facebook;
using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	/// <summary>
	/// Writes the player's Open Graph object "{namespace}:{name}" with the parameters' Data, the
	/// object FacebookReadObjectCommand reads back.
	/// </summary>
	public sealed class FacebookUpdateObjectCommand : MonoCommand<FacebookUpdateObjectCommand>
	{
		private FacebookObjectParameters _parameters;

		protected override void OnStart(object[] args)
		{
			// args[0] must be a FacebookObjectParameters, or this cast throws.
			_parameters = (FacebookObjectParameters)args[0];
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken
				.AddResponder(new Responder<FacebookInitializationCommand>(OnFacebookInitialized, OnFacebookInitializeFault));
		}

		/// <summary>
		/// Runs only after initialisation succeeded, so the Graph call has a signed-in user.
		/// </summary>
		private void OnFacebookInitialized(FacebookInitializationCommand command)
		{
			var graphObject = new Dictionary<string, object>();
			graphObject["title"] = _parameters.Name;
			graphObject["data"] = _parameters.Data;
			var form = new Dictionary<string, string>();
			form["object"] = Facebook.MiniJSON.Json.Serialize(graphObject);
			FB.API(string.Format("me/objects/{0}:{1}", _parameters.Namespace, _parameters.Name), HttpMethod.POST, OnResponse, form);
		}

		private void OnFacebookInitializeFault(FacebookInitializationCommand command)
		{
			FinishCommand(false);
		}

		private void OnResponse(FBResult result)
		{
			if (!string.IsNullOrEmpty(result.Error))
			{
				MonoLog.Log(MonoLogChannel.Facebook, "Unable to save facebook object:" + result.Error);
			}
			// Success means only that Error is null or empty; the reply text is not checked.
			FinishCommand(string.IsNullOrEmpty(result.Error));
		}
	}
}
