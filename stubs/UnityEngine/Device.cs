// Stand-in for UnityEngine's Screen, Handheld and GUIStyle: state only, no display (Unity is not on this machine).
namespace UnityEngine {
	public enum ScreenOrientation { Portrait, AutoRotation }
	public enum AndroidActivityIndicatorStyle { DontShow, Small }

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
