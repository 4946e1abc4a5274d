/*
 * One map section prefab. On the first non-null model, it places a MapLevelView on each child
 * marker point under _parentOfPointsForLevel and binds the views to consecutive levels starting at
 * StartLevelIndex, so the owner must set StartLevelIndex before Model. Later model changes call
 * SetChanged on each covered level. Level clicks bubble up through ClickedLevel.
 */
using System.Collections.Generic;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Map.Components
{
	[ActivationWithModel]
	public sealed class MapScrollItem : MGComponentWithModel<PlayerStatisticInfo>
	{
		const string kTagForButtonPos = "PosForButton";
		[SerializeField]
		Image _imgBacground;

		[SerializeField]
		Transform _parentOfPointsForLevel;

		List<Transform> _lstPointsForLevel;
		List<MapLevelView> _lstLevels;
		readonly Vector3 _shiftPosForFairy = new Vector3(-1.5f, -0.9f);
		readonly Vector3 _shiftPosForFirstLevel = new Vector3(-1.5f, -0.5f);

		public event System.Action<LevelStatisticInfo> ClickedLevel;

		public float Length { get { return _imgBacground.rectTransform.sizeDelta.y; } }
		public int StartLevelIndex { get; set; }
		/// <summary>
		/// For example, 8 marker points starting at level 17 cover levels 17 to 24. This property
		/// reads _lstPointsForLevel, which CreateButtons fills.
		/// </summary>
		public int EndLevelIndex { get { return this.StartLevelIndex + _lstPointsForLevel.Count - 1;  } }

		public int OrderNumber { get; set; }

		protected override void OnApplyModel(PlayerStatisticInfo model)
		{
			base.OnApplyModel(model);

			// Checking _lstLevels for null makes the buttons get built only once.
			if(model != null && _lstLevels == null && this.StartLevelIndex >= 0)
			{
				CreateButtons(model);
				_lstLevels.ForEach(item => item.GetComponent<RectTransform>().SetAsFirstSibling());
			}
		}

		void CreateButtons(PlayerStatisticInfo model)
		{
			this._lstPointsForLevel = new List<Transform>();
			this._lstLevels = new List<MapLevelView>();
			// GetComponentsInChildren also returns the parent's own Transform, which is removed
			// next so only the marker points remain.
			_parentOfPointsForLevel.GetComponentsInChildren(true, _lstPointsForLevel);
			_lstPointsForLevel.Remove(_parentOfPointsForLevel);

			for(int i = 0; i < _lstPointsForLevel.Count; i++)
			{
				var level = PrefabFactory.CreateInstance<MapLevelView>();
				level.CachedTransform.SetParent(this.CachedTransform, false);
				level.CachedTransform.position = _lstPointsForLevel[i].position;
				// A marker is hidden once a level button sits at its position.
				_lstPointsForLevel[i].gameObject.SetActive(false);
				level.Model = model.Levels[this.StartLevelIndex + i];
				level.ClickedLevel += (clickedLevel) =>
				{
					this.ClickedLevel.SafeInvoke(clickedLevel);
				};
				_lstLevels.Add(level);
			}
		}

		protected override void OnModelChanged(PlayerStatisticInfo model)
		{
			for(int i = 0; i < _lstPointsForLevel.Count; i++)
				this.Model.Levels[this.StartLevelIndex + i].SetChanged();
		}

		public Vector3 GetFairyPosForLevel(int levelIndex)
		{
			// Level 0 uses its own offset; every other level shares _shiftPosForFairy.
			return GetLevelByIndex(levelIndex).CachedTransform.position + ((levelIndex == 0) ? _shiftPosForFirstLevel : _shiftPosForFairy);
		}

		internal MapLevelView GetLevelByIndex(int levelIndex)
		{
			// Converts a global level index into this section's list index; an index outside the
			// section's range throws.
			return _lstLevels[levelIndex - this.StartLevelIndex];
		}

	}
}
