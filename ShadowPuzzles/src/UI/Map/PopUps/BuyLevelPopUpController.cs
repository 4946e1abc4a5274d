/*
 * Pop-up that unlocks a level's episode for coins. Its start arguments are the level number and
 * whether the level is locked after a wrong answer, which picks one of two title images. A buy
 * click with enough coins deducts the price, moves the level from the wrong-answer list to the
 * correct-answer list, marks the model changed and closes with Result true. Without enough coins,
 * it opens the coin shop and stays open.
 */
using UnityEngine;
using SyroLio.UI;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ShadowPuzzles.UI.Map.PopUps
{
	sealed class BuyLevelPopUpController : UIAnimPopUpController
	{
		const string kTextTittle = "Unlock Episode {0}!";
		const string kTextButton = "Unlock Now For {0}";

		[SerializeField]
		Text _txtTittle;
		[SerializeField]
		ExtendedButton _btnBuy;
		[SerializeField]
		Image _imgTittleForIncorrect;
		[SerializeField]
		Image _imgTittleForUnlock;

		int _levelNumber;
		bool _result;

		/// <summary>
		/// Stays false unless a purchase completed, so any other way of closing reports no unlock.
		/// </summary>
		public override object Result { get { return _result; } }

		int Price { get { return AppConfig.Purchases.CoinsForUnlockEpisode; } }

		public override void OnStart(object[] args)
		{
			base.OnStart(args);
			_levelNumber = (int)args[0];
			bool isLevelClosedBcsHeAnsweredIncorrect = (bool)args[1];
			_imgTittleForIncorrect.gameObject.SetActive(isLevelClosedBcsHeAnsweredIncorrect);
			_imgTittleForUnlock.gameObject.SetActive(!isLevelClosedBcsHeAnsweredIncorrect);

			string strEpisodeNumber = AppConfig.Map.GetEpisodeByLevel(_levelNumber).ToString();
			_txtTittle.text = string.Format(kTextTittle, strEpisodeNumber);
			_btnBuy.Label.text = string.Format(kTextButton, AppConfig.Purchases.CoinsForUnlockEpisode);
			_btnBuy.onClick.AddListener(this.OnBuyClick);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_btnBuy.onClick.RemoveListener(this.OnBuyClick);
		}

		void OnBuyClick()
		{
			SoundManager.Instance.PlayTapEffect();
			// For example, with 30 coins against a price of 50 the shop opens; with 60 coins, 10
			// remain after unlocking.
			if(AppModel.Instance.Player.Coins >= Price)
			{
				AppModel.Instance.Player.Coins -= Price;
				AppModel.Instance.Player.LstOfLevelWrongAnswers.Remove(_levelNumber);
				AppModel.Instance.Player.LstOfLevelCorrectAnswers.Add(_levelNumber);
				AppModel.Instance.SetChanged();
				_result = true;
				Close();
			}
			else
				UIManager.OpenPopUp<ShadowPuzzles.UI.PopUps.BuyGameCoinsPopUpController>();
		}
	}
}
