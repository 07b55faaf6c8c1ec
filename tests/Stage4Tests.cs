// Stage 4 from the player (`dotnet run --project player st4`), in shorthand (see GameRun.Steps):
//   wait 3; close 17; arrow GoBtn3; arrow RightBtn; arrow RightBtn; arrow LeftBtn; arrow RightBtn; arrow LeftBtn; arrow LeftBtn;
//   close 8; wait 1.1; press ClearBtn ClearBtnPush; wait 1
// Scene data: the red and blue cards (Item0, Item1) and the mark in room 3, the puzzle room.
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage4Tests {
		// The talk (32 to 48), then into room 3.
		const string ToRoom3 = "wait 3; close 17; arrow GoBtn3";
		const string Right = "arrow RightBtn; arrow RightBtn; arrow LeftBtn; arrow RightBtn; arrow LeftBtn; arrow LeftBtn";
		const string Clear = "close 8; wait 1.1; press ClearBtn ClearBtnPush; wait 1";

		static GameRun ToTheSequence(){
			GameRun run = new GameRun("st4");
			Random.seed = 1;	// no floating ghost in room 3
			Assert.Contains("CutinLabel: 第四章", run.Look);
			run.Do(Steps(ToRoom3));
			Assert.Contains("RoomName = name3", run.Look);
			Assert.Contains("shown Item0 Item1 Mark\n", run.Look);
			Assert.EndsWith("LeftBtn RightBtn", run.Look);
			return run;
		}

		[Fact]
		public void Stage4IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = ToTheSequence();
			run.Do(Steps(Right + "; wait 0.4"));
			Assert.True(Object.FindObjectOfType<GM_St4>().GameClear);
			Assert.Contains("Text: line 55", run.Look);
			Assert.Contains("RoomName = name4", run.Look);
			run.Do(Steps(Clear));
			run.AssertCleared(4);
		}

		[Fact]
		public void ArrowsInRoom3AreTheSequenceAndAWrongOneBringsText54AndARetry(){
			GameRun run = ToTheSequence();
			run.Do(Steps("arrow RightBtn"));
			Assert.Contains("RoomName = name3", run.Look);	// the arrow stays in room 3
			Assert.Contains("\nshown \n", run.Look);	// the mark and cards hide on the first input
			run.Do(Steps("arrow RightBtn; arrow LeftBtn; arrow RightBtn; arrow LeftBtn; arrow RightBtn; wait 0.4"));	// the sixth is wrong
			Assert.Contains("Text: line 54", run.Look);
			Assert.Contains("shown Item0 Item1 Mark\n", run.Look);
			Assert.DoesNotContain("RightBtn", run.Look);
			Assert.Equal(0, Object.FindObjectOfType<GM_St4>().ClearCnt);
			run.Do(Steps("close 1"));
			Assert.EndsWith("LeftBtn RightBtn", run.Look);
			run.Do(Steps(Right + "; " + Clear));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_4"));
		}
	}
}
