/*
 * Checks app start-up on the test engine: a first start builds and saves a model with its defaults
 * (50 coins, 5 lives, only level 0 unlocked), and a restart over the same documents folder, which
 * TestEngine.Start returns and takes back, loads what was saved. Other tests cover a stored model
 * of another data version, the lives refill run over frames, and the connection check.
 */
using System;
using System.IO;
using ShadowPuzzles.States;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using Xunit;

namespace ShadowPuzzles.Tests
{
	public sealed class AppStartTests
	{
		[Fact]
		public void FirstStartBuildsAndSavesTheModelAndASecondStartLoadsIt()
		{
			string documents = TestEngine.Start();
			AppController controller = TestEngine.StartApp();

			Assert.True(controller.IsReady);
			Assert.IsType<AppReadyState>(controller.StateMachine.State);
			AppModel saved = Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME);
			Assert.Equal(50, saved.Player.Coins);
			Assert.Equal(5, saved.Player.Lives);
			Assert.True(saved.Player.Statistic.Levels[0].IsLevelUnlocked);
			Assert.False(saved.Player.Statistic.Levels[1].IsLevelUnlocked);

			// SetChanged without an explicit Save is enough: the restarted app reads 77.
			controller.Model.Player.Coins = 77;
			controller.Model.SetChanged();
			TestEngine.Start(documents);
			Assert.Equal(77, TestEngine.StartApp().Model.Player.Coins);
		}

		[Fact]
		public void AModelOfAnotherDataVersionIsRebuilt()
		{
			string documents = TestEngine.Start();
			AppModel model = TestEngine.StartApp().Model;
			model.Player.Coins = 3;
			model.Save();
			string path = Path.Combine(documents, "model.json");
			// Rewrites the stored data version from 29 to 28; the restart then rebuilds the model,
			// so the coins go back to 50.
			File.WriteAllText(path, File.ReadAllText(path).Replace("\"<ClienDataVersion>k__BackingField\": 29", "\"<ClienDataVersion>k__BackingField\": 28"));

			TestEngine.Start(documents);
			Assert.Equal(50, TestEngine.StartApp().Model.Player.Coins);
		}

		[Fact]
		public void LivesRefillOnePerHalfHourUpToFive_AllAfterAYearChange_AndABackwardClockEmptiesThem()
		{
			TestEngine.Start();
			AppModel model = TestEngine.StartApp().Model;
			model.Player.Lives = 2;
			// 65 minutes hold two whole half-hours, so 2 lives become 4; the 70 frames give the
			// app time to apply it.
			model.Player.TimeOfLastRespawningLive = DateTime.Now.AddMinutes(-65);
			TestEngine.Frames(70);
			Assert.Equal(4, model.Player.Lives);

			model.Player.TimeOfLastRespawningLive = DateTime.Now.AddHours(-3);
			TestEngine.Frames(70);
			Assert.Equal(5, model.Player.Lives);

			model.Player.Lives = 1;
			model.Player.TimeOfLastRespawningLive = new DateTime(DateTime.Now.Year - 1, 12, 31, 23, 59, 59);
			TestEngine.Frames(70);
			Assert.Equal(5, model.Player.Lives);

			model.Player.Lives = 3;
			// A last refill an hour in the future reads as a clock set back, which empties the
			// lives.
			model.Player.TimeOfLastRespawningLive = DateTime.Now.AddHours(1);
			TestEngine.Frames(70);
			Assert.Equal(0, model.Player.Lives);
		}

		[Fact]
		public void WithNoNetworkTheConnectionCheckFails()
		{
			TestEngine.Start();
			Assert.False(TestEngine.StartApp().CheckInternetConnection());
		}
	}
}
