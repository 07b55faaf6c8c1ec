// Stage 2 (GM_St2): the ghost that steps closer on each right step from room 0, the flashlight it uncovers in room 1, the diary.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st2")]
	static class Stage2Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St2>();
			// Light[2] is the flashlight's switch itself (the frame's Light event in its close-up).
			GameObject lightSwitch = f.GimmicItemGroup.transform.FindChild("itembox_flashlight").FindChild("Light").gameObject;
			Set(f.GM, "Light", new[] { f.GM.Light[0], f.GM.Light[1], lightSwitch });
			f.ItemCloseUp("itembox_class-diary_up");
			f.Dummy("RightDummyBtn", f.ToolB.RightBtn);
			// The flashlight lies hidden in room 1 until the ghost's first approach; the diary lies beside it.
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 1, false, false).gameObject, f.SpriteEvent("Item1", 1, true).gameObject });
			GameObject ghost = f.SpriteEvent("Ghost", 1, true).gameObject;
			Set(f.GM, "Ghost", ghost);
			Set(f.GM, "Smile", Sprite("Smile", ghost, false));
			// Three waypoints in room 1, away from the other tappables: the third approach is the game over.
			Set(f.GM, "GhostTrans", Enumerable.Range(0, 3).Select(i => Obj("GhostTrans" + i, f.Rooms[1], null, -200 + 200 * i, 300).transform).ToArray());
		}
	}
}
