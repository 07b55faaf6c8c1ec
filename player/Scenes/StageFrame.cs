// The stage frame every stage scene (st1..st11) shares: rooms and groups, toolbars, text, fades, cut-in, menu,
// hint, tutorial pages, clear button and GM_Base's gimmicks. A stage builder adds its own events, items and close-ups.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	public class StageFrame {
		public GameObject GameManager, UIRoot, StageGroup, GimmicGroup, GimmicItemGroup;
		public GM_Base GM;
		public GameObject[] Rooms = new GameObject[13];	// BG0..BG12: room N's events move with it
		public NGUI_Toolbar_B ToolB;

		// The bottom toolbar's arrows.
		public static readonly string[] Arrows = { "LeftBtn", "RightBtn", "BottomBtn",
			"GoBtn1", "GoBtn3", "GoBtn5", "GoBtn6", "GoBtn8", "GoBtn9", "GoBtn10", "GoBtn11", "GoBtn12" };
		// Rooms of GM_Base's floating ghosts Ghost5..Ghost10, from the arrows that roll them.
		static readonly int[] GhostRooms = { 3, 7, 8, 6, 10, 9 };

		// What the st1_1 props need of the frame too: the GM (tag GameManager), the view camera, the input (taps on the
		// tap layer), the rooms and groups, and the UI root with the colliders and the fade found by tag.
		public static StageFrame Bare<TGM>() where TGM : GM_Base {
			StageFrame f = new StageFrame();
			f.GameManager = Obj("GameManager", tag: "GameManager");
			f.GM = Add<TGM>(f.GameManager);
			Add<Camera>(Obj("View Camera"));
			Add<InputEventTrigger>(Obj("Input", tag: "Input"), "taplayers", (LayerMask)(1 << TapLayer));

			f.StageGroup = Obj("StageGroup", tag: "StageGroup");
			Add<StageGroup>(f.StageGroup);
			for(int i = 0; i < 13; i++){
				// Room 0 starts in the centre; the others wait off screen until StageMove swaps them in.
				f.Rooms[i] = Obj("BG" + i, f.StageGroup, "BG" + i, Centre.x + 2000 * i, Centre.y);
				Add<ObjGroup>(f.Rooms[i]);
			}
			f.GimmicGroup = Obj("GimmicGroup", null, "GimmicGroup", Centre.x, Centre.y);
			Add<GimmicGroup>(f.GimmicGroup);
			f.GimmicItemGroup = Obj("GimmicItemGroup", null, "GimmicItemGroup", Centre.x, Centre.y);
			Add<GimmicItemGroup>(f.GimmicItemGroup);

			f.UIRoot = Obj("UI Root", null, null, Centre.x, Centre.y);
			Obj("UpCollider", f.UIRoot, "UpCollider");
			Obj("FeadCollider", f.UIRoot, "FeadCollider");
			UiSprite("FeadBG", f.UIRoot, "black").tag = "FeadBG";
			return f;
		}

		public static StageFrame Create<TGM>() where TGM : GM_Base {
			StageFrame f = Bare<TGM>();
			Add<AdManager>(Obj("AdManager"));
			Add<SavetoSaver>(Obj("SavetoSaver"));

			// GM_Base's gimmicks: curtains, lockers (the door sprites drawn shut), gymnasium door, floating ghosts, the flashlight's switch.
			f.SpriteEvent("BG0Curtain", 0, false);
			f.SpriteEvent("Curtain_Close", 5, true);
			f.SpriteEvent("Curtain_Open", 5, true);
			f.SpriteEvent("Curtain_Open1", 5, true);
			Add<ButtonTweenScale>(f.Event("GymnasiumDoor", 6).gameObject);
			for(int i = 0; i < 2; i++) Add<ButtonTweenScale>(f.SpriteEvent("LockerDoor" + i, 8, true).gameObject);
			for(int i = 0; i < 6; i++) Set(f.SpriteEvent("Ghost" + (i + 5), GhostRooms[i], true, false), "color", Unseen);
			GameObject flashlight = f.ItemCloseUp("itembox_flashlight");
			Build.Event("Light", flashlight);
			Set(f.GM, "Light", new[] { Sprite("LightOff", flashlight), Sprite("LightOn", flashlight, true, false) });

			GameObject ui = f.UIRoot;
			Add<Camera>(Obj("NGUICamera", ui, "NGUICamera"));
			Obj("MenuCollider", ui, "MenuCollider");
			GameObject menu = UiSprite("Menu", ui, "menu", false).gameObject;
			NGUI_Info info = Add<NGUI_Info>(Obj("Info", ui), "Menu", menu);
			// The menu's how-to-play button opens the tutorial pages (NGUI's UIButtonActivate).
			GameObject tuto = UiSprite("Tutorial", ui, null, false).gameObject;
			Add<UIButtonActivate>(Button("TutoBtn", menu), "target", tuto);
			Add<NGUITutorial>(tuto, "Tuto", tuto, "BG", Enumerable.Range(0, 3).Select(i => UiSprite("TutoPage" + i, tuto, "tutorial" + (i + 1), i == 0).gameObject).ToArray(),
				"RightBtn", Button("TutoRight", tuto), "LeftBtn", Button("TutoLeft", tuto, false));
			GameObject clear = Button("ClearBtn", ui);
			clear.tag = "ClearBtn";
			Add<Animation>(clear);
			Add<ClearBtn>(clear);
			// The chapter title fades in and out; only then does InputEventTrigger take taps.
			GameObject cutin = Obj("Cutin", ui);
			Add<NGUI_Cutin>(cutin, "Cutin", cutin, "Label", Label("CutinLabel", cutin), "Collider", UiSprite("CutinBG", cutin, "black"));
			Obj("CutinCollider", ui, "CutinCollider");
			Add<NoChange>(Obj("StageNo", ui), "Nums", new[] { UiSprite("StageNo0", ui), UiSprite("StageNo1", ui) });

			GameObject t = Obj("Toolbar_T", ui, "Toolbar_T");
			GameObject[] boxes = Enumerable.Range(0, 5).Select(i => Button("ItemBox" + i, t)).ToArray();
			GameObject hint = UiSprite("Hint", t, "hint", false).gameObject;
			Obj("HintCollider", t, "HintCollider");
			NGUI_Toolbar_T toolT = Add<NGUI_Toolbar_T>(t, "UseItemBox", boxes.Select(b => Add<UISprite>(b, "spriteName", "item_box_off")).ToArray(),
				"ItemBox", boxes.Select(b => Add<UISprite>(Obj("Item", b), "enabled", false)).ToArray(),
				"Hint", hint, "hintview", Add<AdWebViewHint>(Obj("HintView", t)));

			GameObject b = Obj("Toolbar_B", ui, "Toolbar_B");
			Add<UIAnchor>(b);
			f.ToolB = Add<NGUI_Toolbar_B>(b, "RoomName", UiSprite("RoomName", b, "name0"));
			foreach(string name in Arrows)
				Set(f.ToolB, name, Button(name, b, name == "RightBtn"));	// room 0 shows only its right arrow
			foreach(string name in new[] { "UpCloseBtn", "UpItemCloseBtn", "TextCloseBtn" })
				Set(f.ToolB, name, Button(name, b, false));
			// The text area: one label per speaker kind, three name windows (two characters and the ghost), two portraits.
			GameObject text = Label("Text", b, "", false).gameObject;
			Set(f.ToolB, "Text", text);
			Set(f.ToolB, "SystemText", Label("SystemText", text));
			Set(f.ToolB, "GhostText", Label("GhostText", text));
			string[] names = { "chara 1", "chara 2", "ghost" };
			UISprite[] windows = Enumerable.Range(0, 3).Select(i => UiSprite("NameWindow" + i, text, "namewindow", false)).ToArray();
			Set(f.ToolB, "NameWindow", windows);
			Set(f.ToolB, "NameText", windows.Select((w, i) => Label("NameText" + i, w.gameObject, names[i])).ToArray());
			UI2DSprite[] charas = Enumerable.Range(0, 2).Select(i => Add<UI2DSprite>(Obj("Chara" + i, text, active: false))).ToArray();
			Set(f.ToolB, "Chara", charas);
			Set(f.ToolB, "CharaFace", charas.Select((c, i) => UiSprite("CharaFace" + i, c.gameObject)).ToArray());

			UISprite sceneFead = UiSprite("SceneFead", ui, "black", false);
			Add<NGUIManager>(ui, "info", info, "toolT", toolT, "toolB", f.ToolB,
				"Rectangle", UiSprite("Rectangle", ui, "rectangle", false), "Fead", sceneFead, "FeadBG", sceneFead);
			// Dialogue lines are numbered placeholders; line 0 is the empty one.
			Add<NGUI_Text>(ui, "lines", Enumerable.Range(0, 400).Select(i => i == 0 ? "" : "line " + i).ToArray());
			return f;
		}

		// An event in a room (stage_group); with upObj, a tap also opens that close-up.
		public GimmicEventBase Event(string name, int room, GameObject upObj = null, bool collider = true, bool active = true){
			return Build.Event(name, Rooms[room], upObj, collider, active);
		}

		// An event in a room that is also a sprite (shown or not).
		public SpriteRenderer SpriteEvent(string name, int room, bool shown, bool collider = true){
			return Build.SpriteEvent(name, Rooms[room], null, shown, collider);
		}

		// A close-up (gimmic_group child, hidden by GimmicGroup.Start); add its events with Build.Event(name, closeUp).
		public GameObject CloseUp(string name) => Add<ObjGroup>(Obj(name, GimmicGroup)).gameObject;

		// An item close-up (gimmic_item_group child), named as the item's sprite: opened on pickup and from the item box.
		public GameObject ItemCloseUp(string name) => Add<ObjGroup>(Obj(name, GimmicItemGroup)).gameObject;

		// A dummy button sitting over another (DummyBtnPos), its collider off, set on the GM's field of its name;
		// the GM switches it.
		public void Dummy(string name, GameObject over){
			Set(GM, name, Add<DummyBtnPos>(Button(name, ToolB.gameObject, true, false), "Btn", over).gameObject);
		}
	}
}
