/*
 * Pop-up that announces an unlocked episode; it turns its first start argument, a level number,
 * into the episode number shown in the title.
 */
using UnityEngine;
using SyroLio.UI;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Map.PopUps
{
	public sealed class CorrectAnswerPopUpController : UIAnimPopUpController
	{
		const string kTextTittle = "Episode {0} Unlocked!";

		[SerializeField]
		Text _txtTittle;

		public override void OnStart(object[] args)
		{
			base.OnStart(args);
			string strEpisodeNumber = AppConfig.Map.GetEpisodeByLevel((int)args[0]).ToString();
			_txtTittle.text = string.Format(kTextTittle, strEpisodeNumber);
		}
	}
}
