// Stage 11, the last chapter (GM_St11): the stairs (room 11) and the roof (12) with the ghost, its three choices,
// the newspaper scraps about the school, the phone, the ending pictures and the end buttons.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st11")]
	static class Stage11Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St11>();
			GameObject roof = f.Rooms[12], ui = f.UIRoot;

			// The rain over the roof stops at the true ending (RainBg1 turns opaque); the ending pictures wait hidden.
			Set(f.GM, "RainBg", new[] { Sprite("RainBg0", roof), Add<SpriteRenderer>(Obj("RainBg1", roof), "color", Unseen) });
			Set(f.GM, "ResultBg", Enumerable.Range(0, 3).Select(i => Sprite("ResultBg" + i, roof, true, false)).ToArray());
			// The ghost is the event itself: transparent and untappable until it has faded in.
			SpriteRenderer ghost = f.SpriteEvent("Ghost", 12, true, false);
			Set(ghost, "color", Unseen);
			Set(f.GM, "Ghost", ghost);
			// Scrap 1 (Item0) and the phone turn up on the roof; scraps 2-5 lie in the map room (2) and the photo room (1).
			int[] rooms = { 12, 2, 2, 1, 1 };
			Set(f.GM, "Item", rooms.Select((r, i) => f.Event("Item" + i, r).gameObject).ToArray());
			Set(f.GM, "Phone", f.Event("Phone", 12).gameObject);
			foreach(string item in new[] { "itembox_paper1_up", "itembox_paper2_up", "itembox_paper3_up", "itembox_paper4_up", "itembox_paper5_up", "itembox_paper" })
				f.ItemCloseUp(item);
			f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn);

			// The camera looks down from the roof at bad ending 0; its clip's event calls CameraMove.AnimationEnd,
			// which relays to the GM. No clip runs here: the player fires it with `press "View Camera" AnimationEnd`.
			GameObject camera = GameObject.Find("View Camera");
			Set(f.GM, "CameraMove", Add<Animation>(camera));
			Add<CameraMove>(camera, "GM", f.GM);

			// The ghost's three choices send GhostCommandChoice "0", "1", "2" to the GM; "2" is the newspaper.
			GameObject choice = Obj("st11Choice", ui, active: false);
			Set(f.GM, "st11Choice", choice);
			GameObject[] choices = Enumerable.Range(0, 3).Select(i => Button("Choice" + i, choice)).ToArray();
			Set(f.GM, "st11Choice2", Add<UI2DSprite>(choices[2]));

			// The ending screens: pictures, texts and the end buttons (home, the Result scene, retry), transparent, the
			// buttons off until GM_St11 turns their colliders on.
			Set(f.GM, "True", new[] { Add<UI2DSprite>(Obj("True0", ui), "color", Unseen) });
			Set(f.GM, "Bad", Enumerable.Range(0, 3).Select(i => Add<UI2DSprite>(Obj("Bad" + i, ui), "color", Unseen)).ToArray());
			GameObject[] ends = { Menu.Btn("HomeBtn", ui, ui, "SceneHome", live: false),
				Menu.Btn("ResultBtn", ui, ui, "SceneChange", "Result", false), Menu.Btn("RetryBtn", ui, ui, "SceneRetry", live: false) };
			Set(f.GM, "UIButttons", ends.Select(b => Add<UI2DSprite>(b, "color", Unseen)).ToArray());
			Set(f.GM, "TrueText", Add<UILabel>(Obj("TrueText", ui), "color", Unseen));
			Set(f.GM, "TrueText1", Label("TrueText1", ui));
			Set(f.GM, "TrueText2", Label("TrueText2", ui));
			Set(f.GM, "BadText", Label("BadText", ui, "", false));
			Set(f.GM, "FeadBG1", UiSprite("FeadBG1", ui, "black", false));
		}
	}
}
