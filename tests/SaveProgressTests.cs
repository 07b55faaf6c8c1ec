using UnityEngine;
using Xunit;

namespace Tests {
	// Clearing a stage: SavetoSaver.StageSave records progress in PlayerPrefs, which outlasts the run.
	public class SaveProgressTests {
		// Loads a stage scene holding a SavetoSaver and runs one frame, so its Start reads the stage number.
		static SavetoSaver LoadStage(string scene) {
			SavetoSaver saver = null;
			Engine.RegisterScene(scene, () => saver = new GameObject("SavetoSaver").AddComponent<SavetoSaver>());
			Engine.LoadScene(scene);
			Engine.Frame();
			return saver;
		}

		[Fact]
		public void ReplayingAnEarlierStageKeepsTheHighestClearForTheNextRun() {
			// The clear log StageSave posts goes to the loopback server, not out; only PlayerPrefs is checked.
			GameServer.LocalServer.Start();
			Engine.DataPath = GameRun.Fresh("game-run");
			Engine.Reset();
			LoadStage("st5").StageSave();
			LoadStage("st2").StageSave();

			Engine.Reset();	// PlayerPrefs read back from the file, as on the next launch
			Assert.Equal(5, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_5"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_2"));
			Assert.Equal("", PlayerPrefs.GetString("ClearStage_3"));
		}
	}
}
