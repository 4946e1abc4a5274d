/*
 * Slides the store item off one side and back in from the other to switch to the neighbouring
 * costume. Two tweens of kAnimTime each run back to back on the item's anchored x. The skin index
 * changes at the scheduled update between them, and when the entry tween completes the machine
 * returns to FairyStoreReadyState.
 */
using SyroLio.Extentions;
using UnityEngine;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.FairyStore.States
{
	public class FairyStoreChangeCurrentFairyState : FairyStoreState
	{
		private const float kAnimTime = 0.3f;
		private const int kMostLeftAncorPosX = -1440;
		private const int kMostRightAncorPosX = 800;

		private bool _toNextFairy;

		private float _itemNormalPosX;
		private RectTransform _itemTransform;

		#region State implementation

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			
			// args[0] is true for the next costume (exit left, enter from the right) and false for
			// the previous one.
			_toNextFairy = (bool)args[0];
			_itemTransform = View.MainItem.GetComponent<RectTransform>();
			_itemNormalPosX = _itemTransform.anchoredPosition.x;

			int exitPosX = _toNextFairy ? kMostLeftAncorPosX : kMostRightAncorPosX;
			gameObject.ValueTo(_itemNormalPosX, exitPosX, iTween.EaseType.easeInExpo, kAnimTime, 0f, OnUpdateItemPosX);

			int entryPosX = _toNextFairy ? kMostRightAncorPosX : kMostLeftAncorPosX;
			gameObject.ValueTo(entryPosX, _itemNormalPosX, iTween.EaseType.easeOutExpo, kAnimTime, kAnimTime, OnUpdateItemPosX, OnCompleteSecondMoveAnimPath);

			// Scheduled for the moment the exit tween ends, so the skin swap happens while the
			// item is off screen.
			ScheduleUpdate(kAnimTime);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
			if(_toNextFairy)
			{
				ChangeFairyCurrentSkin((int)Model.CurrentSkin + 1);
			}
			else
			{
				ChangeFairyCurrentSkin((int)Model.CurrentSkin - 1);
			}
		}

		#endregion

		private void OnUpdateItemPosX(float posX)
		{
			_itemTransform.anchoredPosition = new Vector2(posX, _itemTransform.anchoredPosition.y);
		}

		private void OnCompleteSecondMoveAnimPath()
		{
			Controller.StateMachine.ApplyState<FairyStoreReadyState>();
		}

		private void ChangeFairyCurrentSkin(int index)
		{
			// The shifted index is cast straight back to the enum; callers rely on the arrow
			// bounds in FairyStoreView to keep it in range.
			Model.CurrentSkin = (FairyCostume)index;
			Model.SetChanged();
		}
	}
}
