/*
 * Pop-up shown before a math question that can unlock a locked episode. It takes a QuestionInfo as
 * the first start argument and puts its answer time into the description. It also shows the fairy
 * in its pointing state, and a release of the primary mouse button closes it.
 */
using UnityEngine;
using SyroLio.UI;
using UnityEngine.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Components;
using ShadowPuzzles.UI.Game.Unit;
using animationsyur;

namespace ShadowPuzzles.UI.Map.PopUps
{
	public class BeforeMathQuestionPopUpController : UIPopUpController
	{
		const string kTextDescription = "Oh, next episode is locked. But don`t worry! You can try to unlock it now for free by answering a simple math question. Are you ready? You will have {0} seconds to reply"; 

		[SerializeField]
		FairyUnitController _fairy;
		[SerializeField]
		Text _txtBeforeText;

		QuestionInfo _questionInfo;
	
		protected override void OnEnable()
		{
			base.OnEnable();
			// Each time the pop-up is enabled, the fairy is put on the pop-up's layer with order
			// 90.
			_fairy.gameObject.SetLayer(this.gameObject.layer);
			_fairy.gameObject.SetOrderLayer(90);
			_fairy.ApplyState(EFairyState.Point, false, 1f);
		}

		public override void OnStart(object[] args)
		{
			base.OnStart(args);
			// A first argument that is not a QuestionInfo becomes null, and the next line then
			// fails.
			_questionInfo = args[0] as QuestionInfo;
			_txtBeforeText.text = string.Format(kTextDescription, _questionInfo.TimeForAnswer);
		}

		protected override void Update()
		{
			base.Update();
			if(Input.GetMouseButtonUp(0))
				Close();
		}
	}
}
