// Stage 10 (GM_St10): the key in room 10, the three souls (rooms 1, 5 and 9) answered with typed dates, and their
// clues: scissors and letters (room 1), the file behind the curtain and the medicine (room 5), palette, paint and canvas (room 9).
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st10")]
	static class Stage10Scene {
		// An event (in a room or a close-up) that is also a picture; with upObj, a tap also opens that close-up.
		static GameObject Pic(string name, GameObject parent, GameObject upObj = null){
			GameObject go = ScenePlayer.Build.Event(name, parent, upObj).gameObject;
			Add<SpriteRenderer>(go);
			return go;
		}

		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St10>();
			f.Event("ExitDoor", 4);
			Set(f.GM, "Hint", f.Event("Hint", 3, f.CloseUp("WhiteBoard")).gameObject);
			int[] itemRooms = { 10, 1, 1, 5, 5, 9 };
			// The file (Item3) lies behind room 5's curtain: unseen and untappable until the curtain opens.
			Set(f.GM, "Item", itemRooms.Select((r, i) => f.SpriteEvent("Item" + i, r, i != 3, i != 3).gameObject).ToArray());
			Set(f.GM, "Soul", new[] { 1, 5, 9 }.Select((r, i) => f.SpriteEvent("Soul" + i, r, true).gameObject).ToArray());
			Set(f.GM, "RightDummyBtn", f.Dummy("RightDummyBtn", f.ToolB.RightBtn));
			Set(f.GM, "DummyBottomBtn", f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn));

			// Room 9: the canvas (before and after) opening its close-up, and the paints opening theirs.
			GameObject canvasUp = f.CloseUp("CanvasUp");
			Set(f.GM, "Canvas", new[] { Pic("Canvas0", f.Rooms[9], canvasUp), Pic("Canvas1", f.Rooms[9]), Sprite("CanvasRight", f.Rooms[9]).gameObject });
			SpriteRenderer after = Sprite("CanvasUp1", canvasUp);
			after.color = new Color(1, 1, 1, 0);
			Set(f.GM, "CanvasUp", new[] { Pic("CanvasUp0", canvasUp), after.gameObject });
			Set(f.GM, "Transparent", Sprite("Transparent", canvasUp));
			GameObject paintUp = f.CloseUp("PaintUp");
			Set(f.GM, "Paint", new[] { Pic("Paint0", paintUp), Sprite("PaintTaken", paintUp, true, false).gameObject, Pic("Paint", f.Rooms[9], paintUp) });

			// Item close-ups, named as the items' sprites.
			foreach(string item in new[] { "key", "scissors_up", "letter_up2", "paint_olive", "palette_on_up", "soul" }) f.ItemCloseUp("itembox_" + item);
			Pic("LetterBundle", f.ItemCloseUp("itembox_letter_up1"));
			GameObject fileUp = f.ItemCloseUp("itembox_file_close");
			GameObject page = Sprite("File0", fileUp).gameObject;
			Pic("Arrow0", page);	// left
			Pic("Arrow1", page);	// right
			Set(f.GM, "File", new[] { page, Sprite("File1", fileUp, true, false).gameObject });
			GameObject medicine = f.ItemCloseUp("itembox_medicine");
			Set(f.GM, "MedicinePiece", Enumerable.Range(0, 5).Select(i => Pic("MedicinePiece" + i, medicine)).ToArray());
			GameObject palette = f.ItemCloseUp("itembox_palette_up");
			Pic("Palette", palette);
			SpriteRenderer green = Sprite("Green", palette);
			green.color = new Color(1, 1, 1, 0);
			Set(f.GM, "Green", green);

			// The answer panel: the input (typed with `press UIInputText Type TEXT`) and its label.
			TypedInput.Panel(f);
		}
	}
}
