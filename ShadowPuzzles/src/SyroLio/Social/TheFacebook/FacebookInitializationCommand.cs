/*
 * Moves the SDK to a signed-in user in three chained steps: OnStart initialises the SDK unless it
 * already is, OnInitialized signs in unless already signed in, and ReadUser asks the Graph API for
 * the current user. Each callback returns at once if the command has stopped in the meantime. On
 * success the user is added to FacebookSettings.Map and the result is stored as User and as
 * FacebookSettings.CurrentUser before the command finishes true.
 */
using System.Collections;
using Facebook;
using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	/// <summary>
	/// Initialises the SDK if needed, signs the player in if needed and reads "me" into User.
	/// Finishes false when the sign-in is cancelled or a call fails.
	/// </summary>
	public sealed class FacebookInitializationCommand : MonoCommand<FacebookInitializationCommand>
	{
		private const string kPermissions = "public_profile,user_friends,publish_actions";

		public FacebookUser User { get; private set; }

		protected override void OnStart(object[] args)
		{
			if (FB.IsInitialized)
			{
				OnInitialized();
			}
			else
			{
				FB.Init(OnInitialized, null, null);
			}
		}

		private void OnInitialized()
		{
			// The SDK answers later, so a command stopped meanwhile must neither go on nor finish
			// a second time.
			if (!IsRunning)
			{
				return;
			}
			if (FB.IsLoggedIn)
			{
				ReadUser();
			}
			else
			{
				FB.Login(kPermissions, OnLogin);
			}
		}

		private void OnLogin(FBResult result)
		{
			if (!IsRunning)
			{
				return;
			}
			if (FB.IsLoggedIn)
			{
				ReadUser();
			}
			else
			{
				MonoLog.Log(MonoLogChannel.Facebook, "Facebook login failed: " + (result.Error ?? result.Text));
				FinishCommand(false);
			}
		}

		private void ReadUser()
		{
			FB.API("me?fields=id,name", HttpMethod.GET, OnUserRead);
		}

		private void OnUserRead(FBResult result)
		{
			if (!IsRunning)
			{
				return;
			}
			// An error, a reply that is not a JSON object, or a reply without "id" all count as
			// failure.
			var data = string.IsNullOrEmpty(result.Error) ? Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary : null;
			if (data == null || !data.Contains("id"))
			{
				MonoLog.Log(MonoLogChannel.Facebook, "Unable to read the Facebook user: " + (result.Error ?? result.Text));
				FinishCommand(false);
				return;
			}
			var user = new FacebookUser();
			user.Id = data["id"].ToString();
			// A reply without a name leaves Name empty rather than null.
			user.Name = data.Contains("name") ? (string)data["name"] : string.Empty;
			user.IsInstalled = true;
			// User takes what Map.Add returns, not the local object built above.
			User = FacebookSettings.CurrentUser = FacebookSettings.Map.Add(user);
			FinishCommand(true);
		}
	}
}
