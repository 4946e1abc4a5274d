/*
 * Pause menu for a running game, with sound, music and exit buttons. args[0] must be the
 * GameSceneController, which is passed on only when the player confirms leaving. The sound and
 * music buttons flip the SoundManager flags and redraw both icons. The exit button opens a
 * confirmation popup and, on a true result, opens the lose-level popup with its out-of-steps text
 * hidden.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using SyroLio.Utils;
using ShadowPuzzles.UI.Game.States;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.PopUps
{
    #region Usings

    #endregion

    internal sealed class GamePausedPopUpController : UIAnimPopUpController
    {
        #region Fields
        [SerializeField]
        private Button _btnExit;

        [SerializeField]
        private Button _btnSound;
        [SerializeField]
        private Button _btnMusic;

        [SerializeField]
        private ExtendedImage _imgSound;
        [SerializeField]
        private ExtendedImage _imgMusic;

        private GameSceneController _gameController;
        #endregion

        #region Events
        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            _gameController = args[0] as GameSceneController;
            _btnExit.onClick.AddListener(this.OnExitButtonClick);
            // Draws the icons from the current SoundManager flags before any toggle, so they match
            // settings that were changed elsewhere.
            UpdateSoundsBtnsView();
            _btnSound.onClick.AddListener(() =>
            {
                MonoSingleton<SoundManager>.Instance.PlayTapEffect();
                MonoSingleton<SoundManager>.Instance.IsSoundEffectEnabled = !MonoSingleton<SoundManager>.Instance.IsSoundEffectEnabled;
                UpdateSoundsBtnsView();
            });
            _btnMusic.onClick.AddListener(() =>
            {
                MonoSingleton<SoundManager>.Instance.PlayTapEffect();
                MonoSingleton<SoundManager>.Instance.IsBackgroundMusicEnabled = !MonoSingleton<SoundManager>.Instance.IsBackgroundMusicEnabled;
                UpdateSoundsBtnsView();
            });
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _btnSound.onClick.RemoveAllListeners();
            _btnMusic.onClick.RemoveAllListeners();
            _btnExit.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Both icons are refreshed together, so either toggle needs only this one call.
        /// </summary>
        private void UpdateSoundsBtnsView()
        {
            _imgSound.SetSprite(MonoSingleton<SoundManager>.Instance.IsSoundEffectEnabled ? BigSoundUIAtlas.ButtonBig_SoundON : BigSoundUIAtlas.ButtonBig_SoundOFF);
            _imgMusic.SetSprite(MonoSingleton<SoundManager>.Instance.IsBackgroundMusicEnabled ? BigSoundUIAtlas.ButtonBig_MusicON : BigSoundUIAtlas.ButtonBig_MusicOFF);
        }

        private void OnExitButtonClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            UIManager.OpenPopUp<AreYouSureWantToExitPopUpController>().Closed += popUp =>
            {
                if ((bool)popUp.Result)
                {
                    // Passing true as the second argument makes GameLoseLevelPopUpController hide
                    // its out-of-steps text while keeping its restart and exit buttons.
                    UIManager.OpenPopUp<GameLoseLevelPopUpController>( _gameController, true);
                }
            };

        }
        #endregion
    }
}
