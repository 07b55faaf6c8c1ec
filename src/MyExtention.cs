/*
 * Extension helpers: a test for whether a string holds any of several substrings, and show/hide
 * and alpha-only fading for NGUI sprites and sprite renderers.
 */
using UnityEngine;

/// <summary>
/// Extension methods used across the scenes.
/// </summary>
public static class MyExtention {
	// どれか一つでも含まれていれば true
	public static bool MultipleContains(this string str, string[] values) {
		// Returns at the first match; an empty array gives false.
		foreach(string value in values) {
			if(str.Contains(value))
				return true;
		}
		return false;
	}

	// オブジェクトごと表示・非表示
	public static void SetActive(this UISprite sprite, bool active) {
		sprite.gameObject.SetActive(active);
	}

	public static void SetActive(this SpriteRenderer sprite, bool active) {
		sprite.gameObject.SetActive(active);
	}

	// 透明度だけ変える（色はそのまま、フェード用）
	public static void SetColor(this UISprite sprite, float alpha) {
		// Color is a struct, so it is read, changed and written back whole.
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}

	public static void SetColor(this SpriteRenderer sprite, float alpha) {
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
