// Plays a scene through the player's builders and commands, in a fresh data folder. A test fails when the game logs an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using ScenePlayer;
using UnityEngine;
using Xunit;

namespace Tests {
	public class GameRun {
		public const string UI = "press \"UI Root\" ", Close = UI + "TextUnDisp", Arrow = UI + "StageArrow ", Box = UI + "UseItem ItemBox";

		// Every line the game logged since the run started.
		public static readonly List<string> Log = new List<string>();
		// This test process's folders under the temp folder, removed when it ends.
		static readonly string Temp = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		static GameRun(){
			Engine.Logged += (type, message) => Log.Add(message);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if(Directory.Exists(Temp)) Directory.Delete(Temp, true); };
		}

		// With frame, the scene is the stage frame alone (GM_Base, no stage of its own) plus what frame adds.
		public GameRun(string scene, Action<StageFrame> frame = null){
			Engine.DataPath = Fresh("game-run");
			Engine.Reset();
			Log.Clear();
			LocalServer.Start();
			lock(LocalServer.Received) LocalServer.Received.Clear();
			Scenes.RegisterAll();
			if(frame != null) Scenes.Register(scene, () => frame(StageFrame.Create<GM_Base>()));
			Engine.LoadScene(scene);
			Engine.Run(0.1f);	// as the player starts
		}

		// An empty folder of that name for this test process (its tests run one at a time).
		public static string Fresh(string name){
			string folder = Path.Combine(Temp, name);
			if(Directory.Exists(folder)) Directory.Delete(folder, true);
			return Directory.CreateDirectory(folder).FullName;
		}

		public static GameRun Frame(Action<StageFrame> add = null) => new GameRun("st1", add ?? (f => {}));

		// Runs the commands; returns what the last one printed.
		public string Do(params string[] commands){
			string said = "";
			foreach(string command in commands){
				said = Commands.Run(command);
				Assert.Empty(Engine.Errors);
			}
			return said;
		}

		public string Look => Do("look");

		// The screen's line of objects shown.
		public string Shown => Look.Split('\n').First(l => l.StartsWith("shown "));

		// The clear button was pressed: the rectangle shows, the stage's progress is saved and the clear log posted.
		public void AssertCleared(int stage){
			Assert.Contains("Rectangle = rectangle", Look);
			Assert.Equal(stage, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + stage));
			Assert.True(Posted("clear_update.php hash=&os=1&clearstage=" + stage));
		}

		// N times: `wait 0.6` then close the text.
		public static string[] Closes(int n) => Enumerable.Repeat(new[] { "wait 0.6", Close }, n).SelectMany(c => c).ToArray();

		// Expands the tests' shorthand, steps split by "; ", into player commands: "close N" is N times `wait 0.6` then
		// `press "UI Root" TextUnDisp`; "arrow X" is `press "UI Root" StageArrow X` then `wait 0.6`; "box N" is
		// `press "UI Root" UseItem ItemBoxN`; "tap X N" is N times `tap X`; the rest are the player's own commands.
		public static string[] Steps(string steps) => steps.Split("; ").SelectMany(s => s.Split(' ') switch {
			["close", var n] => Closes(int.Parse(n)),
			["arrow", var b] => new[] { Arrow + b, "wait 0.6" },
			["box", var n] => new[] { Box + n },
			["tap", var x, var n] => Enumerable.Repeat("tap " + x, int.Parse(n)),
			_ => new[] { s } }).ToArray();

		// The loopback server got a post holding this text (a request is done by the frame after it is made).
		public static bool Posted(string text){ lock(LocalServer.Received) return LocalServer.Received.Any(r => r.Contains(text)); }
	}
}
