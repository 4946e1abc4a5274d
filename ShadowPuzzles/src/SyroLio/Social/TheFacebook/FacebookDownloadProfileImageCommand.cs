/*
 * Defines a dynamic image for a Facebook user's profile picture, stored under a file name built
 * from the user id, and a download command that fetches the square picture from the Graph API
 * through the base class's LoadURL coroutine.
 */
using SyroLio.Core;

namespace SyroLio.Social.TheFacebook
{
    public class FacebookProfileImage : DynamicImage
    {
        public FacebookProfileImage( string facebookId)
        {
            FacebookId = facebookId;
            FileName = string.Format("fb.{0}.png", facebookId);
        }

        public readonly string FacebookId;
    }

    public sealed class FacebookDownloadProfileImageCommand : DownloadManagerCommand
    {
        public FacebookDownloadProfileImageCommand()
        {
        }

        protected override void Download()
        {
            var image = (FacebookProfileImage) File;
            var url = string.Format( "http://graph.facebook.com/{0}/picture?type=square", image.FacebookId);
            MonoLog.Log( MonoLogChannel.DownloadManager, "Initiating download file " + url);
            StartCoroutine( LoadURL( url));
        }
    }
}
