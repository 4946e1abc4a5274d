/*
 * Opens the Facebook app request dialog so the player can invite friends, after running
 * FacebookInitializationCommand. The request text and title come from AppConfig. An API error, or
 * response text containing "cancelled" or "error", finishes the command as failed; any other
 * response finishes it as successful.
 */
using System;
using System.Linq;
using SyroLio.Core;
using Facebook;
using ShadowPuzzles;

namespace SyroLio.Social.TheFacebook
{
	[MonoCommandScopeScene, Singletone]
	public sealed class FacebookInviteFriendsCommand: MonoCommand< FacebookInviteFriendsCommand>
	{
		public FacebookInviteFriendsCommand()
		{
		}
		
		protected override void OnStart( object[] args )
		{
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken
				.AddResponder( new Responder<FacebookInitializationCommand>( 
						OnFacebookInitializationResult, 
						OnFacebookInitializationFault));
		}

		private void OnFacebookInitializationResult( FacebookInitializationCommand command )
		{
			FB.AppRequest( 
                          AppConfig.Facebook.RequestDataForInvateFriends,
				          /*to: */null,
			               /*toList: */ null,
			               /*excludeIds: */ null,
			               /*maxRecipients: */ null,
			               /*data: */ "",
                          AppConfig.Facebook.MessageTittle,
			               OnFacebookAppRequestFinished);
		}

		private void OnFacebookInitializationFault( FacebookInitializationCommand command )
		{	
			FinishCommand( false);
		}

		private void OnFacebookAppRequestFinished( FBResult result )
		{
            // Error and Text are both logged before the outcome is decided, whatever the result.
            MonoLog.Log(MonoLogChannel.Facebook, "OnFacebookAppRequestFinished error: " + result.Error + " ;text: " + result.Text);
			// If there is some problems with the result text that means, that something goes wrong with post
			if( string.IsNullOrEmpty( result.Error))
			{
				// This is a plain substring test on the raw response, so "error" anywhere in the
				// text also counts as failure.
				FinishCommand( !result.Text.Contains("cancelled") && !result.Text.Contains("error"));
			}
			else
			{
				FinishCommand( false);
			}
		}
	}
}
