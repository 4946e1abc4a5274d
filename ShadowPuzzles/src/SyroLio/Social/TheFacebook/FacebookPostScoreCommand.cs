/*
 * Sends the score of the FacebookUser in args[0] to me/scores and finishes successfully when the
 * result reports no error.
 */
using System.Collections.Generic;
using Facebook;
using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	public sealed class FacebookPostScoreCommand : MonoCommand< FacebookPostScoreCommand>
	{
		private const string kQueryApiRoot = "/me";
		private FacebookUser _user;

		public FacebookPostScoreCommand()
		{
		}
		
		protected override void OnStart( object[] args )
		{
			_user = (FacebookUser)args[0];
			var data = new Dictionary<string, string>();
			data.Add("score", _user.Score.ToString());
			FB.API("/me/scores", HttpMethod.POST, OnApiResult, data);
		}
		
		void OnApiResult(FBResult result)
		{
			if( IsRunning) 
			{
				// Success is tested as Error == null, so even an empty error string counts as
				// failure.
				bool isSucces = result.Error == null;
				var message = isSucces ? string.Format( "Succesfull saving") : 
					string.Format( "Saving error {0}", result.Error);
				MonoLog.Log( MonoLogChannel.Facebook, message);
				FinishCommand( isSucces);
			}
		}

	}
}
