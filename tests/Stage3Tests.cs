// Stage 3 from the player (`dotnet run --project player st3`), one command a line:
//   wait 3 | tap Item0 | wait 1 | press "UI Root" TextUnDisp | wait 1 | press "UI Root" TextUnDisp | wait 1
//   press "UI Root" TextUnDisp                                                       (the battery, texts 21, 22, 23)
//   press "UI Root" UseItem ItemBox0 | press "UI Root" UseItem ItemBox0              (the flashlight's close-up, text 24)
//   press "UI Root" UseItem ItemBox1 | wait 1 | tap Light | tap Light | wait 1       (battery in: texts 25, 26, light on)
//   press "UI Root" TextUnDisp | press "UI Root" StageArrow RightBtn | wait 1        (room 1, the ghost steps closer)
//   press "UI Root" UseItem ItemBox0 | tap Ghost | wait 4 | press "UI Root" TextUnDisp   (the ghost vanishes, text 28)
//   press "UI Root" StageArrow RightBtn | wait 7                                     (room 2: the big ghost, text 29)
//   press "UI Root" TextUnDisp | wait 1 | press "UI Root" TextUnDisp | wait 1 | press "UI Root" TextUnDisp   (30, 31)
//   wait 1.5 | press ClearBtn ClearBtnPush
// Game over: each step right from room 0 brings the ghost closer, the third to its last waypoint (text 8):
//   wait 3 | press "UI Root" StageArrow RightBtn | wait 1 | press "UI Root" StageArrow LeftBtn | wait 1
//   press "UI Root" StageArrow RightBtn | wait 1 | press "UI Root" StageArrow LeftBtn | wait 1
//   press "UI Root" StageArrow RightBtn | wait 1 | press "UI Root" TextUnDisp | wait 1.5            (the GameOver scene)
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage3Tests {
		const string NoArrows = "buttons ItemBox0 ItemBox1 ItemBox2 ItemBox3 ItemBox4";

		static float BigGhostAlpha => GameObject.Find("BigGhost").GetComponent<UI2DSprite>().color.a;

		[Fact]
		public void Stage3IsClearedAfterTheBigGhostFadesFromTheCutinToTheSavedProgress(){
			GameRun run = new GameRun("st3");
			run.Do("wait 3", "tap Item0", "wait 1");
			Assert.Contains("items itembox_flashlight itembox_battery", run.Look);
			run.Do(Close, "wait 1", Close, "wait 1", Close, Box + "0", Box + "0", "wait 1");
			Assert.Contains("SystemText: line 24", run.Look);
			Assert.EndsWith(NoArrows, run.Look);	// texts 24 and 25 cannot be closed
			run.Do(Box + "1", "wait 1");
			Assert.Contains("SystemText: line 25", run.Look);
			run.Do("tap Light", "wait 1");
			Assert.Contains("SystemText: line 26", run.Look);
			run.Do("tap Light");
			Assert.Contains("shown LightBright", run.Look);
			run.Do(Close, Arrow + "RightBtn", "wait 1", Box + "0", "tap Ghost", "wait 4");
			Assert.Contains("Text: line 28", run.Look);
			Assert.Contains("tap \n", run.Look);	// the ghost is gone
			run.Do(Close, Arrow + "RightBtn", "wait 4");
			// The big ghost shows for 2 s after the 2 s fade to room 2, then fades out over a second.
			Assert.Equal(0.7f, BigGhostAlpha, 2);
			run.Do("wait 0.5");
			Assert.InRange(BigGhostAlpha, 0.2f, 0.5f);
			run.Do("wait 0.6");
			Assert.Equal(0f, BigGhostAlpha);
			run.Do("wait 2");
			Assert.Contains("Text: line 29", run.Look);
			run.Do(Close, "wait 1", Close, "wait 1", Close);
			Assert.EndsWith(NoArrows, run.Look);	// no way out of room 2 while the clear fades in
			run.Do("wait 1.5", "press ClearBtn ClearBtnPush", "wait 1");
			run.AssertCleared(3);
		}

		[Fact]
		public void TheGhostReachingItsLastWaypointLoadsGameOver(){
			GameRun run = new GameRun("st3");
			run.Do("wait 3", Arrow + "RightBtn", "wait 1");
			Assert.EndsWith(NoArrows + " LeftBtn RightDummyBtn", run.Look);	// the dummy holds the right arrow
			run.Do(Arrow + "LeftBtn", "wait 1", Arrow + "RightBtn", "wait 1", Arrow + "LeftBtn", "wait 1", Arrow + "RightBtn", "wait 1");
			Assert.Contains("Text: line 8", run.Look);
			Assert.True(GameObject.Find("Smile").renderer.enabled);
			run.Do(Close, "wait 1.5");
			Assert.Equal("GameOver", Application.loadedLevelName);
		}
	}
}
