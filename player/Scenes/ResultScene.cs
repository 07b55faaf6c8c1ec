// The result (Result): the true or the bad ending, the popup and the review prompt, and the review, tweet, LINE
// and title buttons.
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("Result")]
	static class ResultScene {
		public static void Build(){
			var ui = Menu.Root();
			var popup = UiSprite("PopUp", ui, "popup", false).gameObject;
			Menu.Btn("PopUpCloseBtn", popup, ui, "PopupUnDisp");
			var review = UiSprite("ReviewPopUp", ui, "review_popup", false).gameObject;
			Menu.Btn("ReviewBtn", review, ui, "ReviewPush");
			Menu.Btn("ReviewCloseBtn", review, ui, "ReviewPopUpUnDisp");
			Menu.Btn("TweetBtn", ui, ui, "BtnTweetPush");
			Menu.Btn("LineBtn", ui, ui, "BtnLinePush");
			Menu.Btn("TitleBtn", ui, ui, "SceneChange", "Title");
			Add<Result>(ui, "True", UiSprite("TrueEnd", ui, "result_true", false), "Bad", UiSprite("BadEnd", ui, "result_bad", false),
				"FeadOutBG", Menu.Fade(ui), "ReviewPopUp", review, "PopUp", popup);
		}
	}
}
