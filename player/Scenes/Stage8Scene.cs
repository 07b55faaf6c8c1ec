// Stage 8, the art room (GM_St8): the ghost at the dirty canvas, the poster with the order, turpentine, knife and cloth.
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st8")]
	static class Stage8Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St8>();
			// The art room (room 9): the ghost, unseen; the three cleaning things, the turpentine untappable until the ghost's talk.
			SpriteRenderer ghost = Sprite("ArtRoomGhost", f.Rooms[9]);
			ghost.color = new Color(1, 1, 1, 0);
			Add<BoxCollider2D>(ghost.gameObject, "enabled", false);
			Set(f.GM, "ArtRoomGhost", ghost);
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 9, true, false), f.SpriteEvent("Item1", 9, true), f.SpriteEvent("Item2", 9, true) });
			// The poster (the order of the cleaning), live after the ghost's talk.
			GameObject posterUp = f.CloseUp("PosterUp");
			Sprite("PosterPicture", posterUp);
			Set(f.GM, "Poster", f.Event("Poster", 9, posterUp, false).gameObject);

			// The canvas: first the dummy that calls the ghost, then the one whose close-up takes the cleaning; the clean one at the end.
			GameObject canvasUp = f.CloseUp("CanvasUp");
			SpriteRenderer[] dirt = { Sprite("Dirt0", canvasUp), Sprite("Dirt1", canvasUp) };
			dirt[1].color = new Color(1, 1, 1, 0);
			Set(f.GM, "Dirt", dirt);
			Set(f.GM, "CanvasDirt", Add<SpriteRenderer>(ScenePlayer.Build.Event("CanvasDirt", canvasUp).gameObject));
			SpriteRenderer clean = Add<SpriteRenderer>(Tappable("CanvasClean", canvasUp, false), "color", new Color(1, 1, 1, 0));
			Set(f.GM, "CanvasClean", clean);
			Set(f.GM, "CanvasObj", new[] { f.SpriteEvent("DummyCanvas", 9, true), Add<SpriteRenderer>(f.Event("Canvas1", 9, canvasUp, false).gameObject),
				Sprite("CanvasCleaned", f.Rooms[9], false) });
			f.Event("Canvas0", 9, null, false);	// its handler is empty: nothing to tap
			Set(f.GM, "DummyBottomBtn", f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn));
		}
	}
}
