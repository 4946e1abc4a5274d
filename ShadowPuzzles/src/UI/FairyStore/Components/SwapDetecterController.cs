/*
 * Turns horizontal drags into swipe events. Each time the pointer moves more than a quarter of the
 * screen width from the last reference point, Swapped is raised once and the reference moves to
 * the current pointer, so one long drag can raise several swipes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using SyroLio.UI;

namespace ShadowPuzzles.UI.FairyStore.Components
{
	public class SwapDetecterController : MGComponent, IBeginDragHandler, IEndDragHandler, IDragHandler
	{
		private float _minDragDistanceForX;

		private float _startPressPosX;

		public event Action<MoveDirection> Swapped;

		#region MGComponent implementation

		protected override void OnStart()
		{
			base.OnStart();

			// Screen.width is divided by 4 as an integer, e.g. a 1080 px screen gives a 270 px
			// threshold.
			_minDragDistanceForX = Screen.width / 4;
		}

		#endregion

		#region IBeginDragHandler implementation

		public void OnBeginDrag(PointerEventData eventData)
		{
			_startPressPosX = eventData.position.x;
		}

		#endregion

		#region IDragHandler implementation

		public void OnDrag(PointerEventData eventData)
		{
			// Moving right past the threshold raises Left and moving left raises Right.
			// FairyStoreReadyState treats Right as the next costume.
			if (eventData.position.x > _startPressPosX + _minDragDistanceForX)
			{
				ActionUtils.SafeInvoke<MoveDirection>(Swapped, MoveDirection.Left);
				_startPressPosX = eventData.position.x;
			}
			else if (eventData.position.x < _startPressPosX - _minDragDistanceForX)
			{
				ActionUtils.SafeInvoke<MoveDirection>(Swapped, MoveDirection.Right);
				_startPressPosX = eventData.position.x;
			}
		}

		#endregion

		#region IEndDragHandler implementation

		public void OnEndDrag(PointerEventData eventData)
		{
			
		}

		#endregion
	}
}
