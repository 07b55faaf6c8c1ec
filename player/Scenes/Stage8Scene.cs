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
			ghost.color = Unseen;
			Add<BoxCollider2D>(ghost.gameObject, "enabled", false);
			Set(f.GM, "ArtRoomGhost", ghost);
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 9, true, false), f.SpriteEvent("Item1", 9, true), f.SpriteEvent("Item2", 9, true) });
			// The poster (the order of the cleaning), live after the ghost's talk.
			Set(f.GM, "Poster", f.Event("Poster", 9, f.CloseUp("PosterUp"), false).gameObject);

			// The canvas: first the dummy that calls the ghost, then the one whose close-up takes the cleaning; the clean one at the end.
			GameObject canvasUp = f.CloseUp("CanvasUp");
			SpriteRenderer[] dirt = { Sprite("Dirt0", canvasUp), Sprite("Dirt1", canvasUp) };
			dirt[1].color = Unseen;
			Set(f.GM, "Dirt", dirt);
			Set(f.GM, "CanvasDirt", SpriteEvent("CanvasDirt", canvasUp));
			SpriteRenderer clean = Add<SpriteRenderer>(Tappable("CanvasClean", canvasUp, false), "color", Unseen);
			Set(f.GM, "CanvasClean", clean);
			Set(f.GM, "CanvasObj", new[] { f.SpriteEvent("DummyCanvas", 9, true), SpriteEvent("Canvas1", f.Rooms[9], canvasUp, true, false),
				Sprite("CanvasCleaned", f.Rooms[9], false) });
			f.Event("Canvas0", 9, null, false);	// its handler is empty: nothing to tap
			f.Dummy("DummyBottomBtn", f.ToolB.BottomBtn);
		}
	}
}
