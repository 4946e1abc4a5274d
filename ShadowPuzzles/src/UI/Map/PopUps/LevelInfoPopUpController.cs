/*
 * Pop-up that describes one level before play: title number, best score and stars, and, once the
 * level data loads, the steps goal and the bonus panel. OnStart takes a LevelStatisticInfo, writes
 * its game type and in-location number into AppModel, subscribes to the location's LevelLoaded
 * event and starts its LoadLevel coroutine. The bonus panel shows and the play button gets its
 * listener only after OnLevelLoaded stores the loaded LevelInfo as Model.CurrentLevel. Play loads
 * the game scene, and bonus clicks open a single reused buy panel.
 */
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Game;
using UnityEngine;
using UnityEngine.UI;
using ShadowPuzzles.Domain.GameBonuses;
using ShadowPuzzles.UI.PopUps;

namespace ShadowPuzzles.UI.Map.PopUps
{
	sealed class LevelInfoPopUpController : UIPopUpControllerWithAppModel
	{
		const string kTextBestScore = "best score {0}";
		const string kTextDescription = "Complete the level within {0} steps";

		static Dictionary<float, int> _mappingPercentToStars;

		/// <summary>
		/// Index 0 holds the earned-star sprite and index 1 the unearned one.
		/// </summary>
		static Dictionary<GameType, string[]> _mappingGameTypeToStarSpriteName = new Dictionary<GameType, string[]>
		{
			{GameType.Crouser, new string[]{CompletePopUpGemsAtlas.IconGem_ON,CompletePopUpGemsAtlas.IconGem_OFF} },
			{GameType.Pipe, new string[]{CompletePopUpGemsAtlas.IconGem_ON,CompletePopUpGemsAtlas.IconGem_OFF} },
			{GameType.Mozaik, new string[]{CompletePopUpGemsAtlas.IconGem_ON,CompletePopUpGemsAtlas.IconGem_OFF} },
		};

		[SerializeField]
		Text _txtTittle;
		[SerializeField]
		Text _txtBestScore;
		[SerializeField]
		Text _txtDescription;
		[SerializeField]
		List<ExtendedImage> _lstStars;
		[SerializeField]
		Button _btnPlay;
		[SerializeField]
		BonusesPanelController _bonusPanel;

		LevelStatisticInfo _level;
		BuyBonusPanelController _buyPopUp;

		/// <summary>
		/// Locations is indexed by the GameType's integer value. This property reads _level, so it
		/// is valid only after OnStart.
		/// </summary>
		LocationInfo CurrentLocation { get { return Model.Player.Locations[(int)_level.Parametrs.GameType]; } }

		public override void OnStart(object[] args)
		{
			base.OnStart(args);
			_level = args[0] as LevelStatisticInfo;
			Model.CurrentGameType = _level.Parametrs.GameType;
			Model.LevelNumberInLocation = _level.Parametrs.NumberInLocation;
			ShowStarts();
			// Number is zero-based, so level 0 is titled 1.
			_txtTittle.text = (_level.Number + 1).ToString();
			_txtBestScore.text = string.Format(kTextBestScore, _level.Score);
			// Cleared until loading finishes, because the step count comes from the loaded
			// LevelInfo.
			_txtDescription.text = string.Empty;
			_bonusPanel.gameObject.SetActive(false);

			// Subscribing before the coroutine starts means a load that completes at once still
			// reaches OnLevelLoaded.
			CurrentLocation.LevelLoaded += this.OnLevelLoaded;
			StartCoroutine(CurrentLocation.LoadLevel(_level.Parametrs.NumberInLocation));

		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_bonusPanel.ClickedGameBonus -= this.OnGameBonusesClicked;
			CurrentLocation.LevelLoaded -= this.OnLevelLoaded;
			// Removing all listeners also clears the play handler added in OnLevelLoaded.
			_btnPlay.onClick.RemoveAllListeners();
		}

		void OnLevelLoaded(LevelInfo level)
		{
			Model.CurrentLevel = level;
			_bonusPanel.gameObject.SetActive(true);
			_txtDescription.text = string.Format(kTextDescription, Model.CurrentLevel.StepsToResolve);
			_bonusPanel.Model = Model;
			_bonusPanel.ClickedGameBonus += this.OnGameBonusesClicked;
			// The play button responds only after this point, so the game scene never loads
			// without Model.CurrentLevel.
			_btnPlay.onClick.AddListener(this.OnPlayClick);
		}

		void ShowStarts()
		{
			for(int i = 0; i < _lstStars.Count; i++)
			{
				// For example, 2 stars across three slots give gems ON, ON, OFF.
				_lstStars[i].SetSprite(GetStarSpriteName(_level.LevelStars > i));
			}
		}

		public void OnPlayClick()
		{
			SoundManager.Instance.PlayTapEffect();
			MonoLog.Log(MonoLogChannel.Scene, "Load level " + _level.Parametrs.NumberInLocation.ToString());
			UIManager.CurrentSceneController.LoadScene<GameSceneController>();
		}

		void OnGameBonusesClicked(GameBonusType bonusType, Transform parentButton)
		{
			// The buy panel is created on the first bonus click and reused afterwards, each time
			// with the fixed (0, 135) offset.
			if(_buyPopUp == null)
				_buyPopUp = PrefabFactory.CreateInstance<BuyBonusPanelController>();
			_buyPopUp.ShowPanel(bonusType, parentButton, new Vector2(0, 135));
		}

		string GetStarSpriteName(bool activeSprite)
		{
			return _mappingGameTypeToStarSpriteName[_level.Parametrs.GameType][activeSprite ? 0 : 1];
		}
	}
}
