// Stage 8 from the player (`dotnet run --project player st8`): ToCanvas below, then Clear (or GameOver), in shorthand
// (see GameRun.Steps).
// Scene data: the art room (room 9) holds the ghost, the canvases, the poster and the three cleaning things; the canvas
// close-up holds both dirt layers, the dirt to tap and the clean picture.
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage8Tests {
		// The talk, the corridor, the art room, the ghost at the canvas, then turpentine, knife and cloth into boxes 1, 2, 3, and
		// the canvas close-up opened.
		const string ToArtRoom = "wait 3; close 5; arrow RightBtn; arrow GoBtn3; arrow LeftBtn; close 6; arrow GoBtn9; close 3";
		const string ToCanvas = ToArtRoom + "; tap DummyCanvas; wait 1; close 10; wait 0.6; close 7; tap Item0; close 1; tap Item2; close 1; tap Item1; close 1; tap Canvas1";
		// Turpentine, knife, cloth on the dirt: the canvas is clean (221), the ghost's last talk, the clear.
		const string Clear = "box 1; tap CanvasDirt; close 1; tap Canvas1; box 2; tap CanvasDirt; close 1; tap Canvas1; box 3; tap CanvasDirt; "
			+ "wait 2.1; close 2; wait 1.5; close 4; wait 3; close 2; wait 1.1; press ClearBtn ClearBtnPush; wait 1";
		// Cloth first: the second dirt layer, the ghost's 235, then 8, then the fade to the GameOver scene.
		const string GameOver = "box 3; tap CanvasDirt; close 1; tap Canvas1; box 1; tap CanvasDirt; close 1; tap Canvas1; box 2; tap CanvasDirt; "
			+ "wait 4.5; close 2; wait 1.1";

		static GameRun ToTheCanvas(){
			GameRun run = new GameRun("st8");
			Random.seed = 1;
			Assert.Contains("CutinLabel: 第八章", run.Look);
			run.Do(Steps(ToCanvas));
			Assert.Contains("items itembox_flashlight itembox_turpentine_up itembox_knife_up itembox_cloth_up -", run.Look);
			Assert.Contains("close-up CanvasUp", run.Look);
			return run;
		}

		[Fact]
		public void Stage8IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = ToTheCanvas();
			run.Do(Steps(Clear));
			Assert.Contains("shown DummyCanvas CanvasCleaned", run.Look);
			run.AssertCleared(8);
		}

		[Fact]
		public void AnotherOrderOfCleaningIsTheGameOver(){
			GameRun run = ToTheCanvas();
			run.Do(Steps(GameOver));
			Assert.Equal("GameOver", Application.loadedLevelName);
		}

		[Fact]
		public void TheTurpentineWaitsForTheGhostTheDummyArrowTalksAndThePosterShowsTheOrder(){
			GameRun run = new GameRun("st8");
			Random.seed = 1;
			run.Do(Steps(ToArtRoom));
			Assert.Contains("tap Item1 Item2 DummyCanvas\n", run.Look);
			Assert.Contains("Text: line 210", run.Do(Steps("press GameManager StageArrow DummyBottomBtn; wait 0.6; look")));
			run.Do(Steps("close 2"));
			Assert.EndsWith("DummyBottomBtn", run.Look);	// again
			run.Do(Steps("tap DummyCanvas; wait 1; close 10; wait 0.6; close 7; tap Poster; wait 0.6"));
			Assert.Contains("Text: line 219", run.Look);
			Assert.Contains("close-up PosterUp", run.Do(Steps("close 1; wait 0.6; look")));
			Assert.Contains("Text: line 220", run.Look);
		}
	}
}
