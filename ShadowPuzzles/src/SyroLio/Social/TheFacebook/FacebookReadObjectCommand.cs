/*
 * Reads the player's first Open Graph object of a given type from Facebook.
 * FacebookObjectParameters names the object type by namespace and name, defaulting the namespace
 * to FacebookSettings.Namespace. The command runs FacebookInitializationCommand and records its
 * User, then requests me/objects/{namespace}:{name}. From the first entry of the response's data
 * array it takes the id into ObjectId and the object's data into Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
	public sealed class FacebookObjectParameters
	{		
		public FacebookObjectParameters( string ns, string name, IDictionary value)
		{
			Namespace = ns;
			Name = name;
			Data = value;
		}
		
		/// <summary>
		/// Both shorter constructors chain to the three-argument one; the name-only form leaves
		/// Data null.
		/// </summary>
		public FacebookObjectParameters( string name, IDictionary value):
				this( FacebookSettings.Namespace, name, value) {}
		
		public FacebookObjectParameters(  string name) :
				this( FacebookSettings.Namespace, name, null) {}
		
		
		public string Namespace;
        public string Name;
        public IDictionary Data;

	}
	
	public sealed class FacebookReadObjectCommand : MonoCommand<FacebookReadObjectCommand>
    {
        public FacebookReadObjectCommand()
        {
        }

        public FacebookUser User { get; private set; }

        public string ObjectId { get; private set; }

        public IDictionary Data { get; private set; }

		private FacebookObjectParameters _parameters;

        protected override void OnStart(object[] args)
        {
			_parameters = (FacebookObjectParameters)args[0];
            MonoCommand.Execute<FacebookInitializationCommand>().AsyncToken
            .AddResponder(new Responder<FacebookInitializationCommand>(
                                       OnFacebookInitialized,
                                       OnFacebookInitializeFault));
        }

        private void OnFacebookInitialized(FacebookInitializationCommand command)
        {
            User = command.User;
			// Example: namespace "ns" and name "level" request me/objects/ns:level.
			FB.API( string.Format( "me/objects/{0}:{1}", _parameters.Namespace, _parameters.Name), HttpMethod.GET, OnResponse);
        }

	    private void OnFacebookInitializeFault( FacebookInitializationCommand command )
	    {
	        FinishCommand( false);
	    }

        private void OnResponse(FBResult fbResult)
        {
            if (string.IsNullOrEmpty(fbResult.Error))
            {
                // parse id from data
                var jsonObject = Facebook.MiniJSON.Json.Deserialize(fbResult.Text) as IDictionary;
                if (jsonObject != null && jsonObject.Contains("data"))
                {
                    var data = jsonObject["data"] as IList;
                    // An empty or missing data array still finishes successfully with ObjectId and
                    // Data left null, so callers must check them.
                    if (data != null && data.Count > 0)
                    {
                        var obj = data[0] as IDictionary;
                        if (obj != null && obj.Contains("id"))
                        {
                            ObjectId = obj["id"].ToString();
                        }
                        if (obj != null && obj.Contains("data"))
                        {
                            // Data is null when the object's data field is not a JSON object.
                            Data = obj["data"] as IDictionary;
                        }
                    }
                }
                FinishCommand(true);
            }
            else
            {
                // Errors are logged on the Exceptions channel, not the Facebook channel.
                MonoLog.Log(MonoLogChannel.Exceptions, "Unable to retreave facebook object:" + fbResult.Error);
                FinishCommand(false);
            }
        }
    }
}
