/*
 * Game screen view that holds the transforms, buttons and images the game states use. Whenever its
 * model changes it refreshes the moves-left and level-number labels.
 */
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.UI.Game.Trouble;
using UnityEngine;
using UnityEngine.UI;
namespace ShadowPuzzles.UI.Game
{
	public class GameView : MGComponentWithModel<GameModel>
	{
		[SerializeField] Text _txtStepsLeft;
		[SerializeField] Text _txtLevelNumber;

		public RectTransform TrnsfBackgroundElements;
		public RectTransform TrnsfPuzzleElements;
		public RectTransform TrnsfUpPuzzleElemnt;
		public RectTransform TrnsTutorialElement;
		public Text TxtGameOverState;

		public ExtendedButton BtnPause;
		public GameTroubleController TroubleController;

		public Transform TrnsfForMozaikPanel;
		public GameObject MozaikDecoration;
		public ExtendedImage MozaikFullImage;
		public GameObject ObjHowUseBonus;
		public Text TxtHowUseBonus;

		public Button BtnShowMozaik;

		protected override void OnModelChanged(GameModel model)
		{
			_txtStepsLeft.text = model.StepsLeft.ToString();
			// Level numbers are zero based, so level 0 is shown as 1.
			_txtLevelNumber.text = (model.LevelNumber + 1).ToString();
		}
	}
}
