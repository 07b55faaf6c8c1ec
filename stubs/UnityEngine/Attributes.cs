// Stand-in for UnityEngine's Inspector attributes and the UnityEngine.UI namespace (Unity is not on this machine).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {}
	}
}

// Four scripts say `using UnityEngine.UI;` but use nothing from it; a namespace needs a type to exist.
namespace UnityEngine.UI {
	class Placeholder {}
}
