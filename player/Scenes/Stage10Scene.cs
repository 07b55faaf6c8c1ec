// Stage 10 (GM_St10): the key in room 10, the three souls (rooms 1, 5 and 9) answered with typed dates, and their
// clues: scissors and letters (room 1), the file behind the curtain and the medicine (room 5), palette, paint and canvas (room 9).
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st10")]
	static class Stage10Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St10>();
			f.Event("ExitDoor", 4);
			Set(f.GM, "Hint", f.Event("Hint", 3, f.CloseUp("WhiteBoard")).gameObject);
			int[] itemRooms = { 10, 1, 1, 5, 5, 9 };
			// The file (Item3) lies behind room 5's curtain: unseen and untappable until the curtain opens.
			Set(f.GM, "Item", itemRooms.Select((r, i) => f.SpriteEvent("Item" + i, r, i != 3, i != 3).gameObject).ToArray());
			Set(f.GM, "Soul", new[] { 1, 5, 9 }.Select((r, i) => f.SpriteEvent("Soul" + i, r, true).gameObject).ToArray());
			f.Dummy("RightDummyBtn", f.ToolB.RightBtn);
			f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn);

			// Room 9: the canvas before (opening its close-up) and after, its right half, and the paints opening theirs.
			GameObject canvasUp = f.CloseUp("CanvasUp");
			Set(f.GM, "Canvas", new[] { SpriteEvent("Canvas0", f.Rooms[9], canvasUp), SpriteEvent("Canvas1", f.Rooms[9]), Sprite("CanvasRight", f.Rooms[9]) });
			SpriteRenderer after = Sprite("CanvasUp1", canvasUp);
			after.color = Unseen;
			Set(f.GM, "CanvasUp", new[] { SpriteEvent("CanvasUp0", canvasUp), after });
			Set(f.GM, "Transparent", Sprite("Transparent", canvasUp));
			GameObject paintUp = f.CloseUp("PaintUp");
			Set(f.GM, "Paint", new[] { SpriteEvent("Paint0", paintUp), Sprite("PaintTaken", paintUp, true, false), SpriteEvent("Paint", f.Rooms[9], paintUp) });

			// Item close-ups, named as the items' sprites.
			foreach(string item in new[] { "key", "scissors_up", "letter_up2", "paint_olive", "palette_on_up", "soul" }) f.ItemCloseUp("itembox_" + item);
			SpriteEvent("LetterBundle", f.ItemCloseUp("itembox_letter_up1"));
			GameObject fileUp = f.ItemCloseUp("itembox_file_close");
			GameObject page = Sprite("File0", fileUp).gameObject;
			SpriteEvent("Arrow0", page);	// left
			SpriteEvent("Arrow1", page);	// right
			Set(f.GM, "File", new[] { page, Sprite("File1", fileUp, true, false).gameObject });
			GameObject medicine = f.ItemCloseUp("itembox_medicine");
			Set(f.GM, "MedicinePiece", Enumerable.Range(0, 5).Select(i => SpriteEvent("MedicinePiece" + i, medicine)).ToArray());
			GameObject palette = f.ItemCloseUp("itembox_palette_up");
			SpriteEvent("Palette", palette);
			SpriteRenderer green = Sprite("Green", palette);
			green.color = Unseen;
			Set(f.GM, "Green", green);

			// The answer panel: the input (typed with `press UIInputText Type TEXT`) and its label.
			TypedInput.Panel(f);
		}
	}
}
