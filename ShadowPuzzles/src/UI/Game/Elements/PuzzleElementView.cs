/*
 * Base view of a puzzle piece that turns pointer-down events into its Pressed event and hides its
 * ice overlay on start.
 */
using System;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Elements
{
	public abstract class PuzzleElementView : MGComponentWithModel<PuzzleElementInfo>, IPointerDownHandler
	{
		internal event Action Pressed;

		public GameObject IceElement;
		public Image ImgShadow;

		protected override void OnStart()
		{
			base.OnStart();
			if (IceElement != null)
				IceElement.gameObject.SetActive(false);
		}

		/// <summary>
		/// Fires on press rather than on release, so a move starts as soon as the finger touches
		/// the piece.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			ActionUtils.SafeInvoke(Pressed);
		}
	}
}
