/*
 * Runs the vertical map as a sliding window of at most three section prefabs. Each section covers
 * the levels between consecutive entries of _lstItemsStartLevels. RunController must be called
 * first: it positions the content near the start level, loads the first three sections, sizes the
 * content and subscribes to scroll changes. As the user scrolls, OnScrollValueChanged loads the
 * neighbouring section, and AddItemElement destroys the section at the opposite end of the pool.
 * Level clicks from sections are re-raised through ClickedLevel, and level lookups search only the
 * pooled sections.
 */
using System.Collections.Generic;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ShadowPuzzles.UI.Map.Components
{
	sealed class MapScrollController : MGComponent
	{
		const int kPoolNumber = 3;
		/// <summary>
		/// Height of one section in content units; section n is placed at y = n * 2048.
		/// </summary>
		const int kItemSize = 2048;
		const string kPathToItem = "Map/Components/MapItems/MapItem_{0}";
		// bottom - empty space of scroll, for setting ScrollRect.Content.sizeDelta
		const int kAditionalContentSizeY = 800;
		/// <summary>
		/// There are 30 entries, and the last (200) only closes section 28's range, so sections 0
		/// to 28 can be loaded.
		/// </summary>
		static List<int> _lstItemsStartLevels = new List<int>{0, 9, 17, 24, 33, 40, 47, 53, 61, 68, 75, 80, 88, 95, 100, 104, 111, 120, 127, 135, 141, 147, 153, 159, 168, 175, 183, 189, 198, 200};

		[SerializeField]
		ScrollRect _scroll;

		List<MapScrollItem> _lstItems = new List<MapScrollItem>();
		int _previousScrollPos;
		PlayerStatisticInfo _statistic;

		public event Action<LevelStatisticInfo> ClickedLevel;

		public void RunController(PlayerStatisticInfo playerStatistic, int startLevel)
		{
			_statistic = playerStatistic;
			_previousScrollPos = 0;
			
			int baseItemNumber = 0;
			float shiftForItemPos = 0f;
			// Scans from the end to find the last section whose start level is at or below
			// startLevel. For example, startLevel 20 matches i = 2 (start 17, 7 levels). Offset 3
			// is neither below 2.1 nor above 4.2, so there is no shift, and the window starts at
			// section 1.
			for(int i = _lstItemsStartLevels.Count - 1; i >= 0; i--)
			{
				if(startLevel >= _lstItemsStartLevels[i])
				{
					baseItemNumber = i;
					// startLevel 200 or more matches the closing entry; stepping back two gives
					// 27, which the loop below lowers to 26.
					if(i == _lstItemsStartLevels.Count - 1)
						baseItemNumber -= 2;
					else
					{
						// The window starts one section before the matched one, so a neighbour is
						// already loaded on that side.
						if(i > 0)
							baseItemNumber --;
						int levelsCountOnItem = _lstItemsStartLevels[i + 1] - _lstItemsStartLevels[i];
						int currentLevel = startLevel - _lstItemsStartLevels[i];
						// Shifts the view by 0.4 of a section (819.2 units) when the level lies in
						// the first 30% or last 40% of its section. There is no shift for the
						// first section in the first case or the last in the second.
						if(currentLevel < 0.3f * levelsCountOnItem && i > 0)
							shiftForItemPos = 0.4f;
						else if(currentLevel > 0.6f * levelsCountOnItem && i < _lstItemsStartLevels.Count - 1)
							shiftForItemPos = -0.4f;
					}
					_scroll.content.anchoredPosition = new Vector2(0, -i * kItemSize + shiftForItemPos * kItemSize);
					break;
				}
			}
			if(baseItemNumber == _lstItemsStartLevels.Count - 1)
				baseItemNumber --;
			// Count - kPoolNumber is 27, so the base is at most 26 and the window of three ends at
			// section 28, the last loadable one.
			while(baseItemNumber >= _lstItemsStartLevels.Count - kPoolNumber)
				baseItemNumber--;

			for(int i = baseItemNumber; i < kPoolNumber + baseItemNumber; i++)
				AddItemElement(i, true);

			// For example, 2048 * 29 + 800 = 60192 units of content height.
			_scroll.content.sizeDelta = new Vector2(_scroll.content.sizeDelta.x, kItemSize * (_lstItemsStartLevels.Count - 1) + kAditionalContentSizeY);

			_scroll.onValueChanged.AddListener(this.OnScrollValueChanged);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_scroll.onValueChanged.RemoveListener(this.OnScrollValueChanged);
		}

		/// <summary>
		/// topItemIndex is the item index nearest the current offset, rounded by adding half an item.
		/// When scrolling backward it loads the item before the first pooled one; when scrolling
		/// forward it loads the item after the last.
		/// </summary>
		void OnScrollValueChanged(Vector2 scrollValue)
		{
			// Rounds the offset to the nearest section: y = -3000 gives (3000 + 1024) / 2048 = 1
			// in integer division.
			int topItemIndex = (Mathf.Abs((int)_scroll.content.anchoredPosition.y) + kItemSize/2) / kItemSize;
			int scrollStep = topItemIndex - _previousScrollPos;
			if(scrollStep < 0)
			{
				// Moving backward loads the section before topItemIndex only while the first
				// pooled section is not below it and a previous section exists.
				if(_lstItems[0].OrderNumber >= topItemIndex && topItemIndex > 0)
					AddItemElement(topItemIndex - 1, false);
			}
			else
			{
				// Moving forward loads the section after topItemIndex once the last pooled section
				// is at or before it. AddItemElement rejects indices past 28.
				if(scrollStep > 0 && _lstItems[_lstItems.Count - 1].OrderNumber <= topItemIndex && topItemIndex <= _lstItemsStartLevels.Count - 1)
					AddItemElement(topItemIndex + 1, true);
			}
			_previousScrollPos = topItemIndex;
		}

		void AddItemElement(int elementIndex, bool addNext)
		{
			// This guard is what stops loading past section 28.
			if(elementIndex >= _lstItemsStartLevels.Count - 1)
				return;
			// For example, section 3 loads the prefab at "Map/Components/MapItems/MapItem_3".
			string strPathToFab = string.Format(kPathToItem, elementIndex);
			var item = PrefabFactory.InstatiatePrefab(strPathToFab).GetComponent<MapScrollItem>();
			item.CachedTransform.SetParent(_scroll.content, false);
			item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, kItemSize * elementIndex);
			item.OrderNumber = elementIndex;
			item.StartLevelIndex = _lstItemsStartLevels[elementIndex];
			// Each section gets AppModel.Instance.Player.Statistic, not the _statistic passed to
			// RunController.
			item.Model = AppModel.Instance.Player.Statistic;
			item.ClickedLevel += (clickedLevel) =>
			{
				this.ClickedLevel.SafeInvoke(clickedLevel);
			};

			// With three sections pooled, a forward add drops the first one and appends the new
			// one at the end. A backward add drops the last one and inserts the new one at the
			// front, so _lstItems stays ordered by OrderNumber.
			if(_lstItems.Count == kPoolNumber)
			{
				int itemNumberToDel = addNext ? 0 : _lstItems.Count - 1;
				int itemNumberToAdd = addNext ? _lstItems.Count - 1 : 0;
				_lstItems[itemNumberToDel].gameObject.SetActive(false);
				GameObject.Destroy(_lstItems[itemNumberToDel].gameObject);
				_lstItems.RemoveAt(itemNumberToDel);
				_lstItems.Insert(itemNumberToAdd, item);
			}
			else
			{
				_lstItems.Add(item);
			}
			// Making each section first sibling in list order leaves the last one first in the
			// hierarchy, so sections with higher OrderNumber draw behind lower ones.
			_lstItems.ForEach(x => x.GetComponent<RectTransform>().SetAsFirstSibling());
		}

		/// <summary>
		/// Returns the first unlocked level with zero score, or the last level when there is none.
		/// </summary>
		LevelStatisticInfo GetCurrentLevel()
		{
			var levelNotPass = _statistic.Levels.Find(level => level.IsLevelUnlocked && level.Score == 0);
			if(levelNotPass == null)
				levelNotPass = _statistic.Levels[_statistic.Levels.Count - 1];

			return levelNotPass;
		}

		public Vector3 GetFairyPosForLevel(int levelIndex)
		{
			return GetScrollItem(levelIndex).GetFairyPosForLevel(levelIndex);
		}

		public MapLevelView GetLevelItemByIndex(int levelIndex)
		{
			return GetScrollItem(levelIndex).GetLevelByIndex(levelIndex);
		}


		/// <summary>
		/// Returns the pooled section whose level range holds levelIndex, or else the last pooled
		/// section.
		/// </summary>
		MapScrollItem GetScrollItem(int levelIndex)
		{
			foreach(var item in _lstItems)
			{
				if(levelIndex >= item.StartLevelIndex && levelIndex <= item.EndLevelIndex)
					return item;
			}
			return _lstItems[_lstItems.Count - 1];

		}
	}
}
