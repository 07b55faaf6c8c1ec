// Stage 7 from the player (`dotnet run --project player st7`): ToRiddle, Riddle and ToChoice below, then Clear (or GameOver), in
// shorthand (see GameRun.Steps); `press UIInputText Type TEXT` types into the answer input.
// Scene data: the ghost and the hint in the classroom (room 1); both lockers' letters and the third letter in room 8.
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage7Tests {
		// The talk, the corridor, the classroom twice, the dummy arrow: the ghost asks its riddle (0 and the answer panel).
		const string ToRiddle = "wait 3; close 2; arrow BottomBtn; arrow BottomBtn; arrow RightBtn; arrow GoBtn1; arrow LeftBtn; "
			+ "press \"UI Root\" StageArrow RightBtn; close 2; press GameManager StageArrow RightDummyBtn; wait 1; close 8";
		const string Riddle = "press UIInputText Type getabako; press GameManager SolveCheck; close 3";
		// The lockers' room, opened by the answer: three letters, back to the classroom, where the ghost offers its choice.
		const string ToChoice = "arrow RightBtn; arrow GoBtn3; arrow LeftBtn; arrow GoBtn8; close 4; tap LockerDoor0; tap Item0; close 1; "
			+ "tap LockerDoor1; tap Item1; close 1; tap Item2; close 1; arrow BottomBtn; arrow BottomBtn; arrow RightBtn; arrow GoBtn1; close 1; wait 1.5; tap Ghost";
		const string Clear = "press GameManager GhostPassLeter 2; wait 4; close 2; wait 1.1; press ClearBtn ClearBtnPush; wait 1";
		// Any other letter: 173, then 8, then the fade to the GameOver scene.
		const string GameOver = "press GameManager GhostPassLeter 1; close 2; wait 1.1";

		static GameRun ToTheChoice(){
			GameRun run = new GameRun("st7");
			Random.seed = 1;
			Assert.Contains("CutinLabel: 第七章", run.Look);
			run.Do(Steps(ToRiddle + "; " + Riddle + "; " + ToChoice));
			Assert.Contains("st7Choice = choice", run.Look);
			Assert.Contains("items itembox_flashlight itembox_letter_mini0 itembox_letter_mini1 itembox_letter_mini2 -", run.Look);
			return run;
		}

		[Fact]
		public void Stage7IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = ToTheChoice();
			run.Do(Steps(Clear));
			Assert.Contains("items itembox_flashlight - - - -", run.Look);
			run.AssertCleared(7);
		}

		[Fact]
		public void AnotherLetterForTheGhostIsTheGameOver(){
			GameRun run = ToTheChoice();
			run.Do(Steps(GameOver));
			Assert.Equal("GameOver", Application.loadedLevelName);
		}

		[Fact]
		public void AWrongAnswerIsClearedAndAskedAgainTheLockersRoomOpensOnlyOnTheAnswer(){
			GameRun run = new GameRun("st7");
			Random.seed = 1;
			run.Do(Steps("wait 3; close 2; arrow BottomBtn; wait 0.6"));
			Assert.DoesNotContain("GoBtn8", run.Look);	// locked: seen dimmed, not pressable
			run.Do(Steps("arrow BottomBtn; arrow RightBtn; arrow GoBtn1; arrow LeftBtn; press \"UI Root\" StageArrow RightBtn; close 2; "
				+ "press GameManager StageArrow RightDummyBtn; wait 1; close 8; press UIInputText Type tegam"));
			Assert.Contains("InputLabel: tegam", run.Look);
			run.Do(Steps("press GameManager SolveCheck; wait 0.6"));
			Assert.Contains("GhostText: line 373", run.Look);
			Assert.DoesNotContain("Inputtext", run.Look);
			run.Do(Steps("close 1; wait 0.6"));
			Assert.Contains("Text: line 374", run.Look);
			run.Do(Steps("close 1; tap Ghost"));
			Assert.Contains("Inputtext = answer", run.Look);
			Assert.DoesNotContain("InputLabel", run.Look);	// emptied, and the input too
			Assert.Equal("", Object.FindObjectOfType<UIInput>().value);
			// Trailing spaces (a full-width one too) are dropped; "テガミ" is the other family of answers: 168.
			run.Do(Steps("press UIInputText Type \"テガミ　 \"; press GameManager SolveCheck; wait 0.6"));
			Assert.Contains("Text: line 168", run.Look);
			run.Do(Steps("close 3; arrow RightBtn; arrow GoBtn3; arrow LeftBtn"));
			Assert.Contains("GoBtn8", run.Look);
		}
	}
}
