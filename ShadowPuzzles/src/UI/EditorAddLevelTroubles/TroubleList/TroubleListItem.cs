/*
 * One row of the trouble list. It shows its trouble's description and reports edit and delete
 * clicks with its TroubleInfo. The list controller in this code subscribes only to ClickedDelete.
 */
using System;
using SyroLio.UI;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleList
{
	public class TroubleListItem : MGComponentWithModel<TroubleInfo>
	{
		[SerializeField]
		private Text _txtDescription;

		[SerializeField]
		private Button _btnDelete;

		[SerializeField]
		private Button _btnEdit;

		/// <summary>
		/// Public delegates that the owner assigns; they are invoked through ActionUtils.SafeInvoke
		/// with the row's current model.
		/// </summary>
		public Action<TroubleInfo> ClickedDelete;
		public Action<TroubleInfo> ClickedEdit;


		protected override void OnStart()
		{
			base.OnStart();

			_btnEdit.onClick.AddListener(OnEditClick);
			_btnDelete.onClick.AddListener(OnDeleteClick);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_btnEdit.onClick.RemoveListener(OnEditClick);
			_btnDelete.onClick.RemoveListener(OnDeleteClick);
		}

		protected override void OnModelChanged(TroubleInfo model)
		{
			// Shows the description of the trouble passed in.
			_txtDescription.text = model.Description;
		}


		private void OnEditClick()
		{
			ActionUtils.SafeInvoke(ClickedEdit, Model);
		}

		private void OnDeleteClick()
		{
			ActionUtils.SafeInvoke(ClickedDelete, Model);
		}
	}
}
