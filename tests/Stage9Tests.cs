// Stage 9 from the player (dotnet run --project player st9), one command a line; "close" is
// `wait 0.6` then `press "UI Root" TextUnDisp`, "arrow X" is `press "UI Root" StageArrow X` then `wait 0.5`:
//   wait 3, close x4 (236-239), arrow BottomBtn (book room 10 to the corridor, room 4), tap ExitDoor, close x11 (240-250),
//   arrow BottomBtn (to room 3: the corridor scene), close x9 (251-259), wait 5 (toilet flashback), close x2 (260-261),
//   wait 5, close x5 (262-266: GoBtn10 unlocked), arrow LeftBtn, arrow GoBtn10, close x3 (267-269),
//   tap Book, tap Tenkey1, tap Tenkey2, tap Tenkey2 (the lock reads 0 1 2), wait 0.6, close x4 (270-273),
//   wait 1.2, press ClearBtn ClearBtnPush.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests {
	public class Stage9Tests {
		static string Sprite(string tenkey) => GameObject.Find(tenkey).GetComponent<tk2dSprite>().spriteName;

		static GameRun Start(){
			GameRun run = new GameRun("st9");
			Assert.Contains("CutinLabel: 第九章", run.Look);
			run.Do("wait 3");
			run.Do(Closes(4));
			return run;
		}

		[Fact]
		public void Stage9IsClearedThroughTheCorridorTheToiletAndTheBookLock(){
			GameRun run = Start();
			Assert.Contains("RoomName = name10", run.Look);
			run.Do(Arrow + "BottomBtn", "wait 0.5");
			Assert.DoesNotContain("GoBtn10", run.Look.Split('\n').Last());	// the book room's arrow is locked
			run.Do("tap ExitDoor");
			run.Do(Closes(11));
			run.Do(Arrow + "BottomBtn", "wait 0.6");
			Assert.Contains("RoomName = name3", run.Do("wait 0.5", "look"));
			Assert.Contains("Text: line 251", run.Look);
			run.Do(Closes(9));
			Assert.Contains("ToiletBG", run.Do("wait 5", "look"));
			Assert.Contains("Text: line 260", run.Look);
			run.Do(Closes(2));
			Assert.DoesNotContain("ToiletBG", run.Do("wait 5", "look"));
			Assert.Contains("Text: line 262", run.Look);
			run.Do(Closes(5));
			run.Do(Arrow + "LeftBtn", "wait 0.5");
			Assert.Contains("GoBtn10", run.Look.Split('\n').Last());
			run.Do(Arrow + "GoBtn10", "wait 1");
			Assert.Contains("Text: line 267", run.Look);
			run.Do(Closes(3));
			run.Do("tap Book", "tap Tenkey1", "tap Tenkey2", "tap Tenkey2", "wait 0.6");
			Assert.Contains("BookOpen", run.Shown);
			run.Do(Closes(1));
			Assert.Contains("Text: line 271", run.Do("wait 0.6", "look"));
			Assert.Contains("close-up BookLock", run.Look);
			run.Do(Closes(3));
			run.Do("wait 1.2", "press ClearBtn ClearBtnPush", "wait 1");
			run.AssertCleared(9);
		}

		[Fact]
		public void TheBookLockTurnsEachButtonRoundAndOpensOnlyOn012(){
			GameRun run = Start();
			run.Do("tap Book", "tap Tenkey0", "tap Tenkey1", "tap Tenkey2", "wait 1");	// 1 1 1
			Assert.Equal("st9_btn_1", Sprite("Tenkey0"));
			Assert.Contains("BookClosed", run.Shown);
			Assert.Contains("Text: line 276", run.Look);
			run.Do("tap Tenkey0", "tap Tenkey0", "tap Tenkey2", "wait 1.2");	// 2 wraps to 0: 0 1 2
			Assert.Equal("st9_btn_0", Sprite("Tenkey0"));
			Assert.Equal("st9_btn_2", Sprite("Tenkey2"));
			Assert.Contains("BookOpen", run.Shown);
			Assert.Contains("Text: line 270", run.Look);
		}
	}
}
