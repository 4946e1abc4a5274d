/*
 * Uploads the player's progress to a Facebook graph object: the data version, level progress,
 * coins, costumes and bonuses go as strings under the keys from AppConfig.Facebook through
 * FacebookUpdateObjectCommand, and a five-second timeout is armed. Success clears
 * NeedSaveFacebookData and failure or timeout sets it, and either way the result goes out through
 * FacebookProgressSaved before the command finishes.
 */
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.Social.TheFacebook;
using ShadowPuzzles.States;
using ShadowPuzzles.UI.Utils;

namespace ShadowPuzzles.Commands
{
	internal sealed class SaveFacebookProgressCommand : AppState
	{
		private const int kMaxSecondForSaving = 5;

		public SaveFacebookProgressCommand()
		{
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			Dictionary<string, string> saveData = new Dictionary<string, string>();
			saveData[AppConfig.Facebook.KeyCliendDataVersion] = AppModel.Instance.ClienDataVersion.ToString(); 
			saveData[AppConfig.Facebook.KeyProgress] = ProgressSavingInFacebookUtil.GetPlayerStatisticData();
			saveData[AppConfig.Facebook.KeyMoney] = AppModel.Instance.Player.Coins.ToString();
			saveData[AppConfig.Facebook.KeyFairyCostumes] = ProgressSavingInFacebookUtil.GetFairyData();
			saveData[AppConfig.Facebook.KeyBonuses] = ProgressSavingInFacebookUtil.GetPlayerBonusesData();

			MonoCommand.Execute<FacebookUpdateObjectCommand>(new FacebookObjectParameters(AppConfig.Facebook.GraphObjectName, saveData)).AsyncToken.AddResponder(new Responder<FacebookUpdateObjectCommand>(OnDataSave, OnDataSaveFault));
			// A single timed update; if no reply has come within five seconds the save is handled
			// as a failure.
			ScheduleUpdate(kMaxSecondForSaving, false);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
			// No reply exists on timeout, so null stands for the command.
			OnDataSaveFault(null);
		}

		private void OnDataSave(FacebookUpdateObjectCommand command)
		{
			Model.NeedSaveFacebookData = false;
			ActionUtils.SafeInvoke(Controller.FacebookProgressSaved, true);
			FinishCommand(true);
		}

		private void OnDataSaveFault(FacebookUpdateObjectCommand command)
		{
			Model.NeedSaveFacebookData = true;
			ActionUtils.SafeInvoke(Controller.FacebookProgressSaved, false);
			FinishCommand(false);
		}
	}
}
