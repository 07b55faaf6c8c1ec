// The title (Title): background by the ending seen, the login log (DataTransmission), the act-ad panel (ActPackage)
// or the survey (AppliQuestionnaire, pages built from its prefab), and the start, stage-select and ghost buttons.
using System.Linq;
using UIQuestionnaire;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("Title")]
	static class TitleScene {
		public static void Build(){
			var ui = Menu.Root();
			Add<DataTransmission>(Obj("DataTransmission"));
			var bg = new[] { "title_bg", "title_bg_bad", "title_bg_true" }.Select(s => UiSprite(s, ui, s, false).gameObject).ToArray();
			Menu.Btn("StartBtn", ui, ui, "GoStage");
			Menu.Btn("StageSelectBtn", ui, ui, "GoStageSelect");
			Menu.Btn("GhostBtn", ui, ui, "GoGhost");

			var act = Obj("ActPackage", ui);
			var frame = UiSprite("ActFrame", act, "actad_panel", false).gameObject;
			Menu.Btn("ActCloseBtn", frame, act, "Close");
			var package = Add<ActPackage>(act, "frame", frame, "actwebview", Add<ActWebView>(Obj("ActWebView", act)));

			var survey = Survey(ui);
			Add<Title>(ui, "FeadOutBG", Menu.Fade(ui), "actpackage", package, "answer", survey, "BG", bg);
		}

		// The survey: its first child is the shown root, whose first child holds the pages. The fixed first, sending
		// and last pages sort around the pages built from the prefab (Page02...).
		static AppliQuestionnaire Survey(GameObject ui){
			var q = Obj("Questionnaire", ui);
			var root = UiSprite("Survey", q, "survey_window").gameObject;
			var pages = Obj("Pages", root);
			var first = Page("Page01", pages, QuestionnairePage.AnswerType.FirstPage);
			var wording0 = Label("Wording0", first.gameObject);
			Menu.Btn("AnswerBtn", first.gameObject, q, "OnAnswer");
			Menu.Btn("NoAnswerBtn", first.gameObject, q, "OnNoAnswer");
			Menu.Btn("LaterBtn", first.gameObject, q, "OnLaterAnswer");
			var sending = Page("Page98", pages, QuestionnairePage.AnswerType.Transmission);
			Label("Sending", sending.gameObject, "sending");
			var last = Page("Page99", pages, QuestionnairePage.AnswerType.LastPage);
			var wording1 = Label("Wording1", last.gameObject);
			Menu.Btn("CloseBtn", last.gameObject, q, "OnClose");
			var bar = Obj("Buttons", root);
			var buttons = new[] {
				Menu.Btn("Back", bar, q, "OnPageButton", "Back"), Menu.Btn("Next", bar, q, "OnPageButton", "Next"),
				Menu.Btn("Send", bar, q, "OnTransmission", null, true, false) };

			// The page prefab lives outside the scene (under an inactive holder); each copy shows one answer kind.
			var page = Obj("QuestionPage", Obj("Prefabs", null, null, 0, 0, false));
			Add<QuestionnairePage>(page, "question_label", Label("Question", page), "type", QuestionnairePage.AnswerType.CheckBox);
			Answers<CheckBox>(Obj("CheckBox", page, active: false));
			Answers<RadioButton>(Obj("RadioButton", page, active: false));
			var input = Obj("InputSpace", page, active: false);
			Add<InputSpace>(input, "input", Add<UIInput>(input));

			return Add<AppliQuestionnaire>(q, "fixed_page", new[] { first, sending, last },
				"title_label", Label("TitleLabel", root), "subtitle_label", Label("SubTitle", root),
				"wording_label", new[] { wording0, wording1 }, "buttons", buttons, "prefab", page);
		}

		static QuestionnairePage Page(string name, GameObject pages, QuestionnairePage.AnswerType type){
			return Add<QuestionnairePage>(Obj(name, pages), "type", type);
		}

		// Four answer slots, each a label and its mark: the player answers with `press CheckBox OnAnswerClick 0`.
		static void Answers<T>(GameObject go) where T : CheckBox {
			Add<T>(go, "answer_label", Enumerable.Range(0, 4).Select(i => Label("Answer" + i, go)).ToArray(),
				"check_mark", Enumerable.Range(0, 4).Select(i => UiSprite("Mark" + i, go, "check", false).gameObject).ToArray());
		}
	}
}
