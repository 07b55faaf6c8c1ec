// Stage 6 (GM_St6): the care room ghost, the broken mirror (four fragments and glue), the gymnasium door and its key.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st6")]
	static class Stage6Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St6>();
			// CareRoomMirrorCompDisp hides the bottom arrow by its sprite.
			Add<UISprite>(f.ToolB.BottomBtn, "spriteName", "arrow_bottom");

			// The ghost in the care room (5): tappable only once it has faded in; its hand fades with it.
			SpriteRenderer ghost = f.SpriteEvent("Ghost", 5, true, false);
			Set(ghost, "color", Unseen);
			Set(f.GM, "CareRoomGhost", ghost);
			Set(f.GM, "CareRoomGhostHand0", Add<SpriteRenderer>(Obj("GhostHand", ghost.gameObject), "color", Unseen));

			// Glue and fragments 1-4 lie about the rooms, fragment 3 in the gymnasium (7), behind the key door.
			int[] rooms = { 8, 9, 10, 7, 3 };
			Set(f.GM, "Item", rooms.Select((r, i) => f.Event("Item" + i, r).gameObject).ToArray());

			// The mirror hangs in the hall (4); its close-up holds the cover to lift (Mirror0), the broken frame the
			// fragments go on (Mirror1) and the fragments once placed.
			GameObject mirror = f.CloseUp("MirrorUp");
			Set(f.GM, "MirrorCover", f.Event("MirrorCover", 4, mirror).gameObject);
			Set(f.GM, "Mirror", new[] { Event("Mirror0", mirror).gameObject, Event("Mirror1", mirror).gameObject });
			Set(f.GM, "Fragment", Enumerable.Range(1, 4).Select(i => Sprite("Fragment" + i, mirror, true, false).gameObject).ToArray());
			// The finished mirror is glued in its item close-up; the other items have theirs.
			Event("Mirror2", f.ItemCloseUp("itembox_mirror"));
			foreach(string item in new[] { "itembox_glue", "itembox_key", "itembox_fragment1", "itembox_fragment2", "itembox_fragment3", "itembox_fragment4" })
				f.ItemCloseUp(item);

			// The gymnasium door (6): two halves slide to their marks, then the frame's GymnasiumDoor leads to 7.
			GameObject room6 = f.Rooms[6];
			Set(f.GM, "GymnasiumDoorObj", new[] { Sprite("DoorLeft", room6).gameObject, Sprite("DoorRight", room6).gameObject,
				room6.transform.FindChild("GymnasiumDoor").gameObject });
			Set(f.GM, "GymnasiumDoorPos", new[] { Obj("DoorLeftOpen", room6, x: -200).transform, Obj("DoorRightOpen", room6, x: 200).transform });
			Set(f.GM, "TutroArrow5", Add<Animation>(Sprite("TutoArrow5", room6).gameObject));
		}
	}
}
