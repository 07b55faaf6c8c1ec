// Stage 9 (GM_St9): the book room (room 10, the start), the corridor (room 4) with the exit door, the toilet
// flashback over room 3, and the book's 3-button lock.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st9")]
	static class Stage9Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St9>();
			f.Event("ExitDoor", 4);
			f.Event("Box", 10);
			f.Event("Card", 10);
			// The book opens the lock close-up: three buttons, the closed book and the open one.
			GameObject lockUp = f.CloseUp("BookLock");
			GameObject book = f.Event("Book", 10, lockUp).gameObject;
			Set(f.GM, "Book", new[] { book, Sprite("BookClosed", lockUp).gameObject, Sprite("BookOpen", lockUp, true, false).gameObject });
			Set(f.GM, "Tenkey", Enumerable.Range(0, 3).Select(i => Add<tk2dSprite>(Event("Tenkey" + i, lockUp).gameObject, "spriteName", "st9_btn_0")).ToArray());
			Set(f.GM, "ToiletBG", Sprite("ToiletBG", f.Rooms[3], true, false).gameObject);
			// The arrow into the book room stays locked (no collider, faded) until the toilet flashback is over.
			Add<UISprite>(f.ToolB.GoBtn10, "color", new Color(1, 1, 1, 0.5f));
			f.ToolB.GoBtn10.collider2D.enabled = false;
		}
	}
}
