// The Unity player's part: starts the game's server stand-in, loads a scene and plays the commands read on stdin.
using System;
using System.IO;
using UnityEngine;

namespace ScenePlayer {
	static class Program {
		static void Main(string[] args){
			// PlayerPrefs live in GAME_DATA_DIR, or else in ~/playerdata, so progress lasts between runs.
			Engine.DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "playerdata");
			Engine.Reset();
			GameServer.LocalServer.Start();
			Scenes.RegisterAll();
			Engine.LoadScene(args.Length > 0 ? args[0] : "Opening");
			Engine.Run(0.1f);	// two frames: Start has run
			string line;
			while((line = Console.ReadLine()) != null){
				if(Console.IsInputRedirected) Console.WriteLine("> " + line);
				string said = Commands.Run(line);
				if(said != "") Console.WriteLine(said);
			}
			// Requests still in flight (the clear and hint logs) reach the server stand-in before the process ends.
			System.Threading.Thread.Sleep(500);
		}
	}
}
