// Example session (dotnet run --project player; each scene can also be started by name):
//   wait 7                                Opening fades out and in (settings downloaded, install check done), then Title
//   look                                  title_bg, and the act-ad panel (ActFrame) when the settings say adon
//   press ActCloseBtn OnClick             closes it; with ads off the survey is offered instead:
//   press AnswerBtn OnClick               (or NoAnswerBtn: never again; LaterBtn: until the next launch)
//   press RadioButton OnAnswerClick 1     sex; then press Next OnClick / press Back OnClick
//   press CheckBox OnAnswerClick 1        age; press Next OnClick
//   press InputSpace OnAnswerInput "good" opinion; press Send OnClick, then the last page: press CloseBtn OnClick
//   press StageSelectBtn OnClick          (StartBtn loads st1, GhostBtn the gallery); wait 0.5
//   press st1 OnClick                     a stage button, live up to ClearStageNo + 1; BackBtn to Title
//   Ghost:    press RightBtn OnClick / press LeftBtn OnClick, press BackBtn OnClick
//   GameOver: wait 6, then press TitleBtn OnClick or press StageSelectBtn OnClick
//   Result:   wait 1, press PopUpCloseBtn OnClick, press ReviewBtn OnClick (or ReviewCloseBtn), press TweetBtn OnClick,
//             press LineBtn OnClick, press TitleBtn OnClick
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests {
	// Runs of the menu scenes: saved progress set before the load, the server's data swapped, the errors the game means.
	static class Menus {
		// A fresh run: the saved progress first, then the scene loaded as the player starts it.
		public static GameRun Launch(string scene, params (string key, object value)[] saved){
			Engine.RegisterScene("blank", () => {});
			GameRun run = new GameRun("blank");
			foreach(var (key, value) in saved)
				if(value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
			Relaunch(scene, false);
			return run;
		}

		// The next launch (PlayerPrefs read back from the file) or, with next false, this one; ads false: no AdManager.
		public static void Relaunch(string scene, bool next = true, bool ads = true){
			if(next) Engine.Reset();
			GameRun.Log.Clear();
			Engine.LoadScene(scene);
			if(!ads) UnityEngine.Object.DestroyImmediate(GameObject.Find("AdManager"));
			Engine.Run(0.1f);
		}

		// The server answers from a new folder holding these files (path under the folder: text).
		public static void Serve(params (string path, string text)[] files){
			string folder = GameRun.Fresh("server-data");
			foreach(var (path, text) in files){
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, path)));
				File.WriteAllText(Path.Combine(folder, path), text);
			}
			LocalServer.DataFolder = folder;
		}

		// The errors the game logs on purpose, then none.
		public static void Expect(params string[] errors){
			Assert.Equal(errors, Engine.Errors);
			Engine.Errors.Clear();
		}

		public static bool Logged(string text) => GameRun.Log.Any(l => l.Contains(text));
	}

	// Launch (Opening, LoadXml, InstalCheck) and the title (Title, DataTransmission, ActPackage).
	public class LaunchTitleTests : IDisposable {
		const string Game = "game-server.example/schoolhorror/", Access = "[WebView] LoadURL http://" + Game + "access_a.php?aid=YOUR_AID";
		readonly string data;

		public LaunchTitleTests(){ LocalServer.Start(); data = LocalServer.DataFolder; }
		public void Dispose(){ LocalServer.DataFolder = data; }

		[Fact]
		public void LaunchTakesTheSettingsFromTheServerChecksTheInstallAndFadesToTitle(){
			GameRun run = new GameRun("Opening");
			Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
			Assert.Equal(20, PlayerPrefs.GetInt("toolpos"));
			Assert.Equal(5, PlayerPrefs.GetInt("actadRate"));
			Assert.Equal("com.example.actad", PlayerPrefs.GetString("actadPackage"));
			Assert.True(GameRun.Posted("adview.php d="));
			Assert.True(Menus.Logged(Access));
			Assert.Equal("[WebView] SetVisibility True", GameRun.Log.Last(l => l.StartsWith("[WebView]")));
			Assert.Contains("FeadOutBG = black", run.Do("wait 5", "look"));
			Assert.Contains("scene Opening", run.Look);
			Assert.Contains("scene Title", run.Do("wait 1.5", "look"));
			Assert.Contains("title_bg = title_bg", run.Do("wait 0.5", "look"));
			Assert.Equal("a1b2c3d4e5f60718", PlayerPrefs.GetString("hash"));	// the login log's reply
			Assert.Contains("ActFrame = actad_panel", run.Look);	// adon, not yet viewed: the act-ad panel, not the survey
			Assert.DoesNotContain("Survey", run.Look);
			Assert.True(Menus.Logged("[WebView] ActWebView visible True"));
			Assert.DoesNotContain("ActFrame", run.Do("press ActCloseBtn OnClick", "look"));
		}

		[Fact]
		public void LaunchWithTheServerAnsweringNothingKeepsTheFallbackDefaults(){
			Menus.Serve(("game-config.example/schoolhorror/init_and.php", ""), ("survey-host.example/schoolhorror/questionnaire.txt", ""),
				(Game + "login_update.php", ""), (Game + "adview.php", ""));
			GameRun run = new GameRun("Opening");
			Menus.Expect("LoadXML Error");
			Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
			Assert.Equal("nend", PlayerPrefs.GetString("BannerMode"));
			Assert.Equal("https://play.google.com/store/apps/developer?id=ExampleDeveloper", PlayerPrefs.GetString("reviewurl"));
			Assert.Equal(0, PlayerPrefs.GetInt("actadRate"));
			Assert.True(Menus.Logged(Access));
			Assert.Contains("ActFrame = actad_panel", run.Do("wait 7", "look"));
			Assert.Equal("", PlayerPrefs.GetString("hash"));
		}

		[Fact]
		public void SettingsAreNotDownloadedAgainWithinTheMinuteAndAFailedCheckHidesTheView(){
			GameRun run = new GameRun("Opening");
			Assert.True(Menus.Logged("LoadXml:start update"));
			Menus.Serve();
			Directory.Delete(LocalServer.DataFolder);	// the server is down
			Menus.Relaunch("Opening");
			Assert.True(Menus.Logged(" LoadXml:dont update"));
			Assert.Equal(20, PlayerPrefs.GetInt("toolpos"));
			Menus.Expect("MemberCheck->Failed:503 Service Unavailable", "MemberCheck->Error");
			int hidden = GameRun.Log.IndexOf("[WebView] SetVisibility False");
			Assert.InRange(hidden, 0, GameRun.Log.IndexOf(Access));	// hidden, then the page is loaded all the same
		}

		[Fact]
		public void TheBackgroundFollowsTheEndingAndAnEndingFirstSeenOffersNothing(){
			GameRun run = Menus.Launch("Title", ("TitleBG", "true"));
			Assert.Contains("title_bg_true = title_bg_true", run.Do("wait 0.5", "look"));
			Assert.True(Menus.Logged("[Ad] BannerShow 下方图标"));
			Assert.DoesNotContain("Survey", run.Look);
			Assert.Equal("AllClear", PlayerPrefs.GetString("AllClear"));
			Menus.Relaunch("Title");	// seen: the survey is offered again
			Assert.Contains("AnswerBtn", run.Do("wait 0.5", "look"));
			run = Menus.Launch("Title", ("TitleBG", "bad"));
			Assert.Contains("title_bg_bad = title_bg_bad", run.Do("wait 0.5", "look"));
			Menus.Relaunch("Title");	// a bad ending records nothing, so nothing is ever offered
			Assert.DoesNotContain("Survey", run.Do("wait 0.5", "look"));
			Assert.Equal("", PlayerPrefs.GetString("AllClear"));
		}

		[Fact]
		public void WithAdsOffTheTitleOffersTheSurveyAndWithoutAnAdManagerItStillDoes(){
			GameRun run = Menus.Launch("Title", ("adEnable", "adoff"));
			Assert.Contains("TitleLabel: 问卷调查", run.Do("wait 0.5", "look"));
			Assert.DoesNotContain("ActFrame", run.Look);
			Menus.Relaunch("Title", false, false);
			Assert.Contains("AnswerBtn", run.Do("wait 0.5", "look"));
			Assert.False(Menus.Logged("[Ad]"));
		}

		[Theory]
		[InlineData("StartBtn", "st1")]
		[InlineData("StageSelectBtn", "StageSelect")]
		[InlineData("GhostBtn", "Ghost")]
		public void TheTitleButtonsLoadTheirSceneAndOnlyTheFirstPressCounts(string button, string scene){
			GameRun run = Menus.Launch("Title");
			run.Do("wait 0.5", "press " + button + " OnClick", "press StartBtn OnClick", "press GhostBtn OnClick", "wait 0.2");
			Assert.Contains("scene Title", run.Look);
			Assert.Contains("scene " + scene, run.Do("wait 0.2", "look"));
		}
	}
}
