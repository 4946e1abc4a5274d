/*
 * Runs the Facebook start-up chain: initialization, then the friends download, then the scores
 * download, each started from the previous step's result handler. Initialization stores the
 * returned user on the app model. Any failure, or the scores result, moves the state machine to
 * AppReadyState, so a failing step does not stop the app from moving on. Every handler first
 * checks IsRunning, because the commands answer asynchronously and the state may have been left in
 * the meantime; a late answer is then ignored.
 */
using SyroLio.Core;
using SyroLio.Social.TheFacebook;

namespace ShadowPuzzles.States
{
    public sealed class AppInitializeFacebookState : AppState
    {
        public AppInitializeFacebookState()
        {
        }

        protected override void OnStart(object[] args)
        {
            FacebookSettings.Namespace = AppConfig.Facebook.FacebookNamespace; 

            // The first responder callback handles success and the second handles failure, the
            // same pattern as every command below.
            MonoCommand.Execute<FacebookInitializationCommand>()
                .AsyncToken 
                .AddResponder(new Responder<FacebookInitializationCommand>(OnFacebookInitializeResult, OnFacebookInitializeFault));

            
        }

        private void OnFacebookInitializeResult(FacebookInitializationCommand command)
        {
            if (IsRunning)
            {
                    AppModel.Instance.FacebookPlayer = command.User;

                    MonoCommand.Execute<FacebookDownloadFriendsCommand>()
                        .AsyncToken
                        .AddResponder(new Responder<FacebookDownloadFriendsCommand>(
                            OnFacebookDownloadFriendsResult, OnFacebookDownloadFriendsFault));
                
            }
        }

        /// <summary>
        /// A failed initialization skips both downloads.
        /// </summary>
        private void OnFacebookInitializeFault(FacebookInitializationCommand command)
        {
            if (IsRunning)
            {
                MonoSingleton<AppController>.Instance.StateMachine.ApplyState<AppReadyState>();
            }
        }

        private void OnFacebookDownloadFriendsResult(FacebookDownloadFriendsCommand command)
        {
            if (IsRunning)
            {
                MonoCommand.Execute<FacebookDownloadScoresCommand>()
                    .AsyncToken
                    .AddResponder(new Responder<FacebookDownloadScoresCommand>(OnFacebookDownloadScoresResult,
                                                                               OnFacebookDownloadScoresFault));
            }
        }

        private void OnFacebookDownloadFriendsFault(FacebookDownloadFriendsCommand command)
        {
            if (IsRunning)
            {
                MonoSingleton<AppController>.Instance.StateMachine.ApplyState<AppReadyState>();
            }
        }

        /// <summary>
        /// Success and failure of the scores download end the same way.
        /// </summary>
        private void OnFacebookDownloadScoresResult(FacebookDownloadScoresCommand command)
        {
            if (IsRunning)
            {
                MonoSingleton<AppController>.Instance.StateMachine.ApplyState<AppReadyState>();
            }
        }

        private void OnFacebookDownloadScoresFault(FacebookDownloadScoresCommand command)
        {
            if (IsRunning)
            {
                MonoSingleton<AppController>.Instance.StateMachine.ApplyState<AppReadyState>();
            }
        }   
    }
}
