/*
 * Plays stage 1 as a script of player commands, from the cut-in through the talk, both arrows and
 * the curtain, to the clear button, then checks the saved progress with GameRun.AssertCleared.
 */
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage1Tests {
		[Fact]
		public void Stage1IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = new GameRun("st1");
			Assert.Contains("CutinLabel: 第一章", run.Look);
			run.Do("wait 3", Close, "wait 1", Close, "wait 4");	// text 2 closed: the night fade, then text 3
			Assert.Contains("Text: line 3", run.Look);
			run.Do(Close, "wait 1", Close, Arrow + "RightBtn");
			Assert.Contains("buttons ItemBox0 ItemBox1 ItemBox2 ItemBox3 ItemBox4 RightDummyBtn", run.Look);
			// The dummy right arrow is pressed on GameManager rather than through the Arrow
			// shorthand; three texts follow before the left arrow.
			run.Do("press GameManager StageArrow RightDummyBtn", "wait 1", Close, "wait 1", Close, "wait 1", Close, Arrow + "LeftBtn", "wait 1.5");
			Assert.Contains("Text: line 8", run.Look);
			run.Do(Close, "tap BG0Curtain", "wait 1");
			Assert.Contains("shown BG0Curtain NightBg Ghost", run.Look);
			run.Do(Close, "wait 1.5", "press ClearBtn ClearBtnPush", "wait 1");
			run.AssertCleared(1);
		}
	}
}
