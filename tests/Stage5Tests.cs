// Stage 5 from the player (`dotnet run --project player st5`): ToGhost below, then Clear (or GameOver), in shorthand
// (see GameRun.Steps).
// Scene data: all in the care room (5): the ghost with its hands, the padlock behind the curtain opening the three dials'
// close-up (Tenkey), the first-aid kit and its three items; the dummy bottom arrow is pressed as `press GameManager StageArrow DummyBottomBtn`.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage5Tests {
		const string Dummy = "press GameManager StageArrow DummyBottomBtn";
		// Into the care room, its talk, the curtain opened (the padlock behind it) and the ghost's arrival: 76 closed.
		const string ToGhost = "wait 3; arrow GoBtn5; close 5; wait 1; close 1; wait 0.4; close 4; tap Curtain_Close; wait 0.4; close 2; wait 1; close 2";
		// The flashlight switched on and marked, shown to the ghost; its talk; the padlock's dials set to 3 1 8; the key's talk.
		const string ToPadlock = "box 0; box 0; tap Light; " + UI + "GimmicItemUnDisp; box 0; tap Ghost; wait 3.5; close 11; tap Lock";
		const string Clear = "tap No0 3; tap No1 1; tap No2 8; close 4; wait 1.1; press ClearBtn ClearBtnPush; wait 1";
		// The ghost comes closer at each dummy press (three steps); the fourth press brings 8, then the fade to GameOver.
		const string GameOver = Dummy + "; close 2; " + Dummy + "; close 2; " + Dummy + "; close 2; " + Dummy + "; close 1; wait 1.1";

		static GameRun ToTheGhost(){
			GameRun run = new GameRun("st5");
			Assert.Contains("CutinLabel: 第五章", run.Look);
			run.Do(Steps(ToGhost));
			Assert.Contains("tap Curtain_Open Curtain_Open1 Ghost GhostHand FirstAidKit Item0 Item1 Item2\n", run.Look);
			Assert.EndsWith("DummyBottomBtn", run.Look);
			return run;
		}

		static GameRun ToThePadlock(){
			GameRun run = ToTheGhost();
			run.Do(Steps(ToPadlock));
			Assert.Contains("close-up Tenkey", run.Look);
			Assert.Contains("Lock No0 No1 No2", run.Look);
			return run;
		}

		static string Dials => string.Join(" ", new[] { 0, 1, 2 }.Select(i => GameObject.Find("No" + i).GetComponent<tk2dSprite>().spriteName));

		[Fact]
		public void Stage5IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = ToThePadlock();
			run.Do(Steps(Clear));
			Assert.Contains("items itembox_flashlight* itembox_key", run.Look);
			run.AssertCleared(5);
		}

		[Fact]
		public void TheGhostComingCloserPastItsLastStepIsTheGameOver(){
			GameRun run = ToTheGhost();
			run.Do(Steps(GameOver.Replace("; close 1; wait 1.1", "; wait 0.6")));
			Assert.Contains("Text: line 8", run.Look);
			Assert.Equal(1.6f, GameObject.Find("Ghost").transform.localScale.x, 3);	// at its last step
			run.Do(Steps("close 1; wait 1.1"));
			Assert.Equal("GameOver", Application.loadedLevelName);
		}

		[Fact]
		public void EachDialStepsUpAndWrapsFromNineToZero(){
			GameRun run = ToThePadlock();
			run.Do(Steps("tap No2 9"));
			Assert.Equal("st5_number0 st5_number0 st5_number9", Dials);
			run.Do(Steps("tap No2 9; tap No1 11; tap No0 3"));	// 18 taps is 8, 11 taps is 1
			Assert.Contains("close-up itembox_key", run.Do("wait 0.6", "look"));
			Assert.Contains("SystemText: line 89", run.Look);
		}
	}
}
