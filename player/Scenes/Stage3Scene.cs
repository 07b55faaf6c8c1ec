// Stage 3 (GM_St3): the battery tutorial for the flashlight, the ghost driven off with it, and the big ghost on the way to room 2.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st3")]
	static class Stage3Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St3>();
			// Light: off, dim (no battery), bright (battery); the switch is the frame's Light event.
			GameObject flashlight = f.GimmicItemGroup.transform.FindChild("itembox_flashlight").gameObject;
			Set(f.GM, "Light", new[] { f.GM.Light[0], f.GM.Light[1], Sprite("LightBright", flashlight, true, false).gameObject });
			f.ItemCloseUp("itembox_battery");
			Set(f.GM, "TutoArrow", Enumerable.Range(0, 2).Select(i => Add<Animation>(UiSprite("TutoArrow" + i, f.UIRoot, "tutoarrow", false).gameObject)).ToArray());
			f.Dummy("RightDummyBtn", f.ToolB.RightBtn);
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 0, true).gameObject });
			// The ghost waits in room 1; GhostVanish fades it and its smile (its first child mesh).
			GameObject ghost = f.Event("Ghost", 1).gameObject;
			Add<MeshRenderer>(ghost);
			Add<GhostVanish>(ghost);
			GameObject smile = Obj("Smile", ghost);
			Add<MeshRenderer>(smile, "enabled", false);
			Set(f.GM, "Ghost", ghost);
			Set(f.GM, "Smile", smile);
			// Three waypoints in room 1, away from the other tappables: the third approach is the game over.
			Set(f.GM, "GhostTrans", Enumerable.Range(0, 3).Select(i => Obj("GhostTrans" + i, f.Rooms[1], null, -200 + 200 * i, 300).transform).ToArray());
			Set(f.GM, "spot_light", Add<Light>(Obj("SpotLight", f.Rooms[1]), "enabled", false));
			// The big ghost, shown at the alpha its fade starts from.
			GameObject big = Obj("BigGhost", f.UIRoot, active: false);
			Set(f.GM, "BigGhost", Add<UI2DSprite>(big, "color", new Color(1, 1, 1, 0.7f)));
			Set(f.GM, "BigGhostSmile", Add<UI2DSprite>(Obj("BigGhostSmile", big), "color", new Color(1, 1, 1, 0.7f)));
		}
	}
}
