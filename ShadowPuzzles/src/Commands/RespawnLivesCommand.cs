/*
 * Refills the player's lives over time: on start, and then on a repeating one-second schedule, it
 * works out the seconds left to the next life, reports them through TimeLeftForLiveRespawnChanged
 * and grants lives once that reaches zero. Times are compared as seconds from the start of the
 * year, and a last refill in an earlier year grants a full set of lives. A clock set earlier than
 * the last refill time takes all lives away.
 */
using SyroLio.Core;
using SyroLio.Social.TheFacebook;
using ShadowPuzzles.States;
using System;
using UnityEngine;

namespace ShadowPuzzles.Commands
{
	internal sealed class RespawnLivesCommand : AppState
	{
		/// <summary>
		/// Caps the countdown below one hour.
		/// </summary>
		private const int kMaxTimeLeftToRespawn = 3599; // 59*60 + 59

		public RespawnLivesCommand()
		{
		}

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
			DetectTimeForNextRespawn();
			ScheduleUpdate(1, true);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			// Checked before any refill, so a clock turned back never grants lives; the timestamp
			// is reset to now so counting starts over from the current clock.
			if (IsPlayerCheating())
			{
				Model.Player.Lives = 0;
				Model.Player.TimeOfLastRespawningLive = DateTime.Now;
				Model.SetChanged();
				return;
			}

			DetectTimeForNextRespawn();

			// Example with MaxLives 5, 3 lives and 1800 seconds per life: a refill 3700 seconds
			// ago gives 3700 / 1800 = 2 lives, and Min(3 + 2, 5) leaves 5.
			if (Model.Player.TimeLeftToNextLiveRespawningInSecond == 0 && Model.Player.Lives < AppConfig.Game.MaxLives)
			{
				Model.Player.Lives = Mathf.Min(Model.Player.Lives + NumberLivesForRespawning(), AppConfig.Game.MaxLives);
				Model.Player.TimeOfLastRespawningLive = DateTime.Now;
				Model.SetChanged();
			}
		}

		private int NumberLivesForRespawning()
		{
			int numberLives = 0;
			// A refill in an earlier year cannot be compared by seconds from the start of the
			// year, so a full refill is given.
			if (Model.Player.TimeOfLastRespawningLive.Year != DateTime.Now.Year)
			{
				numberLives = AppConfig.Game.MaxLives;
			}
			else
			{
				int currentTime = DateUtils.SecondsFromStartYear(DateTime.Now);
				int lastTimeFixed = DateUtils.SecondsFromStartYear(Model.Player.TimeOfLastRespawningLive);
				int elapsedSeconds = currentTime - lastTimeFixed;
				numberLives = elapsedSeconds / AppConfig.Game.NeedSecondToRespawnOnLife;
			}
			return numberLives;
		}

		private bool IfFirstRespawning()
		{
			return Model.Player.TimeOfLastRespawningLive == DateUtils.DefaultDateTime;
		}

		private void DetectTimeForNextRespawn()
		{
			// At full lives the timestamp keeps moving to now, so after a life is lost the wait
			// runs from that moment.
			if (Model.Player.Lives >= AppConfig.Game.MaxLives)
			{
				Model.Player.TimeLeftToNextLiveRespawningInSecond = 0;
				Model.Player.TimeOfLastRespawningLive = DateTime.Now;
			}
			else
			{
				int currentDateInSecond = DateUtils.SecondsFromStartYear(DateTime.Now);
				int playerLastFixingInSecond = DateUtils.SecondsFromStartYear(Model.Player.TimeOfLastRespawningLive) + AppConfig.Game.NeedSecondToRespawnOnLife;
				// Example: last refill at 1000 seconds, now 2000, gives 1000 + 1800 - 2000 = 800
				// seconds left. A refill in an earlier year leaves none, so the new year's full
				// refill is given.
				Model.Player.TimeLeftToNextLiveRespawningInSecond = Model.Player.TimeOfLastRespawningLive.Year != DateTime.Now.Year ? 0 :
					Mathf.Clamp(playerLastFixingInSecond - currentDateInSecond, 0, kMaxTimeLeftToRespawn);
			}

			// Sent on every tick, including when the count stays the same.
			ActionUtils.SafeInvoke(Controller.TimeLeftForLiveRespawnChanged, Model.Player.TimeLeftToNextLiveRespawningInSecond);
		}

		private bool IsPlayerCheating()
		{
			return DateTime.Now < Model.Player.TimeOfLastRespawningLive;
		}
	}
}
