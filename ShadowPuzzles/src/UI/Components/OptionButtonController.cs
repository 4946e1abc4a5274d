/*
 * Drives a collapsible options menu: a main button toggles a root container between scale zero and
 * full scale, with a staggered pop-in of the sound, music, social login and exit buttons. The
 * sound and music buttons flip flags on SoundManager and swap their icons. The exit button raises
 * ExitButtonClicked. While a toggle animation runs, the main button is disabled, and
 * OnScheduledUpdate turns it back on after the scheduled delay.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.UI.Menu.PopUps;
using ShadowPuzzles.UI.PopUps;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Components
{
	public class OptionButtonController : MonoScheduledBehaviour
	{
		/// <summary>
		/// Public delegate field invoked by the exit button. Whoever owns the menu assigns it.
		/// </summary>
		public Action ExitButtonClicked;

		#region Editor

		[SerializeField]
		private Button _btnMain;

		[SerializeField]
		private Button _btnSound;

		[SerializeField]
		private Button _btnMusic;

		[SerializeField]
		private Button _btnFacebook;

		[SerializeField]
		private Button _btnExit;

		[SerializeField]
		private ExtendedImage _imgSound;

		[SerializeField]
		private ExtendedImage _imgMusic;

		[SerializeField]
		private Transform _root;

		#endregion

		/// <summary>
		/// True while the menu is collapsed. It starts true because Start scales the root to zero.
		/// </summary>
		private bool _isHideState;


		#region MonoBehaviour

		protected override void Start()
		{
			base.Start();

			_root.localScale = Vector3.zero;
			_isHideState = true;

			_btnMain.onClick.AddListener( OnMainBtnClick );
			_btnSound.onClick.AddListener( OnSoundBtnClick );
			_btnMusic.onClick.AddListener( OnMusicBtnClick );
			_btnFacebook.onClick.AddListener( OnFacebookClick );
			// This listener is a lambda, so RemoveListener can't target it. OnReleaseResources
			// clears every button with RemoveAllListeners instead.
			_btnExit.onClick.AddListener( () =>
			{
                SoundManager.Instance.PlayTapEffect();
				ActionUtils.SafeInvoke( ExitButtonClicked );
			} );

			// Sets the icons once from the current SoundManager flags, so they match saved
			// settings before any click.
			UpdateSoundsBtnsView();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_btnMain.onClick.RemoveAllListeners();
			_btnSound.onClick.RemoveAllListeners();
			_btnMusic.onClick.RemoveAllListeners();
			_btnFacebook.onClick.RemoveAllListeners();
			_btnExit.onClick.RemoveAllListeners();
		}

		/// <summary>
		/// Re-enables the main button that OnMainBtnClick disabled for the length of its animation.
		/// </summary>
		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			_btnMain.interactable = true;
		}

		#endregion

		#region Private methods

		private void OnMainBtnClick()
		{
            SoundManager.Instance.PlayTapEffect();

			// The state flips before animating, so a click while hidden shows the menu and a click
			// while shown hides it.
			_isHideState = !_isHideState;

			const float kShakeScale = 0.9f;
			const float kTime = 0.7f;
			if ( _isHideState )
			{
				Hide( kTime );
			}
			else
			{
				Show( kTime );
			}

            _btnMain.gameObject.ShakeScale(new Vector3(kShakeScale, kShakeScale, 1), kTime, 0f);

            // Blocks further toggles for kTime (0.7 s), so a new show or hide can't start over a
            // running one. ScheduleUpdate is asked to call back after that delay.
            _btnMain.interactable = false;
			ScheduleUpdate( kTime, false );
		}

		private void OnSoundBtnClick()
		{
            SoundManager.Instance.PlayTapEffect();

            SoundManager.Instance.IsSoundEffectEnabled = !SoundManager.Instance.IsSoundEffectEnabled;

			UpdateSoundsBtnsView();
		}

		private void OnMusicBtnClick()
		{
            SoundManager.Instance.PlayTapEffect();

            SoundManager.Instance.IsBackgroundMusicEnabled = !SoundManager.Instance.IsBackgroundMusicEnabled;

			UpdateSoundsBtnsView();
		}

		private void OnFacebookClick()
		{
            SoundManager.Instance.PlayTapEffect();

			// The login popup opens when there is no social player or saving mode is off. Only a
			// logged-in player with saving mode on gets the logout popup.
			if ( null == AppModel.Instance.FacebookPlayer || !AppModel.Instance.IsSavingFacebookMode )
			{
				UIManager.OpenPopUp<FacebookNeedLoginPopUpController>();
			}
			else
			{
				UIManager.OpenPopUp<FacebookLogOutPopUpController>();
			}
		}

		#endregion

		#region View

		private void Hide( float time )
		{
            _root.gameObject.ScaleTo( Vector3.zero, time, 0f, iTween.EaseType.easeOutBack );
		}

		private void Show( float time )
		{
            _root.gameObject.ScaleTo( Vector3.one, time, 0f, iTween.EaseType.easeOutBounce );

			// Each button restarts from scale zero and grows over 0.4 s, delayed by i*0.2 s. Music
			// starts at 0, sound at 0.2, the social button at 0.4 and exit at 0.6, so the last one
			// finishes at 1.0 s.
			var btnsOrder = new List<Button>() { _btnMusic, _btnSound, _btnFacebook, _btnExit };
			// set start parameter scale value to invoke animation
			for ( int i = 0; i < btnsOrder.Count; i++ )
			{
				btnsOrder[i].transform.localScale = Vector3.zero;

			    btnsOrder[i].gameObject.ScaleTo( Vector3.one, 0.4f, i*0.2f,
			        iTween.EaseType.easeOutExpo );
			}
		}

		/// <summary>
		/// Picks the on or off sprite from SoundManager's current flags. The toggle handlers call
		/// it after flipping a flag.
		/// </summary>
		private void UpdateSoundsBtnsView()
		{
			_imgSound.SetSprite( SoundManager.Instance.IsSoundEffectEnabled ? SoundUIAtlas.Button_Sound : SoundUIAtlas.Button_SoundOFF );

			_imgMusic.SetSprite( SoundManager.Instance.IsBackgroundMusicEnabled
				? SoundUIAtlas.Button_Music
				: SoundUIAtlas.Button_MusicOFF );
		}

		#endregion
	}
}
