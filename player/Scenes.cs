// Registers a builder for every scene: the [Scene] classes under Scenes/, and an empty scene for those not built yet.
using System;
using System.Reflection;
using UnityEngine;

namespace ScenePlayer {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SceneAttribute : Attribute {
		public readonly string Name;
		public SceneAttribute(string name){ Name = name; }
	}

	public static class Scenes {
		// Every scene the game loads.
		static readonly string[] Names = { "Opening", "Title", "StageSelect", "Ghost", "GameOver", "Result", "st1_1",
			"st1", "st2", "st3", "st4", "st5", "st6", "st7", "st8", "st9", "st10", "st11" };

		public static void RegisterAll(){
			foreach(string name in Names)
				Engine.RegisterScene(name, () => Debug.Log("[Scene] " + name + " (no builder)"));
			foreach(Type type in typeof(Scenes).Assembly.GetTypes()){
				SceneAttribute scene = type.GetCustomAttribute<SceneAttribute>();
				if(scene == null) continue;
				Register(scene.Name, type.GetMethod("Build").CreateDelegate<Action>());
			}
		}

		// A builder's tappable objects get their spots afresh at each load.
		public static void Register(string name, Action build){
			Engine.RegisterScene(name, () => { Build.Reset(); build(); });
		}
	}
}
