// Registers a builder for every scene: the [Scene] classes under Scenes/.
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
		public static void RegisterAll(){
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
