// The st1_1 props (GameManager): a room of sink, toilet, tank, bed, pillow and hole, with their close-ups. No cut-in and
// no item boxes: their scripts parse a stage number from the scene name, and "1_1" is none. Opening a close-up also
// tells GM_Base's and NGUIManager's instances, so the scene has a GM of no stage, NGUIManager and the bottom toolbar.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st1_1")]
	static class PropsScene {
		// The GM_Base instance a close-up tap tells; there is no stage to set up.
		class NoStage : GM_Base {
			public override void Awake(){}
			public override void Start(){}
		}

		public static void Build(){
			// The room is BG0; the bottom toolbar looks up all thirteen room tags.
			StageFrame f = StageFrame.Bare<NoStage>();
			// With no cut-in to end, taps are taken at once.
			GameObject.Find("Input").GetComponent<InputEventTrigger>().InitEnd();

			// Room events; those with props or deeper views open a close-up, the rest are plain views with none here.
			GameObject CloseUp(string name, string of){
				GameObject go = f.CloseUp(name);
				f.Event(of, 0, go);
				return go;
			}
			GameObject chair = CloseUp("ChairUp", "Chair"), table = CloseUp("TableUp", "Table"), sink = CloseUp("SinkUp", "Sink"),
				toilet = CloseUp("ToiletUp", "Toilet"), tank = CloseUp("TankUp", "Tank"), bed = CloseUp("BedUp", "Bed_B"), hole = CloseUp("HoleUp", "Hole");
			foreach(string name in new[] { "Trush", "Pipe", "Window", "Bed_T", "Pillow", "Poster" }) f.Event(name, 0);
			Event("Chair2", chair);
			foreach(string name in new[] { "TableCenter", "TableLeft", "TableRight", "TableTop" }) Event(name, table);

			SpriteRenderer Shown(GameObject go, float alpha = 1) => Add<SpriteRenderer>(go, "color", new Color(1, 1, 1, alpha));
			Add<GameManager>(f.GameManager, "gimmic_group", f.GimmicGroup, "stage_group", f.StageGroup,
				"sink_tap", Event("Tap", sink).gameObject, "sink_cap", new[] { Event("Cap0", sink).gameObject, Event("Cap1", sink).gameObject },
				"sink_water", Shown(Obj("SinkWater", sink)).gameObject, "sink_cap_sprite", Shown(Obj("Basin", sink), 0),
				"toilet_code", Event("Code", toilet).gameObject, "toilet_cover", new[] { Event("Cover0", toilet).gameObject, Event("Cover1", toilet).gameObject },
				"toilet_water", new[] { Shown(Obj("ToiletWater0", toilet)), Shown(Obj("ToiletWater1", toilet), 0) },
				"tank_cover", Event("TankCover", tank).gameObject,
				"bed_sheets", new[] { Shown(Event("Sheet0", bed).gameObject), Shown(Event("Sheet1", bed).gameObject) },
				"bed_pillow", f.Rooms[0].transform.FindChild("Pillow").gameObject,
				"hole", Shown(Obj("HoleOpen", hole)).gameObject, "hole_cover", Event("HoleCover", hole).gameObject);

			// The bottom toolbar hides its arrows while a close-up is open and shows the close button (GimmicUnDisp).
			GameObject b = Obj("Toolbar_B", f.UIRoot, "Toolbar_B");
			Add<UIAnchor>(b);
			NGUI_Toolbar_B toolB = Add<NGUI_Toolbar_B>(b, "Text", Label("Text", b, "", false));
			foreach(string name in StageFrame.Arrows.Append("UpCloseBtn"))
				Set(toolB, name, Button(name, b, false));
			Add<NGUIManager>(f.UIRoot, "toolB", toolB);
		}
	}
}
