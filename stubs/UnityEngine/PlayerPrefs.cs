// Stand-in for UnityEngine's PlayerPrefs: keys kept in a JSON file under Engine.DataPath (Unity is not on this machine).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		// Each key maps to [type, value]: "i" int, "f" float, "s" string, as Unity keeps the type of a key.
		static Dictionary<string, string[]> data;

		static string FilePath => Engine.DataPath == null ? null : Path.Combine(Engine.DataPath, "PlayerPrefs.json");
		static Dictionary<string, string[]> Data => data ??= Load();

		static Dictionary<string, string[]> Load(){
			string path = FilePath;
			if (path == null || !File.Exists(path)) return new Dictionary<string, string[]>();
			return JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>();
		}

		// Called by Engine.Reset: forget what is in memory and read the file again.
		internal static void Reload(){ data = Load(); }

		static string Get(string key, string type) => Data.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;
		static void Set(string key, string type, string value){ Data[key] = new[] { type, value }; Save(); }

		public static int GetInt(string key, int defaultValue = 0){ string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = ""){ return Get(key, "s") ?? defaultValue; }
		public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s", value ?? "");
		public static bool HasKey(string key) => Data.ContainsKey(key);

		public static void Save(){
			string path = FilePath;
			if (path == null) return;
			Directory.CreateDirectory(Engine.DataPath);
			File.WriteAllText(path, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
