/*
 * The app's idle running state. While active it observes the model, saving it on every change, and
 * it also pushes progress to Facebook when the model asks for it, a player is signed in and saving
 * mode is on.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Commands;
using ShadowPuzzles.UI.PopUps;

namespace ShadowPuzzles.States
{
    public sealed class AppReadyState : AppState, IObserver
    {
        private const string kNoInternet = "No Internet Connection";

        public AppReadyState()
        {
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            Controller.Model.AddObserver(this);

            // RespawnLivesCommand runs on every entry to this state.
            Controller.StateMachine.Execute<RespawnLivesCommand>(); 
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Without this, the released state would keep saving on model changes.
            Controller.Model.RemoveObserver(this);
        }

        public void OnObjectChanged(Observable observable)
        {
            Model.Save();
            if (Model.NeedSaveFacebookData && Model.FacebookPlayer != null && Model.IsSavingFacebookMode)
            {
                Controller.StateMachine.Execute<SaveFacebookProgressCommand>();
            }
        }
        
        public void ShowNoInternetConnection()
        {
	        UIManager.OpenPopUp<MessagePopUpController>(kNoInternet);
        }   
    }
}
