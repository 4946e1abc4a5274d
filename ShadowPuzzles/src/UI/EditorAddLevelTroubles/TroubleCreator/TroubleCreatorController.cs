/*
 * The shared base for every trouble creator. OnStart builds a fresh T, and the step field edits
 * its StepForAction. Save adds the model to the LevelInfo passed to SetInfo, marks that level
 * unsolved and then destroys the creator. SetInfo must run before Save is clicked. The pop-up
 * controller calls it right after it instantiates the creator.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleCreator
{
	internal abstract class TroubleCreatorController<T> : MGComponentWithModel<T>, ITroubleCreatorController where T : TroubleInfo, new()
	{
		[SerializeField]
		private Button _btnClose;

		[SerializeField]
		private Button _btnSave;

		[SerializeField]
		private InputField _inptStepForAction;

		private LevelInfo _levelInfo;

		#region Initialize

		protected override void OnStart()
		{
			base.OnStart();

			Model = new T();

			_btnClose.onClick.AddListener(OnCloseClick);
			_btnSave.onClick.AddListener(OnSaveClick);

			_inptStepForAction.contentType = InputField.ContentType.IntegerNumber;
			_inptStepForAction.onEndEdit.AddListener(OnEndInputStepForAction);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_btnClose.onClick.RemoveListener(OnCloseClick);
			_btnSave.onClick.RemoveListener(OnSaveClick);

			_inptStepForAction.onEndEdit.RemoveListener(OnEndInputStepForAction);
		}

		private void OnCloseClick()
		{
			CloseCreator();
		}

		private void OnSaveClick()
		{
			// A model that is already in the list is not added again, and the level keeps its
			// flag.
			if (!_levelInfo.LstTroubles.Contains(Model))
			{
				// Marking the level unsolved is what later lets the scene's SaveLevel copy the
				// troubles into the app model.
				_levelInfo.IsLevelHaveSolution = false;
				_levelInfo.LstTroubles.Add(Model);
				_levelInfo.SetChanged();
			}

			CloseCreator();
		}

		public void CloseCreator()
		{
			// Deactivating hides the creator at once, because Unity's Destroy takes effect only
			// after the current frame.
			gameObject.SetActive(false);
			GameObject.Destroy(this.gameObject);
		}

		/// <summary>
		/// Sets the step the obstacle fires on, clamped to 0..100; text that does not parse is
		/// ignored.
		/// </summary>
		private void OnEndInputStepForAction(string value)
		{
			int intValue;
			if (int.TryParse(value, out intValue))
			{
				// For example, entering 150 stores 100, and entering -5 stores 0.
				intValue = Mathf.Clamp(intValue, 0, 100);

				Model.StepForAction = intValue;
				Model.SetChanged();
			}
		}

		/// <summary>
		/// The creators that override this call it first and then fill their own fields.
		/// </summary>
		protected override void OnModelChanged(T model)
		{
			_inptStepForAction.text = Model.StepForAction.ToString();
		}

		/// <summary>
		/// Called by the trouble-type pop-up right after it creates the creator.
		/// </summary>
		public void SetInfo(LevelInfo info)
		{
			_levelInfo = info;
		}

		#endregion
	}
}
