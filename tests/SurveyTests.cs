/*
 * Plays the title's survey against a LocalServer started in the constructor. Dispose puts
 * DataFolder back to the value read at start, so a test that changes it does not reach the next.
 * Offered launches Title and waits until the first page's wording appears. The tests then press
 * page buttons and answer controls by message and read the snapshot's end, which lists the page's
 * navigation buttons. A PlayerPrefs int under Done marks the survey finished, and once it is 1 a
 * relaunch neither offers nor downloads it.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests {
	// The survey on the title (QuestionnaireBase, AppliQuestionnaire, QuestionnairePage, CheckBox, RadioButton, InputSpace),
	// offered when the act-ad panel is not (a launch with no settings yet reads ads as off).
	public class SurveyTests : IDisposable {
		/// <summary>
		/// PlayerPrefs key for the finished flag, trailing carriage return included as it stands.
		/// </summary>
		const string Done = "问卷调查\r";
		readonly string data;

		public SurveyTests(){ LocalServer.Start(); data = LocalServer.DataFolder; }
		public void Dispose(){ LocalServer.DataFolder = data; }

		static GameRun Offered(){
			GameRun run = Menus.Launch("Title");
			Assert.Contains("Wording0: 请回答几个问题。\n大约需要一分钟。", run.Do("wait 0.5", "look"));
			return run;
		}

		[Fact]
		public void TheSurveyIsAnsweredAndSentThenNotOfferedAgain(){
			GameRun run = Offered();
			// The definition's three questions are pages built from the prefab, between the fixed first, sending and last pages.
			Assert.Equal("Page01 Page02 Page03 Page04 Page98 Page99", string.Join(" ", GameObject.Find("Pages").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n)));
			Assert.Contains("Question: 您的性别是？\nAnswer0: 男\nAnswer1: 女\n", run.Do("press AnswerBtn OnClick", "look"));
			Assert.Contains("Mark1 = check", run.Do("press RadioButton OnAnswerClick 1", "look"));
			Assert.Contains("Question: 您的年龄是？", run.Do("press Next OnClick", "look"));
			// The second question takes check boxes and the third takes typed text.
			run.Do("press CheckBox OnAnswerClick 2", "press Next OnClick", "press InputSpace OnAnswerInput \"a good game\"");
			Assert.EndsWith("Back Send", run.Look);
			Assert.Contains("Sending: sending", run.Do("press Send OnClick", "look"));
			Assert.DoesNotContain("TitleLabel", run.Look);
			// Answers are joined with & in question order, one flag per option for choices. Radio
			// index 1 gives 0,1, and check box 2 of four gives 0,0,1,0.
			Assert.True(Menus.Logged("Data--->0,1&0,0,1,0&a good game"));
			Assert.Contains("Wording1: 您的回答已发送。\nTitleLabel: 谢谢合作", run.Do("wait 0.1", "look"));
			// Radio index 1 is posted as sex=2 and check box index 2 as age=3.
			Assert.True(GameRun.Posted("clear_update.php hash=a1b2c3d4e5f60718&os=1&sex=2&age=3"));
			Assert.Equal(1, PlayerPrefs.GetInt(Done));
			Assert.DoesNotContain("Survey", run.Do("press CloseBtn OnClick", "look"));
			Menus.Relaunch("Title");
			Assert.DoesNotContain("Survey", run.Do("wait 0.5", "look"));
			Assert.False(Menus.Logged("questionnaire.txt"));	// done: not even downloaded
		}

		[Fact]
		public void ARefusedSurveyIsNeverOfferedAgainAndALaterOneIsOfferedAtTheNextLaunch(){
			GameRun run = Offered();
			// Later closes the survey without setting Done, so the next launch offers it again.
			Assert.DoesNotContain("Survey", run.Do("press LaterBtn OnClick", "look"));
			Assert.Equal(0, PlayerPrefs.GetInt(Done));
			Menus.Relaunch("Title");
			// NoAnswerBtn, pressed twice with a wait between, closes it and sets Done to 1.
			Assert.DoesNotContain("Survey", run.Do("press NoAnswerBtn OnClick", "wait 0.5", "press NoAnswerBtn OnClick", "look"));
			Assert.Equal(1, PlayerPrefs.GetInt(Done));
			Menus.Relaunch("Title");
			Assert.DoesNotContain("Survey", run.Do("wait 0.5", "look"));
		}

		[Fact]
		public void NextNeedsAnAnswerAndBackReturnsToAnsweredPages(){
			GameRun run = Offered();
			Assert.EndsWith("GhostBtn", run.Do("press AnswerBtn OnClick", "look"));	// no Back on the first question, no Next before an answer
			Assert.EndsWith("GhostBtn Next", run.Do("press RadioButton OnAnswerClick 0", "look"));
			Assert.EndsWith("GhostBtn Back", run.Do("press Next OnClick", "look"));
			Assert.EndsWith("Back Next", run.Do("press CheckBox OnAnswerClick 2", "press CheckBox OnAnswerClick 3", "look"));
			Assert.Contains("Mark2 = check\nMark3 = check", run.Look);
			// Unticking box 2 keeps Next while box 3 is still ticked.
			Assert.EndsWith("Back Next", run.Do("press CheckBox OnAnswerClick 2", "look"));
			Assert.EndsWith("GhostBtn Back", run.Do("press CheckBox OnAnswerClick 3", "look"));	// nothing marked
			// Back returns to the first question with its earlier mark kept, and Next is shown at
			// once.
			Assert.EndsWith("GhostBtn Next", run.Do("press Back OnClick", "look"));
			Assert.Contains("Question: 您的性别是？", run.Look);
			Assert.Contains("Mark0 = check", run.Look);
			Assert.EndsWith("Back Next", run.Do("press RadioButton OnAnswerClick 1", "press Next OnClick", "look"));	// answered once: Next stays
			Assert.EndsWith("GhostBtn Back", run.Do("press CheckBox OnAnswerClick 0", "press Next OnClick", "look"));	// the last question: Send, not Next
			Assert.EndsWith("Back Send", run.Do("press InputSpace OnAnswerInput text", "look"));
			// Clearing the typed text takes Send away again.
			Assert.EndsWith("GhostBtn Back", run.Do("press InputSpace OnAnswerInput \"\"", "look"));
		}

		[Fact]
		public void ADefinitionSwitchedOffBuildsNothing(){
			// Serve replaces the definition at that path, and with this one the survey is neither
			// shown nor built.
			Menus.Serve(("survey-host.example/schoolhorror/questionnaire.txt", "问卷调查\r/关闭\n标题\r\r/问卷调查/\n"));
			GameRun run = Menus.Launch("Title");
			Assert.DoesNotContain("Survey", run.Do("wait 0.5", "look"));
			Assert.Null(GameObject.Find("Page02"));
		}
	}
}
