// Stand-in for UnityEngine's Input: one mouse button set by the player through Engine.SetMouse, which is also the one finger touching (Unity is not on this machine).
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static Vector3 nextPosition;
		static bool nextHeld, held, wasHeld;

		// The state the following frames will see (Engine.SetMouse).
		internal static void SetState(Vector3 position, bool isHeld){ nextPosition = position; nextHeld = isHeld; }
		// Called by the engine at the start of each frame, before Update: button changes since the last frame become Down/Up.
		internal static void NextFrame(){ wasHeld = held; held = nextHeld; mousePosition = nextPosition; }

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

		// The finger is the mouse button: one touch while it is held and on the frame it is let go.
		public static Touch[] touches => !held && !wasHeld ? new Touch[0]
			: new[] { new Touch { position = mousePosition, phase = !wasHeld ? TouchPhase.Began : held ? TouchPhase.Stationary : TouchPhase.Ended } };
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}
}
