/*
 * Runs each menu scene from a fresh launch with saved progress set first, then drives it with
 * player commands and checks three outputs: the `look` text, the game log (sound, ad and URL
 * lines) and PlayerPrefs. `Menus.Relaunch` with next false replays the same launch; with ads false
 * it also removes AdManager, so those runs show each scene works with no ads at all. A second
 * `Menus.Launch` in a test starts over in a fresh data folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	// The stage select (StageSelect, MyStageSelect), the ghost gallery (Ghost), the game over (GameOver) and the result (Result).
	public class MenuSceneTests {
		/// <summary>
		/// The tests expect 120 with toolpos 20 saved and 100 with none, so it tracks the saved
		/// toolbar position.
		/// </summary>
		static float ToolbarOffset => Object.FindObjectOfType<UIAnchor>().pixelOffset.y;
		/// <summary>
		/// Counts exact log lines, trailing \r included, for the button sound; Relaunch clears the
		/// log, so the count starts at the last launch.
		/// </summary>
		static int Presses => GameRun.Log.Count(l => l == "[Sound] Play 按键\r");

		[Fact]
		public void StageButtonsAreLiveUpToTheNextStageAfterTheLastClearAndOneLoadsOnce(){
			GameRun run = Menus.Launch("StageSelect", ("ClearStageNo", 3), ("toolpos", 20));
			Assert.Equal(120, ToolbarOffset);
			Assert.Contains("FeadOutBG = black", run.Look);
			Assert.EndsWith("buttons st1 st2 st3 st4 BackBtn", run.Do("wait 0.5", "look"));
			Assert.DoesNotContain("FeadOutBG", run.Look);
			Assert.True(Menus.Logged("[Ad] BannerShow 下方图标"));
			// With ClearStageNo 3 only st1 to st4 are live, so st5 plays no sound; st2 is the
			// first live press, and st4 and BackBtn after it must change nothing.
			run.Do("press st5 OnClick", "wait 0.5", "press st2 OnClick", "press st4 OnClick", "press BackBtn OnClick", "wait 0.3");
			Assert.Equal(1, Presses);
			Assert.Contains("scene st2", run.Look);

			run = Menus.Launch("StageSelect");
			Assert.Equal(100, ToolbarOffset);
			Assert.EndsWith("buttons BackBtn", run.Do("wait 0.5", "look"));	// nothing cleared: no stage button
			// Same launch without AdManager: BackBtn must still load Title.
			Menus.Relaunch("StageSelect", false, false);
			Assert.Contains("scene Title", run.Do("wait 0.5", "press BackBtn OnClick", "wait 0.3", "look"));
		}

		[Fact]
		public void TheGalleryShowsTheGhostsOfTheStagesClearedAndTheArrowsPageThroughIt(){
			// With ClearStageNo 7, slots 0 and 1 show ghosts and slot 2 a dummy; RightBtn is
			// hidden on the last page, LeftBtn on the first.
			GameRun run = Menus.Launch("Ghost", ("ClearStageNo", 7), ("TitleBG", "bad"));
			Assert.Contains("Ghost0 = ghost0", run.Do("wait 0.5", "look"));
			Assert.EndsWith("buttons RightBtn BackBtn", run.Look);
			Assert.Contains("Ghost1 = ghost1", run.Do("press RightBtn OnClick", "look"));
			Assert.EndsWith("buttons RightBtn LeftBtn BackBtn", run.Look);
			Assert.Contains("Dummy2 = ghost_dummy\nDummyName2: ghost 3 ???", run.Do("press RightBtn OnClick", "look"));
			Assert.Contains("DummyName3: ④木田由美", run.Do("press RightBtn OnClick", "look"));	// the bad ending names slot 3
			Assert.EndsWith("buttons LeftBtn BackBtn", run.Look);
			Assert.Contains("Ghost0 = ghost0", run.Do("press LeftBtn OnClick", "press LeftBtn OnClick", "press LeftBtn OnClick", "look"));
			Assert.EndsWith("buttons RightBtn BackBtn", run.Look);

			// One more clear, and the true ending, show the real ghost in slot 3.
			run = Menus.Launch("Ghost", ("ClearStageNo", 8), ("TitleBG", "true"));
			Assert.Contains("Ghost3 = ghost3", run.Do("press RightBtn OnClick", "press RightBtn OnClick", "press RightBtn OnClick", "look"));
			run = Menus.Launch("Ghost", ("ClearStageNo", 5));
			Assert.Contains("DummyName0: ghost 1 ???", run.Do("wait 0.5", "look"));
			// A double BackBtn press plays the sound once and loads Title once.
			run.Do("press BackBtn OnClick", "press BackBtn OnClick", "wait 0.3");
			Assert.Equal(1, Presses);
			Assert.Contains("scene Title", run.Look);
		}

		[Fact]
		public void GameOverPlaysItsAnimationThenItsButtonsLoadTheirScene(){
			GameRun run = Menus.Launch("GameOver");
			Assert.Equal(100, ToolbarOffset);
			Assert.Contains("FeadOutBG = black", run.Look);
			// The fade is gone by 1.1 s, the logo is in by 1.7 s and the buttons are live by about
			// 5.7 s.
			Assert.Contains("Blood0 = blood0", run.Do("wait 1.1", "look"));
			Assert.DoesNotContain("FeadOutBG", run.Look);
			Assert.DoesNotContain("Logo", run.Look);
			Assert.Contains("Logo = gameover_logo", run.Do("wait 0.6", "look"));
			Assert.EndsWith("buttons ", run.Do("press TitleBtn OnClick", "look"));	// shown, not live until they have faded in
			Assert.EndsWith("buttons TitleBtn StageSelectBtn", run.Do("wait 4", "look"));
			Assert.Equal(1, GameObject.Find("HandFill").GetComponent<UI2DSprite>().fillAmount);
			Assert.Equal(-80, GameObject.Find("Hand").transform.localPosition.y, 3);
			Assert.True(Menus.Logged("[Ad] InterstitialShow"));	// no adEnable saved counts as ads on
			// The first live press wins, so StageSelect loads, not Title.
			run.Do("press StageSelectBtn OnClick", "press TitleBtn OnClick", "wait 0.4");
			Assert.True(Menus.Logged("[Ad] BannerHide 下方图标"));
			Assert.Contains("scene StageSelect", run.Look);

			run = Menus.Launch("GameOver", ("adEnable", "adoff"));
			Assert.EndsWith("buttons TitleBtn StageSelectBtn", run.Do("wait 6", "look"));
			Assert.False(Menus.Logged("[Ad] InterstitialShow"));
			// Without AdManager no ad line is logged, and TitleBtn still works.
			Menus.Relaunch("GameOver", false, false);
			Assert.Contains("scene Title", run.Do("wait 6", "press TitleBtn OnClick", "wait 0.4", "look"));
			Assert.False(Menus.Logged("[Ad]"));
		}

		[Fact]
		public void TheTrueEndingAsksForAReviewUntilOneIsGiven(){
			// The saved reviewurl is the address ReviewBtn opens, and the press saves ReviewFin.
			GameRun run = Menus.Launch("Result", ("TitleBG", "true"), ("reviewurl", "https://reviews.example/app"));
			Assert.Contains("TrueEnd = result_true\nFeadOutBG = black", run.Look);
			Assert.True(Menus.Logged("[Ad] BannerShow 上方图标"));
			Assert.Contains("ReviewPopUp = review_popup", run.Do("wait 1", "look"));
			Assert.DoesNotContain("PopUp = popup", run.Look);
			run.Do("press ReviewBtn OnClick");
			Assert.True(Menus.Logged("[OpenURL] https://reviews.example/app"));
			Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
			Assert.DoesNotContain("ReviewPopUp", run.Do("press ReviewCloseBtn OnClick", "look"));
			// The next launch reads ReviewFin back, so the prompt stays away while the ending
			// still shows.
			Menus.Relaunch("Result");
			Assert.DoesNotContain("ReviewPopUp", run.Do("wait 1", "look"));
			Assert.Contains("TrueEnd", run.Look);
		}

		[Fact]
		public void TheBadEndingShowsThePopupThenTheReviewPromptAndTheShareButtonsOpenTheirUrls(){
			// The saved MyScore 7 appears as point=7 in the post the tweet button makes.
			GameRun run = Menus.Launch("Result", ("TitleBG", "bad"), ("MyScore", 7));
			Assert.Contains("PopUp = popup\nBadEnd = result_bad\n", run.Do("wait 1", "look"));
			Assert.Contains("ReviewPopUp = review_popup", run.Do("press PopUpCloseBtn OnClick", "look"));
			run.Do("press ReviewCloseBtn OnClick", "press TweetBtn OnClick", "wait 0.1");
			Assert.True(GameRun.Posted("twitter/str_a.php com=1&point=7"));
			Assert.True(Menus.Logged("[OpenURL] https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("我逃出了学校，得分已更新！")));
			run.Do("press LineBtn OnClick");
			Assert.True(Menus.Logged("[OpenURL] http://line.me/R/msg/text/?" + WWW.EscapeURL("『恐怖逃脱游戏 逃离幽灵栖息的校园』→\r\r\r")));
			Assert.Contains("scene Title", run.Do("press TitleBtn OnClick", "wait 0.6", "look"));

			// With ReviewFin already saved, closing the popup leads to no review prompt.
			run = Menus.Launch("Result", ("ReviewFin", "Fin"));	// no ending saved counts as bad
			Menus.Relaunch("Result", false, false);
			Assert.DoesNotContain("ReviewPopUp", run.Do("wait 1", "press PopUpCloseBtn OnClick", "look"));
			Assert.Contains("BadEnd = result_bad", run.Look);
			Assert.False(Menus.Logged("[Ad]"));
		}
	}
}
