// Stage 4 from the player (`dotnet run --project player st4`), in shorthand: "close N" is N times `wait 0.6` then
// `press "UI Root" TextUnDisp`; "arrow X" is `press "UI Root" StageArrow X` then `wait 0.6`; the rest are the player's own commands.
//   wait 3; close 17; arrow GoBtn3; arrow RightBtn; arrow RightBtn; arrow LeftBtn; arrow RightBtn; arrow LeftBtn; arrow LeftBtn;
//   close 8; wait 1.1; press ClearBtn ClearBtnPush; wait 1
// Scene data: the red and blue cards (Item0, Item1) and the mark in room 3, the puzzle room.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class Stage4Tests {
		const string UI = "press \"UI Root\" ";
		// The talk (32 to 48), then into room 3.
		const string ToRoom3 = "wait 3; close 17; arrow GoBtn3";
		const string Right = "arrow RightBtn; arrow RightBtn; arrow LeftBtn; arrow RightBtn; arrow LeftBtn; arrow LeftBtn";
		const string Clear = "close 8; wait 1.1; press ClearBtn ClearBtnPush; wait 1";

		// Expands the shorthand into player commands.
		static string[] Steps(string steps) => steps.Split("; ").SelectMany(s => s.Split(' ') switch {
			["close", var n] => Enumerable.Repeat(new[] { "wait 0.6", UI + "TextUnDisp" }, int.Parse(n)).SelectMany(c => c),
			["arrow", var b] => new[] { UI + "StageArrow " + b, "wait 0.6" },
			_ => new[] { s } }).ToArray();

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
			Assert.Contains("Rectangle = rectangle", run.Look);
			Assert.Equal(4, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_4"));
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
