/*
 * Shows a popup with two toggle buttons, one for sound effects and one for background music. Each
 * click plays a tap sound, flips the matching SoundManager flag and redraws both icons from the
 * current flags. The handlers are lambdas, so release clears all listeners on both buttons.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal class SoundOptionPopUpController : UIAnimPopUpController
    {
        [SerializeField] private Button _btnSound;
        [SerializeField] private Button _btnMusic;
        [SerializeField] private ExtendedImage _imgSound;
        [SerializeField] private ExtendedImage _imgMusic;

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Draws the icons before any click, so they match the stored settings on open.
            UpdateSoundsBtnsView();
            _btnSound.onClick.AddListener(() =>
            {
                // The tap plays before the flag flips.
                SoundManager.Instance.PlayTapEffect();
                SoundManager.Instance.IsSoundEffectEnabled = !SoundManager.Instance.IsSoundEffectEnabled;
                UpdateSoundsBtnsView();
            });
            _btnMusic.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayTapEffect();
                SoundManager.Instance.IsBackgroundMusicEnabled = !SoundManager.Instance.IsBackgroundMusicEnabled;
                UpdateSoundsBtnsView();
            });
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // The lambdas are not kept, so RemoveListener cannot target them; this also drops any
            // other listener on these buttons.
            _btnSound.onClick.RemoveAllListeners();
            _btnMusic.onClick.RemoveAllListeners();
        }

        private void UpdateSoundsBtnsView()
        {
            // Both icons are redrawn from the flags on every toggle, not only the one that
            // changed.
            _imgSound.SetSprite(SoundManager.Instance.IsSoundEffectEnabled ? SoundUIAtlas.Button_Sound : SoundUIAtlas.Button_SoundOFF);
            _imgMusic.SetSprite(SoundManager.Instance.IsBackgroundMusicEnabled ? SoundUIAtlas.Button_Music : SoundUIAtlas.Button_MusicOFF);
        }
    }
}
