// Stage 10 from the player (dotnet run --project player st10), one command a line; "close" is `wait 0.6` then
// `press "UI Root" TextUnDisp`, "arrow X" is `press "UI Root" StageArrow X` then `wait 0.5`, "dummy" is
// `press GameManager StageArrow RightDummyBtn` then `wait 0.5`, "answer SOUL DATE" is `tap SOUL`,
// `press UIInputText Type DATE`, `press GameManager SolveCheck`:
//   wait 3, close x6 (277-282), tap Item0, close (283), arrow BottomBtn, BottomBtn, RightBtn, GoBtn11, dummy, close x8 (284-291),
//   arrow LeftBtn, GoBtn1, close (311), answer Soul0 1118, close (312), arrow RightBtn, GoBtn3, LeftBtn, GoBtn5,
//   answer Soul1 913, close (313), arrow BottomBtn, GoBtn9, answer Soul2 1126, close x2 (314, 383),
//   arrow BottomBtn, BottomBtn, RightBtn, GoBtn11, close x4 (315-318), dummy, close x5 (319-323),
//   wait 1.2, press ClearBtn ClearBtnPush.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage10Tests {
		static readonly string[] Dummy = { "press GameManager StageArrow RightDummyBtn", "wait 0.5" };

		static string[] Arrows(params string[] a) => a.SelectMany(x => new[] { Arrow + x, "wait 0.5" }).ToArray();
		static string[] Answer(string soul, string date) => new[] { "tap " + soul, "press UIInputText Type " + date, "press GameManager SolveCheck", "wait 0.6" };

		// From the cut-in to room 1 with the souls out: the key, the rooftop stairs, the first soul contact.
		static GameRun ToTheSouls(){
			GameRun run = new GameRun("st10");
			Assert.Contains("CutinLabel: 第十章", run.Look);
			run.Do("wait 3");
			run.Do(Closes(6));
			run.Do("tap Item0");
			Assert.Contains("items itembox_flashlight itembox_key", run.Look);
			run.Do(Closes(1));
			run.Do(Arrows("BottomBtn", "BottomBtn", "RightBtn", "GoBtn11"));
			run.Do(Dummy);
			run.Do(Closes(8));
			run.Do(Arrows("LeftBtn", "GoBtn1"));
			Assert.Contains("Text: line 311", run.Do("wait 0.5", "look"));
			run.Do(Closes(1));
			Assert.Contains("Soul0", run.Shown);
			return run;
		}

		[Fact]
		public void Stage10IsClearedByTheThreeSouls(){
			GameRun run = ToTheSouls();
			run.Do(Answer("Soul0", "1118"));
			Assert.Contains("Text: line 312", run.Look);
			run.Do(Closes(1));
			run.Do(Arrows("RightBtn", "GoBtn3", "LeftBtn", "GoBtn5"));
			run.Do(Answer("Soul1", "913"));
			run.Do(Closes(1));
			run.Do(Arrows("BottomBtn", "GoBtn9"));
			run.Do(Answer("Soul2", "1126"));
			run.Do(Closes(2));
			Assert.Contains("items itembox_soul itembox_soul itembox_soul", run.Look);
			run.Do(Arrows("BottomBtn", "BottomBtn", "RightBtn", "GoBtn11"));
			run.Do(Closes(4));
			run.Do(Dummy);
			run.Do(Closes(5));
			run.Do("wait 1.2", "press ClearBtn ClearBtnPush", "wait 1");
			run.AssertCleared(10);
		}

		[Fact]
		public void TheCluesLetterFileMedicinePaletteAndCanvasWork(){
			GameRun run = ToTheSouls();
			run.Do("tap Item1", "wait 0.6", Close, "tap Item2", "wait 0.6", Close, Box + 1, Box + 1, Box + 0, "tap LetterBundle", "wait 0.6");
			Assert.Contains("close-up itembox_letter_up2", run.Look);	// the scissors cut the letters open
			run.Do(Close);
			run.Do(Answer("Soul0", "11月18日"));
			run.Do(Closes(1));
			run.Do(Arrows("RightBtn", "GoBtn3", "LeftBtn", "GoBtn5"));
			Assert.DoesNotContain("Item3", run.Shown);
			run.Do("tap Curtain_Close", "tap Item3", "wait 0.6", Close, "tap Item4", "wait 0.6", Close, Box + 2, Box + 2);
			Assert.Contains("MedicinePiece4", run.Shown);
			run.Do(Enumerable.Range(0, 5).Select(i => "tap MedicinePiece" + i).ToArray());
			Assert.DoesNotContain("MedicinePiece", run.Shown);
			run.Do(Box + 1, Box + 1, "tap Arrow0", "tap Arrow0", "tap Arrow0", "tap Arrow0", "tap Arrow0", "wait 0.6");
			Assert.Contains("Text: line 301", run.Look);	// a wrong order starts again
			run.Do("tap Arrow1", "tap Arrow0", "tap Arrow0", "tap Arrow1", "tap Arrow0", "wait 0.6");	// R L L R L
			Assert.Contains("Text: line 302", run.Look);
			Assert.Contains("File1", run.Shown);
			Assert.DoesNotContain("itembox_medicine", run.Look);
			run.Do(Closes(2));
			run.Do(Answer("Soul1", "0913"));
			run.Do(Closes(1));
			run.Do(Arrows("BottomBtn", "GoBtn9"));
			run.Do("tap Item5", "wait 0.6", Close, "tap Paint", "wait 0.6", "tap Paint0", "wait 0.6", Close, Box + 2, Box + 2, Box + 3, "tap Palette", "wait 1.6");
			Assert.Contains("close-up itembox_palette_on_up", run.Look);	// the olive paint on the palette
			run.Do(Close, Box + 2, "tap Canvas0", "wait 0.6", "tap CanvasUp0", "wait 4.8");
			Assert.Contains("Text: line 309", run.Look);
			Assert.Contains("Canvas1", run.Shown);
			run.Do(Close);
			run.Do(Answer("Soul2", "11/26"));
			run.Do(Closes(1));
			Assert.Contains("Text: line 383", run.Do("wait 0.6", "look"));	// all three souls
		}

		[Fact]
		public void AWrongTypedDateKeepsTheSoulAndClearsTheInput(){
			GameRun run = ToTheSouls();
			run.Do("tap Soul0", "press UIInputText Type 913");	// the second soul's date
			Assert.Contains("InputLabel: 913", run.Look);
			run.Do("press GameManager SolveCheck", "wait 0.6");
			Assert.Contains("Soul0", run.Shown);
			Assert.Contains("Inputtext = answer", run.Look);
			Assert.Equal("", GameObject.Find("UIInputText").GetComponent<UIInput>().value);
			Assert.DoesNotContain("Inputtext", run.Do(Close, "look"));	// closing the text hides the input
			run.Do(Answer("Soul0", "\"1118 \""));	// trailing spaces are dropped
			Assert.DoesNotContain("Soul0", run.Shown);
			Assert.Contains("Text: line 312", run.Look);
		}
	}
}
