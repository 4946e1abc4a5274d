/*
 * Downloads the app's score list from the Facebook Graph API and turns each entry into a
 * FacebookUser with id, name and score. Each user is merged through the shared identity map in
 * FacebookSettings, and the returned instance is added to Users. An API error finishes the command
 * as failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyroLio.Core;
using Facebook;

namespace SyroLio.Social.TheFacebook
{
    public sealed class FacebookDownloadScoresCommand : MonoCommand<FacebookDownloadScoresCommand>
    {
        public FacebookDownloadScoresCommand()
        {
            Users = new List<FacebookUser>();
        }
       
        public List<FacebookUser> Users { get; private set; }

        protected override void OnStart(object[] args)
        {
            FB.API( string.Format( "{0}/scores", FB.AppId), HttpMethod.GET, OnGraphResult);
        }

        private void OnGraphResult(FBResult fbResult)
        {
            if (!string.IsNullOrEmpty(fbResult.Error))
            {
                MonoLog.Log(MonoLogChannel.Facebook, "Unable to download scores.\n" + fbResult.Error);
                FinishCommand(false);
                return;
            }
            // A result that is not a JSON object is skipped without logging and the command still
            // finishes as successful.
            object result = Facebook.MiniJSON.Json.Deserialize(fbResult.Text);

            if (result is IDictionary)
            {
                var resultDictionary = (IDictionary)result;
                var data = (IList)resultDictionary["data"];
                foreach (IDictionary item in data)
                {
                    var userDictionaty = (IDictionary)item["user"];

                    var user = new FacebookUser();
                    user.Id = (string)userDictionaty["id"];
                    user.Name = (string)userDictionaty["name"];
                    // A missing or non-numeric score, such as "12.5", which int.Parse rejects, is
                    // only logged, and the user is still added with Score left unset.
                    try
                    {
                        user.Score = int.Parse(item["score"].ToString());
                    }
                    catch (Exception e) { MonoLog.Log(MonoLogChannel.Facebook, "Load score exception " + e); }
                    MonoLog.Log(MonoLogChannel.Facebook, string.Format("Add user {0} wiht score {1} ", user.Name, user.Score));
                    // Merge keeps the stored score when the new one is zero, so a zero here never
                    // overwrites a score loaded earlier.
                    Users.Add(FacebookSettings.Map.Add(user));
                }
            }

            FinishCommand(true);
        }
    }
}
