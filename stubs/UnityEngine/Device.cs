// Stand-in for UnityEngine's Screen, Handheld and GUIStyle: state only, no display (Unity is not on this machine).
namespace UnityEngine {
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Screen {
		public static int width => 640;
		public static int height => 1136;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class Handheld {
		static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s){ style = s; }
		public static void StartActivityIndicator() => Debug.Log("[Indicator] Start " + style);
		public static void StopActivityIndicator() => Debug.Log("[Indicator] Stop");
	}

	public class GUIStyle {
		public int fontSize;
	}
}
