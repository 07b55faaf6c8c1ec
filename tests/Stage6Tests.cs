// Stage 6 from the player (`dotnet run --project player st6`): ToMirror below, then Clear (or GameOver), in shorthand
// (see GameRun.Steps).
// Scene data: glue in room 8, fragments 1-4 in 9, 10, 7 (the gymnasium, behind the key door in 6) and 3, the mirror in 4.
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage6Tests {
		// The talk, the key door, the five items, the mirror uncovered and its four fragments placed: 131 is up.
		const string ToMirror = "wait 3; close 9; wait 1.1; close 15; wait 0.7; close 3; arrow BottomBtn; tap MirrorCover; tap Mirror0; close 1; "
			+ "arrow GoBtn6; box 1; tap GymnasiumDoor; wait 1; tap GymnasiumDoor; tap Item3; close 1; arrow BottomBtn; arrow BottomBtn; "
			+ "arrow GoBtn8; tap Item0; close 2; arrow BottomBtn; arrow GoBtn9; tap Item1; close 1; arrow BottomBtn; arrow GoBtn10; tap Item2; close 1; arrow BottomBtn; "
			+ "box 1; tap MirrorCover; tap Mirror1; close 1; box 3; tap MirrorCover; tap Mirror1; close 1; box 4; tap MirrorCover; tap Mirror1; close 1; "
			+ "arrow BottomBtn; tap Item4; close 1; arrow LeftBtn; box 1; tap MirrorCover; tap Mirror1";
		// Glued, then shown to the ghost in the care room (5).
		const string Clear = "box 2; tap Mirror2; close 7; arrow GoBtn5; close 1; wait 1.75; close 5; box 1; tap Ghost; close 1; wait 3; close 5; wait 1.1; "
			+ "press ClearBtn ClearBtnPush; wait 1";
		// Shown to the ghost unglued: 154, then 8, then the fade to the GameOver scene.
		const string GameOver = "close 2; arrow GoBtn5; close 1; wait 1.75; close 5; box 1; tap Ghost; close 2; wait 1.1";

		static GameRun ToTheMirror(){
			GameRun run = new GameRun("st6");
			Assert.Contains("CutinLabel: 第六章", run.Look);
			run.Do(Steps(ToMirror));
			Assert.Contains("close-up itembox_mirror", run.Do("wait 0.6", "look"));
			Assert.Contains("SystemText: line 131", run.Look);
			Assert.Contains("items itembox_flashlight itembox_mirror itembox_glue - -", run.Look);
			return run;
		}

		[Fact]
		public void Stage6IsClearedFromTheCutinToTheSavedProgress(){
			GameRun run = ToTheMirror();
			run.Do(Steps(Clear));
			run.AssertCleared(6);
		}

		[Fact]
		public void TheMirrorShownToTheGhostUngluedIsTheGameOver(){
			GameRun run = ToTheMirror();
			run.Do(Steps(GameOver));
			Assert.Equal("GameOver", Application.loadedLevelName);
		}

		[Fact]
		public void TheGhostWantsTheMirrorTheDoorTheKeyAndAFragmentFromItsBoxIsOnlyLookedAt(){
			GameRun run = new GameRun("st6");
			run.Do(Steps("wait 3; close 9; wait 1.1; close 15; wait 0.7; close 3; tap Ghost; wait 0.6"));
			Assert.Contains("GhostText: line 135", run.Look);
			run.Do(Steps("close 1; arrow BottomBtn; arrow GoBtn6; tap GymnasiumDoor; wait 0.6"));
			Assert.Contains("Text: line 185", run.Look);	// no key marked: the door stays shut
			Assert.Contains("RoomName = name6", run.Look);
			run.Do(Steps("close 1; arrow BottomBtn; arrow GoBtn10; tap Item2; close 1; box 2; box 2; wait 0.6"));
			Assert.Contains("close-up itembox_fragment2", run.Look);
			Assert.Contains("Text: line 127", run.Look);
		}
	}
}
