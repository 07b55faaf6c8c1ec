// Stand-in for UnityEngine's coroutine types: Coroutine, WaitForSeconds, WaitForEndOfFrame (Unity is not on this machine).
using System.Collections;

namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame {}

	// A running coroutine; the Engine resumes it once what it waits for is over.
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int stepped;
		internal bool done;
		internal Coroutine waiter;
	}
}
