/*
 * Posts to the player's Facebook account using the PostParameters in args[0], after running
 * FacebookInitializationCommand. When the parameters carry a Photo, the image file is read from
 * disk and uploaded together with the message to me/photos. Otherwise a feed post is made with the
 * subject, the message and an optional picture path and link. Both routes report to CallbackPost,
 * which keeps the raw response in FacebookResultText.
 */
using System;
using SyroLio.Core;
using Facebook;
using System.IO;
using ShadowPuzzles;
using SyroLio.Domain;

namespace SyroLio.Social.TheFacebook
{

	[Singletone]
	public sealed class FacebookPostCommand : MonoCommand< FacebookPostCommand>
	{
		private const string kFacebookLink = "http://www.facebook.com";
        private PostParameters _postParameters;
		private string _facebookResult = String.Empty;

		public FacebookPostCommand()
		{
		}

	    public string FacebookResultText {
            get { return _facebookResult; }
			private set { _facebookResult = value; }
		}

        protected override void OnStart(object[] args)
		{
			_postParameters = (PostParameters)args[0];
			MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken
				.AddResponder( new Responder<FacebookInitializationCommand>( 
				                           OnFacebookInitializationResult, 
				                           OnFacebookInitializationFault));
		}
		
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
		}

		private void CallbackPost(FBResult result)
		{
			FacebookResultText = result.Text;

			// If there is some problems with the result text that means, that something goes wrong with post
			if( String.IsNullOrEmpty( result.Error) && FB.IsLoggedIn)
			{
				// Success needs the word "posted" in the response text; any other text finishes
				// false.
				FinishCommand( result.Text.Contains("posted"));
			}
			else
			{
				FinishCommand( false);
			}
		}

		private void PostPhotoWithMessage()
		{
			// File.ReadAllBytes throws if the photo file is missing, before any request is sent.
			byte[] bytesArray = File.ReadAllBytes(Photo.GetFilePath( _postParameters.Photo));
			var wwwForm = new UnityEngine.WWWForm();
			wwwForm.AddBinaryData("image", bytesArray);
			wwwForm.AddField("message", _postParameters.Message);
			FB.API("me/photos", HttpMethod.POST, CallbackPost, wwwForm);
			
		}

		private void PostMessage()
		{
			// Empty strings are the defaults, so FB.Feed receives empty text rather than null for
			// the picture and link; Name always stays empty.
			string photoPath = String.Empty,
			Name = String.Empty, Link = String.Empty;
			
			if(!String.IsNullOrEmpty( _postParameters.PhotoPath))
			{
				photoPath = _postParameters.PhotoPath;
			}
			if(!String.IsNullOrEmpty( _postParameters.Link))
			{
				Link = _postParameters.Link;
			}
			FB.Feed( string.Empty, kFacebookLink, _postParameters.Subject, string.Empty, _postParameters.Message,
		        photoPath,  string.Empty, Name, Link, string.Empty, null, CallbackPost );
		}

		private void OnFacebookInitializationResult( FacebookInitializationCommand command )
		{
			// A Photo takes precedence: when it is set, PhotoPath, Link and Subject are not used.
			if( _postParameters.Photo != null )
			{
				PostPhotoWithMessage();
			} 
			else 
			{
				PostMessage();
			}
		}
		
		private void OnFacebookInitializationFault( FacebookInitializationCommand command )
		{
			FinishCommand( false);
		}
	}
}
