/*
 * Asks the player to confirm leaving the game. Result is false unless the exit button was pressed,
 * and callers read it from the Closed event.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles.UI.Game.States;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.PopUps
{
    public class AreYouSureWantToExitPopUpController : UIAnimPopUpController
    {
        [SerializeField]
        private Button _btnExit;
        [SerializeField]
        private Button _btnCancel;

        private bool _result;


        public override object Result
        {
            get
            {
                return this._result;
            }
        }

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Reset on each start, so cancelling or closing in any other way reports false even if
            // an earlier session confirmed.
            _result = false;
            _btnCancel.onClick.AddListener(() =>
            {
                MonoSingleton<SoundManager>.Instance.PlayTapEffect();
                this.Close();
            });

            _btnExit.onClick.AddListener(() =>
            {
                MonoSingleton<SoundManager>.Instance.PlayTapEffect();
                // Set before Close so that Closed handlers already see true.
                this._result = true;
                this.Close();
            });
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Removes the listeners added in OnStart, so a later start on the same instance does
            // not stack a second handler on each button.
            _btnCancel.onClick.RemoveAllListeners();
            _btnExit.onClick.RemoveAllListeners();
        }
    }
}
