// Stand-in for UnityEngine's renderers, Animation and Light: state only, nothing is drawn or animated (Unity is not on this machine).
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material own;
		// Each renderer has its own material, made on first use.
		public Material material { get => own ??= new Material(); set => own = value; }
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {}

	// Play only marks the animation as playing until Stop; no clip is run.
	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }
		public bool Play(){ isPlaying = true; return true; }
		public void Stop(){ isPlaying = false; }
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}
}
