/*
 * Fetches the player's Facebook friends with their ids, names and install flags, first running
 * FacebookInitializationCommand so it works from any scene. Each friend goes through the shared
 * identity map in FacebookSettings. The returned instance is added to AllFriends, and also to
 * InstalledOnly when the response marks the app installed. The IsRunning checks drop callbacks
 * that arrive when the command is no longer running.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SyroLio.Core;
using Facebook;
using ShadowPuzzles;

namespace SyroLio.Social.TheFacebook
{
	[MonoCommandScopeScene]
	public sealed class FacebookDownloadFriendsCommand : MonoCommand<FacebookDownloadFriendsCommand>
	{
		public readonly List<FacebookUser> AllFriends;
		public readonly List<FacebookUser> InstalledOnly;
		
		public FacebookDownloadFriendsCommand()
		{
			AllFriends = new List<FacebookUser>();
			InstalledOnly = new List<FacebookUser>();
		}
		
		protected override void OnStart(object[] args)
		{
			// As this command might be used from any point in the game, we should
			// force the initialization
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken
				.AddResponder( new Responder<FacebookInitializationCommand>( 
			                           OnFacebookLoginResult,
			                           OnFacebookLoginFailed));
		}
		
		/// <summary>
		/// Any initialization failure ends this command as failed before any friend request is
		/// made.
		/// </summary>
		private void OnFacebookLoginFailed( FacebookInitializationCommand command )
		{
			MonoLog.Log( MonoLogChannel.Facebook, "Unable to login to facebook.");
            FinishCommand( false);
		}
		
		private void OnFacebookLoginResult( FacebookInitializationCommand command )
		{
			if( IsRunning )
			{
				FB.API( "me/friends?fields=id,installed,name", HttpMethod.GET, OnFriendsResponse);
			}
		}

		private void OnFriendsResponse( FBResult fbResult )
		{
			if( IsRunning )
			{
				if( !string.IsNullOrEmpty( fbResult.Error))
				{
					MonoLog.Log( MonoLogChannel.Facebook, "Unable to download friends.\n" + fbResult.Error);
					FinishCommand( false);
					return;
				}
				
				List<string> downloadedInstalledFrindsId = new List<string>();
                // A response that is not a JSON object is only logged, and the command still
                // finishes as successful with empty lists.
                object result = Facebook.MiniJSON.Json.Deserialize( fbResult.Text);
                if( result is IDictionary )
                {
					IDictionary resultDictionary = result as IDictionary;
                    foreach( IDictionary item in ((IList)resultDictionary["data"]))
	                {
	                    var user = new FacebookUser();
	                    user.Id = (string)item["id"];
	                    user.Name = (string)item["name"];
	                    // The flag depends only on the key being present, not on its value.
	                    user.IsInstalled = item.Contains( "installed");
						// The lists hold the instance Map.Add returns, which for a known id is the
						// stored user merged with this data; Merge ORs IsInstalled, so a user once
						// marked installed stays installed.
						FacebookUser mappedUser = FacebookSettings.Map.Add(user);
						AllFriends.Add( mappedUser);
						if( user.IsInstalled)
						{
							InstalledOnly.Add( mappedUser);
							downloadedInstalledFrindsId.Add( user.Id);
						}
	                }
                }
				else
	            {
	                MonoLog.Log(MonoLogChannel.Services, "The result does not mutch to expected type, received type is" + (result == null ? null : result.GetType()));
	            }
				FinishCommand( true);
			}
		}
	}
}
