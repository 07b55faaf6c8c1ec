// Stage 11 from the player (GAME_DATA_DIR=... dotnet run --project player st11), one command a line; "close" is
// `wait 0.6` then `press "UI Root" TextUnDisp`, "arrow X" is `press "UI Root" StageArrow X` then `wait 0.5`,
// "choose N" is `press GameManager GhostCommandChoice N` (the choice buttons' message to the GM).
//   To the ghost: wait 3, arrow GoBtn12, wait 0.7, close x15 (324-338), wait 2, tap Ghost.
//   Bad 0: choose 0, wait 7.5, close x3 (339-341: the camera's animation plays), press "View Camera" AnimationEnd
//     (the clip's animation event, which CameraMove relays to GM_St11.AnimationEnd), wait 13.
//   Bad 1: choose 1, close x3 (342-344), wait 7.5, close x3 (345-347), wait 6.
//   Bad 2: choose 2, close (348), tap Item0 (scrap 1, kept: newspaper1), close x4 (349-352), wait 7.5, close x3, wait 6.
//   Each ending: TitleBG "bad" (if empty), the end buttons go live: press HomeBtn OnClick (Title), ResultBtn OnClick
//     (the Result scene shows the ending) or RetryBtn OnClick.
//   True (a new play after bad 2, e.g. press RetryBtn OnClick, wait 3.5): arrow LeftBtn, tap Item1, close,
//     tap Item2, close, arrow GoBtn1, tap Item3, close, tap Item4 (the five scraps merge), close, arrow RightBtn,
//     arrow GoBtn11, to the ghost (from arrow GoBtn12), choose 2, close (348), tap Phone, close x5 (354-358),
//     wait 1, close (359), wait 7.5, close x3 (360-362), wait 3.5, close (363), wait 45: TitleBG "bad" -> "true".
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage11Tests {
		const string Choose = "press GameManager GhostCommandChoice ";

		static string Buttons(GameRun run) => run.Look.Split('\n').Last();
		static float Alpha(string name) => GameObject.Find(name).GetComponent<UI2DSprite>().color.a;

		// From the cut-in, up to the roof and through the opening talk, to the ghost's choices.
		static void ToTheGhost(GameRun run){
			run.Do("wait 3", Arrow + "GoBtn12", "wait 1.2");
			Assert.Contains("Text: line 324", run.Look);
			run.Do(Closes(15));
			run.Do("wait 2", "tap Ghost");
			Assert.Contains("buttons Choice0 Choice1", run.Look);
		}

		// Choice 1 or 2 ends in the talk 345-347 and its bad picture.
		static void TheLastTalk(GameRun run, int bad){
			run.Do("wait 7.5");
			Assert.Contains("Text: line 345", run.Look);
			run.Do(Closes(3));
			run.Do("wait 6");
			Assert.Equal(1, Alpha("Bad" + bad));
		}

		[Fact]
		public void BadEnding0FallsFromTheRoofRecordsBadAndTheEndButtonsGoLive(){
			GameRun run = new GameRun("st11");
			Assert.Contains("CutinLabel: 最终章", run.Look);
			ToTheGhost(run);
			run.Do(Choose + "0", "wait 7.5");
			Assert.Contains("ResultBg0", run.Look);
			Assert.Contains("Text: line 339", run.Look);
			run.Do(Closes(3));
			Assert.True(GameObject.Find("View Camera").GetComponent<Animation>().isPlaying);
			Assert.DoesNotContain("HomeBtn", Buttons(run));
			Assert.Contains("scene st11", run.Do("press ResultBtn OnClick", "wait 0.6", "look"));	// not live yet
			run.Do("press \"View Camera\" AnimationEnd", "wait 13");	// the animation event, relayed to the GM
			Assert.Equal(1, Alpha("Bad0"));
			Assert.EndsWith("buttons HomeBtn ResultBtn RetryBtn", run.Look);
			Assert.Equal("bad", PlayerPrefs.GetString("TitleBG"));
			Assert.Equal(0, PlayerPrefs.GetInt("ClearStageNo"));	// the last chapter saves no clear
			run.Do("press HomeBtn OnClick", "wait 0.5");
			Assert.Contains("title_bg_bad = title_bg_bad", run.Look);
		}

		[Fact]
		public void BadEnding1FollowsTheGhostAndRecordsBad(){
			GameRun run = new GameRun("st11");
			ToTheGhost(run);
			run.Do(Choose + "1");
			run.Do(Closes(3));
			TheLastTalk(run, 1);
			Assert.Equal(0, Alpha("Bad2"));
			Assert.Contains("HomeBtn ResultBtn RetryBtn", Buttons(run));
			Assert.Equal("bad", PlayerPrefs.GetString("TitleBG"));
			Assert.Contains("BadEnd = result_bad", run.Do("press ResultBtn OnClick", "wait 0.6", "look"));
		}

		[Fact]
		public void TheNewspaperScrapKeptInBadEnding2GivesTheTrueEndingOnTheNextPlay(){
			GameRun run = new GameRun("st11");
			ToTheGhost(run);
			run.Do(Choose + "2");
			run.Do(Closes(1));
			run.Do("tap Item0");
			Assert.Contains("close-up itembox_paper1_up", run.Look);
			Assert.Equal("get", PlayerPrefs.GetString("newspaper1"));
			run.Do(Closes(4));
			TheLastTalk(run, 2);
			Assert.Equal("bad", PlayerPrefs.GetString("TitleBG"));

			run.Do("press RetryBtn OnClick", "wait 3.5");	// the second play: the scene is loaded anew, its cut-in
			Assert.Contains("items itembox_paper1_up - - - -", run.Look);
			run.Do(Arrow + "LeftBtn", "wait 0.5", "tap Item1");
			run.Do(Closes(1));
			run.Do("tap Item2");
			run.Do(Closes(1));
			run.Do(Arrow + "GoBtn1", "wait 0.5", "tap Item3");
			run.Do(Closes(1));
			run.Do("tap Item4", "wait 0.6");
			Assert.Contains("items itembox_paper - - - -", run.Look);
			Assert.Contains("SystemText: line 381", run.Look);
			run.Do(Closes(1));
			run.Do(Arrow + "RightBtn", "wait 0.5", Arrow + "GoBtn11", "wait 0.5");
			ToTheGhost(run);
			Assert.Equal(new Color(1, .2f, .2f, 1), GameObject.Find("Choice2").GetComponent<UI2DSprite>().color);
			run.Do(Choose + "2");
			run.Do(Closes(1));
			run.Do("tap Phone");
			run.Do(Closes(5));
			run.Do("wait 1");
			run.Do(Closes(1));
			run.Do("wait 7.5");
			Assert.Contains("ResultBg2", run.Look);
			run.Do(Closes(3));
			run.Do("wait 3.5");
			Assert.Contains("Text: line 363", run.Look);
			run.Do(Closes(1));
			run.Do("wait 45");
			Assert.Equal(1, Alpha("True0"));
			Assert.EndsWith("buttons HomeBtn ResultBtn RetryBtn", run.Look);
			Assert.Equal("true", PlayerPrefs.GetString("TitleBG"));
			Assert.Contains("TrueEnd = result_true", run.Do("press ResultBtn OnClick", "wait 0.6", "look"));
		}

		// Once the scrap is kept but not merged, the newspaper choice is greyed and dead; and a bad ending after the
		// true one leaves TitleBG "true" (bad is written only over nothing).
		[Fact]
		public void AfterTheTrueEndingTheNewspaperChoiceIsDeadAndABadEndingKeepsTrue(){
			GameRun run = new GameRun("st11");
			PlayerPrefs.SetString("newspaper1", "get");
			PlayerPrefs.SetString("TitleBG", "true");
			run.Do("press \"UI Root\" SceneRetry", "wait 1");
			ToTheGhost(run);
			Assert.False(GameObject.Find("Choice2").collider2D.enabled);
			Assert.Equal(new Color(.2f, .2f, .2f, 1), GameObject.Find("Choice2").GetComponent<UI2DSprite>().color);
			run.Do(Choose + "1");
			run.Do(Closes(3));
			TheLastTalk(run, 1);
			Assert.Equal("true", PlayerPrefs.GetString("TitleBG"));
		}
	}
}
