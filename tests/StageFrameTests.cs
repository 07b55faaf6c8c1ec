/*
 * Checks the base stage frame's shared rules (cutin, room arrows and fades, close-ups, items,
 * text, clear, game over, hint, menu and the curtains, lockers and ghosts) through GameRun's
 * command player. Each test starts its own run with GameRun.Frame, sometimes with a setup callback
 * that edits the built frame before play. Assertions read the text snapshot that run.Do returns
 * when its last command is "look", plus the log, posts and PlayerPrefs. The waits match timed
 * fades and animations, so shortening one can change what the snapshot shows.
 */
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	// The frame's rules that every stage rests on, played on the frame alone (GM_Base) as scene st1.
	public class StageFrameTests {
		/// <summary>
		/// The buttons line starts with the five item boxes, so EndsWith(Boxes + ...) pins exactly
		/// which arrows follow them.
		/// </summary>
		const string Boxes = "buttons ItemBox0 ItemBox1 ItemBox2 ItemBox3 ItemBox4 ";

		[Fact]
		public void TheCutinShowsTheChapterTitleAndOnlyThenTakesTaps(){
			// A wall that is not tappable stands just above the curtain: a tap on it reaches nothing.
			GameRun run = GameRun.Frame(f => {
				// The wall is put 100 units above the curtain in room 0 and given a 10 by 10
				// collider, so it catches taps without being a gimmick.
				Vector3 curtain = f.Rooms[0].transform.FindChild("BG0Curtain").localPosition;
				ScenePlayer.Build.Add<BoxCollider2D>(ScenePlayer.Build.Obj("Wall", f.Rooms[0], null, curtain.x, curtain.y + 100), "size", new Vector2(10, 10));
			});
			// During the cutin a tap on the curtain registers nothing, so the shown line is empty.
			Assert.Contains("CutinLabel: 第一章", run.Do("tap BG0Curtain", "look"));
			Assert.Contains("\nshown \n", run.Look);
			// After 2.5 s the cutin is over and the same tap now leaves BG0Curtain shown.
			Assert.Contains("\nshown BG0Curtain\n", run.Do("wait 2.5", "tap BG0Curtain", "look"));
			Assert.DoesNotContain("Cutin", run.Look);
			// The tap on Wall leaves the shown line as it was.
			Assert.Contains("\nshown BG0Curtain\n", run.Do("tap Wall", "look"));
		}

		[Fact]
		public void ArrowsMoveBetweenRoomsBehindTheFadeAndShowThatRoomsArrows(){
			GameRun run = GameRun.Frame();
			Assert.EndsWith(Boxes + "LeftBtn RightBtn", run.Do(Arrow + "RightBtn", "look"));	// 0 to 1 at once
			// The second move runs behind a black fade, and at that moment the room name still
			// reads name1.
			Assert.Contains("FeadBG = black", run.Do(Arrow + "RightBtn", "look"));
			Assert.Contains("RoomName = name1", run.Look);
			// After 0.5 s the fade has passed and the buttons line holds the new room's arrows.
			Assert.EndsWith(Boxes + "GoBtn1 GoBtn3 GoBtn11", run.Do("wait 0.5", "look"));
			Assert.Contains("RoomName = name4", run.Do(Arrow + "GoBtn3", "wait 0.5", Arrow + "LeftBtn", "wait 0.5", "look"));
			Assert.Contains("RoomName = name3", run.Do(Arrow + "BottomBtn", "wait 0.5", "look"));
			// With every wait done, no fade is left in the snapshot.
			Assert.DoesNotContain("FeadBG", run.Look);
		}

		[Fact]
		public void CloseUpsOpenAndCloseAndItemsAreGotMarkedViewedAndDeleted(){
			// The setup points LockerDoor0's UpObj in room 8 at a LockerUp close-up, so tapping
			// the door opens it.
			GameRun run = GameRun.Frame(f => ScenePlayer.Build.Set(f.Rooms[8].transform.FindChild("LockerDoor0").GetComponent<GimmicEventBase>(), "UpObj", f.CloseUp("LockerUp")));
			// The 2.5 s wait lets the cutin end first, or the arrow and tap would not register.
			run.Do("wait 2.5", Arrow + "GoBtn8", "wait 0.5", "tap LockerDoor0");
			Assert.Contains("close-up LockerUp", run.Look);
			Assert.Contains("UpCloseBtn", run.Look);
			Assert.DoesNotContain("close-up", run.Do(UI + "GimmicUnDisp", "look"));
			// An item got from an open close-up shuts it: the close-up's banner is no longer the one up.
			Assert.Contains("close-up itembox_flashlight\n", run.Do("tap LockerDoor0", UI + "ItemGet itembox_flashlight", "look"));
			Assert.DoesNotContain("LockerUp", run.Look);
			Assert.Contains("items itembox_flashlight - - - -\n", run.Look);
			// The last BannerHide in the log must be the one these three calls leave.
			run.Do(UI + "GimmicItemUnDisp", UI + "MenuDisp", UI + "MenuUnDisp");
			Assert.Equal("[Ad] BannerHide 下方图标\r", GameRun.Log.FindLast(l => l.StartsWith("[Ad] BannerHide")));
			// A first use only selects the item, marked with a star. A second use opens its
			// close-up, and a third clears the mark.
			Assert.Contains("items itembox_flashlight* -", run.Do(UI + "UseItem ItemBox0", "look"));
			Assert.Contains("close-up itembox_flashlight", run.Do(UI + "UseItem ItemBox0", "look"));
			Assert.Contains("LightOn", run.Do("tap Light", "look"));
			Assert.Contains("items itembox_flashlight -", run.Do(UI + "UseItem ItemBox0", "look"));
			Assert.Contains("items - - - - -", run.Do(UI + "ItemDelete itembox_flashlight", "look"));
		}

		[Fact]
		public void AFirstCloseCompletesTheTextAndTheNextClosesIt(){
			GameRun run = GameRun.Frame();
			// At 0.1 s after TextDisp the line is not yet shown in full.
			Assert.DoesNotContain("line 12", run.Do(UI + "TextDisp 12", "wait 0.1", "look"));
			Assert.Contains("SystemText: line 12", run.Do(Close, "look"));
			Assert.EndsWith(Boxes + "RightBtn", run.Do(Close, "look"));
			Assert.DoesNotContain("line 12", run.Look);
		}

		[Fact]
		public void TheClearButtonSavesPostsAndShowsTheRectangleThenRetryAndNextLoadTheirStages(){
			// Destroying AdManager in the setup lets the clear run on a stage that has none.
			GameRun run = GameRun.Frame(f => Object.DestroyImmediate(GameObject.Find("AdManager")));	// a stage with no ad manager
			// ClearBtn joins the buttons line, so it is cut out before checking that the boxes
			// still run on.
			Assert.Contains(Boxes, run.Do("press GameManager ClearFead", "wait 1.1", "look").Replace("ClearBtn ", ""));
			Assert.True(Object.FindObjectOfType<ClearBtn>().GetComponent<Animation>().isPlaying);
			run.Do("press ClearBtn ClearBtnPush", "wait 0.6");
			run.AssertCleared(1);
			Assert.DoesNotContain("ClearBtn", run.Look);
			// SceneRetry reloads the stage, so the cutin label is back.
			Assert.Contains("CutinLabel", run.Do(UI + "SceneRetry", "wait 0.6", "look"));
			run.Do(UI + "SceneNext", "wait 0.6");
			Assert.Equal("st2", Application.loadedLevelName);
		}

		[Fact]
		public void GameOverAnimeFadesToBlackThenLoadsGameOver(){
			GameRun run = GameRun.Frame();
			run.Do("press GameManager GameOverAnime", "wait 0.5");
			// Half a second in, the fade is still running on st1, and by 1.2 s GameOver has
			// loaded.
			Assert.Equal("st1", Application.loadedLevelName);
			run.Do("wait 0.7");
			Assert.Equal("GameOver", Application.loadedLevelName);
		}

		[Fact]
		public void TheHintViewOpensWithItsLogPostAndCloses(){
			GameRun run = GameRun.Frame();
			// The hint is up 0.05 s after HintDisp, shown in the web view and posted to
			// hint_update.php.
			Assert.Contains("Hint = hint", run.Do(UI + "HintDisp", "wait 0.05", "look"));
			Assert.Contains("[WebView] SetVisibility True", GameRun.Log);
			Assert.True(Posted("hint_update.php"));
			Assert.DoesNotContain("Hint = hint", run.Do(UI + "HintUnDisp", "look"));
			Assert.Contains("[WebView] SetVisibility False", GameRun.Log);
		}

		[Fact]
		public void TheMenuOpensTheTutorialPagesTheLinksAndHome(){
			GameRun run = GameRun.Frame();
			Assert.Contains("Menu = menu", run.Do(UI + "MenuDisp", "look"));
			Assert.Contains("TutoPage0 = tutorial1", run.Do("press TutoBtn OnClick", "look"));
			Assert.Contains("TutoPage1 = tutorial2", run.Do("press Tutorial ArrowBtnPush RightBtn", "look"));
			Assert.Contains("TutoLeft", run.Look);
			Assert.DoesNotContain("TutoPage", run.Do("press Tutorial Close", "look"));
			// Each of these buttons leaves a log line or a PlayerPrefs value, and the asserts
			// below check them.
			run.Do(UI + "BtnReportPush", UI + "BtnAsobiPush", UI + "MoreAppBtnPush", UI + "ReviewPush");
			Assert.Contains(GameRun.Log, l => l.StartsWith("[OpenURL] mailto:support@studio.example?subject="));
			Assert.Contains("[OpenURL] http://apps.studio.example/more", GameRun.Log);
			Assert.Contains("[Ad] MoreAppShow", GameRun.Log);
			Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
			Assert.DoesNotContain("Menu = menu", run.Do(UI + "MenuUnDisp", "look"));
			run.Do(UI + "SceneHome", "wait 0.6");
			Assert.Equal("Title", Application.loadedLevelName);
		}

		[Fact]
		public void CurtainsLockersAndTheFloatingGhostsBehaveAsGMBaseSays(){
			GameRun run = GameRun.Frame();
			Random.seed = 0;	// the first roll is 72: no ghost in room 8
			Assert.Contains("shown Curtain_Close\n", run.Do("wait 2.5", Arrow + "GoBtn5", "wait 0.5", "look"));
			// Tapping the closed curtain shows both open halves, and tapping an open one closes it
			// again.
			Assert.Contains("shown Curtain_Open Curtain_Open1\n", run.Do("tap Curtain_Close", "look"));
			Assert.Contains("shown Curtain_Close\n", run.Do("tap Curtain_Open", "look"));
			Assert.Contains("shown LockerDoor0 LockerDoor1\n", run.Do(Arrow + "GoBtn8", "wait 0.5", "look"));
			// Tapping LockerDoor1 leaves only LockerDoor0 in the shown line.
			Assert.Contains("shown LockerDoor0\n", run.Do("tap LockerDoor1", "look"));
			Random.seed = 14;	// the next roll is 4, under 10: GoBtn6 shows Ghost8 in room 6
			Assert.Contains("tap GymnasiumDoor Ghost8\n", run.Do(Arrow + "GoBtn6", "wait 0.5", "look"));
			Assert.Contains("Text: line 9", run.Do("tap Ghost8", "wait 1.5", "look"));
		}
	}
}
