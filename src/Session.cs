using System.Collections.Generic;

/// <summary>
/// Strings kept for this run only (not saved). An unset key reads as empty.
/// </summary>
public static class Session {
	static Dictionary<string, string> values = new Dictionary<string, string>();

	public static string GetString(string key) {
		string value;
		return values.TryGetValue(key, out value) ? value : string.Empty;
	}

	public static void SetString(string key, string value) {
		values[key] = value;
	}
}
