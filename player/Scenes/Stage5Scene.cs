// Stage 5 (GM_St5): the care room (room 5) with the ghost, its hands and steps closer, the padlock behind the curtain
// with its three dials, the first-aid kit and its items, the dummy bottom arrow.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st5")]
	static class Stage5Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St5>();
			GameObject room = f.Rooms[5];
			// The ghost is one object: the event Ghost, its renderer and the root each step moves; its hands go with it.
			GameObject ghost = f.Event("Ghost", 5).gameObject;
			GameObject handL = Event("GhostHand", ghost).gameObject, handR = Obj("GhostHandRight", ghost, null, 10, 0, false);
			handL.transform.localPosition = new Vector3(-10, 0, 0);
			Set(f.GM, "GhostObj", ghost);
			Set(f.GM, "CareRoomGhost", Add<MeshRenderer>(ghost));
			Set(f.GM, "Hand", new[] { Add<MeshRenderer>(handL), Add<MeshRenderer>(handR) });
			// Each step closer: further up the screen and bigger.
			Set(f.GM, "GhostPos", Enumerable.Range(1, 3).Select(i => {
				Transform t = Obj("GhostPos" + i, room, null, 0, 100 * i).transform;
				t.localScale = Vector3.one * (1 + 0.2f * i);
				return t;
			}).ToArray());
			Set(f.GM, "CareRoomGhostHand", Sprite("CareRoomGhostHand", room, false));
			Set(f.GM, "spot_light", Add<Light>(Obj("SpotLight", room), "enabled", false));

			// The padlock, behind the curtain (sprite and collider off), opens the dials' close-up.
			GameObject tenkey = f.CloseUp("Tenkey");
			Set(f.GM, "Lock", SpriteEvent("Lock", room, tenkey, false, false));
			Set(f.GM, "TenkeyNo", Enumerable.Range(0, 3).Select(i => Add<tk2dSprite>(Event("No" + i, tenkey).gameObject, "spriteName", "st5_number0")).ToArray());

			// The first-aid kit: a phial, a phial and a bandage to pick up; used on the kit they show in it.
			GameObject kit = f.CloseUp("FirstAidKitUp");
			f.Event("FirstAidKit", 5, kit);
			Event("Kit", kit);
			Set(f.GM, "Kit", new[] { "Phial1", "Phial2", "Bandage" }.Select(n => Sprite(n, kit, true, false).gameObject).ToArray());
			Set(f.GM, "Item", Enumerable.Range(0, 3).Select(i => f.SpriteEvent("Item" + i, 5, true)).ToArray());
			f.ItemCloseUp("itembox_key");

			f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn);
		}
	}
}
