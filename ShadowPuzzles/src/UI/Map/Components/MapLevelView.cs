/*
 * Shows one level button on the map from a LevelStatisticInfo: a closed icon or a per-game-type
 * icon, star images turned on up to the earned count, and the displayed level number. A click
 * plays a tap sound and forwards the model through ClickedLevel. The listener is added in OnStart
 * and removed in OnReleaseResources. UnlokLevelAnim re-applies the model, plays the unlock sound
 * and attaches a MapLevelOpenEffect instance.
 */
using System;
using System.Collections.Generic;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Map.Components
{
	[ActivationWithModel]
	sealed class MapLevelView : MGComponentWithModel<LevelStatisticInfo>
	{
		/// <summary>
		/// Read only for unlocked levels, so a game type missing here throws KeyNotFoundException
		/// only once its level is unlocked.
		/// </summary>
		static Dictionary<GameType, string> _mappingGameTypeToButtonSpriteName = new Dictionary<GameType, string>
		{
			{GameType.Crouser, LevelButtonAtlas.IconLevel_Puzzle1},
			{GameType.Pipe, LevelButtonAtlas.IconLevel_Puzzle2},
			{GameType.Mozaik, LevelButtonAtlas.IconLevel_Puzzle3},
		};

		/// <summary>
		/// Read for every level, locked or not, so each game type used by a level needs an entry
		/// here.
		/// </summary>
		static Dictionary<GameType, string> _mappingGameTypeToStarSpriteName = new Dictionary<GameType, string>
		{
			{GameType.Crouser, LevelButtonStarsAtlas.LevelGam_Standart},
			{GameType.Pipe, LevelButtonStarsAtlas.LevelGam_Standart},
			{GameType.Mozaik, LevelButtonStarsAtlas.LevelGam_Standart},
		};

		[SerializeField]
		ExtendedImage _imgLevel;

		[SerializeField]
		Button _btnLevel;

		[SerializeField]
		List<ExtendedImage> _lstStarts;

		[SerializeField]
		Text _txtTestLevelNumber;

		public event Action<LevelStatisticInfo> ClickedLevel;

		protected override void OnStart()
		{
			base.OnStart();
			_btnLevel.onClick.AddListener(()=>
			{
				SoundManager.Instance.PlayTapEffect();
				this.ClickedLevel.SafeInvoke(this.Model);
			});

		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_btnLevel.onClick.RemoveAllListeners();
		}

		protected override void OnModelChanged(LevelStatisticInfo model)
		{
			string spriteName = string.Empty;
			if(!model.IsLevelUnlocked)
				spriteName = LevelButtonAtlas.IconLevel_Close;
			else
				spriteName = _mappingGameTypeToButtonSpriteName[model.Parametrs.GameType];
			_imgLevel.SetSprite(spriteName);
			_lstStarts.ForEach(star=>star.SetSprite(_mappingGameTypeToStarSpriteName[model.Parametrs.GameType]));
			ShowStarts();
			// Number is zero-based: level 0 is shown as 1.
			_txtTestLevelNumber.text = (model.Number + 1).ToString();
		}

		void ShowStarts()
		{
			// A star shows while its index is below LevelStars. For example, with 2 stars, indices
			// 0 and 1 show and the rest are hidden.
			for(int i = 0; i < _lstStarts.Count; i++)
				_lstStarts[i].gameObject.SetActive(Model.LevelStars > i);
		}

		public void LockLevelAnim()
		{
			_imgLevel.SetSprite(LevelButtonAtlas.IconLevel_Close);
		}

		public void UnlokLevelAnim()
		{
			// Re-applying the model replaces the closed icon set by LockLevelAnim with the level's
			// real sprite and stars.
			OnModelChanged(Model);
			SoundManager.Instance.PlayEffect(SoundEffect.EpisodUnlocked, false);
			var openEffect = PrefabFactory.CreateInstance<MapLevelOpenEffect>();
			openEffect.CachedTransform.SetParent(CachedTransform, false);
		}
	}
}
