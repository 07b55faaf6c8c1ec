// Stage 2 from the player (`dotnet run --project player st2`), one command a line:
//   wait 3 | press "UI Root" TextUnDisp | wait 1 | press "UI Root" TextUnDisp        (texts 10, 11)
//   tap BG0Curtain | wait 1 | press "UI Root" TextUnDisp                            (text 13: the ghost comes out)
//   press "UI Root" StageArrow RightBtn | wait 1 | press "UI Root" TextUnDisp        (room 1, first approach, text 19)
//   tap Item0 | wait 1 | press "UI Root" TextUnDisp                                 (the flashlight, text 17)
//   press "UI Root" UseItem ItemBox0 | press "UI Root" UseItem ItemBox0 | wait 1     (its close-up, text 18)
//   tap Light | wait 1 | press "UI Root" TextUnDisp | wait 1.5 | press ClearBtn ClearBtnPush
// Game over: after text 13, three times `press "UI Root" StageArrow RightBtn` (each but the last followed by
// `press "UI Root" StageArrow LeftBtn`; close text 19 after the first), then close text 8.
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage2Tests {
		// From the cut-in to the ghost out in room 1 (text 13 read).
		static GameRun GhostOut(){
			GameRun run = new GameRun("st2");
			run.Do("wait 3");
			Assert.Contains("Text: line 10", run.Look);
			run.Do(Close, "wait 1", Close, "tap BG0Curtain", "wait 1");
			Assert.Contains("Text: line 13", run.Look);
			run.Do(Close);
			return run;
		}

		[Fact]
		public void Stage2IsClearedWithTheFlashlightFromTheCutinToTheSavedProgress(){
			GameRun run = GhostOut();
			run.Do(Arrow + "RightBtn", "wait 1");
			Assert.Contains("tap Item0 Item1 Ghost", run.Look);	// the first approach uncovers the flashlight
			run.Do(Close, "tap Item0", "wait 1");
			Assert.Contains("SystemText: line 17", run.Look);
			Assert.Contains("tap Item1 Ghost", run.Look);	// the switch is not tappable on pickup
			run.Do(Close, Box + "0", Box + "0", "wait 1");
			Assert.Contains("Text: line 18", run.Look);
			run.Do("tap Light", "wait 1");
			Assert.Contains("shown LightOn", run.Look);
			run.Do(Close, "wait 1.5", "press ClearBtn ClearBtnPush", "wait 1");
			run.AssertCleared(2);
		}

		[Fact]
		public void TheGhostReachingItsLastWaypointLoadsGameOver(){
			GameRun run = GhostOut();
			run.Do(Arrow + "RightBtn", "wait 1", Close);
			Assert.Contains("buttons ItemBox0 ItemBox1 ItemBox2 ItemBox3 ItemBox4 LeftBtn RightDummyBtn", run.Look);
			run.Do(Arrow + "LeftBtn", "wait 0.5", Arrow + "RightBtn", "wait 0.5", Arrow + "LeftBtn", "wait 0.5", Arrow + "RightBtn", "wait 1");
			Assert.Contains("Text: line 8", run.Look);
			Assert.Contains("Smile", run.Look);
			run.Do(Close, "wait 1.5");
			Assert.Equal("GameOver", Application.loadedLevelName);
		}
	}
}
