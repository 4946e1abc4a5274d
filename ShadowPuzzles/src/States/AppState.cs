/*
 * Base for app states, giving each one access to the singleton AppController and its model, both
 * looked up anew on every call.
 */
using SyroLio.Core;

namespace ShadowPuzzles.States
{
    public abstract class AppState : StateCommand
    {
        protected AppState()
        {
        }  

        public AppController Controller
        {
            get { return MonoSingleton<AppController>.Instance; }
        }

        public AppModel Model
        {
            get { return Controller.Model; }
        }
    }
}
