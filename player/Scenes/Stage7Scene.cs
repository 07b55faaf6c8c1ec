// Stage 7, the classroom (GM_St7): the classroom ghost, the riddle typed into an input, the letters in the lockers, the ghost's choice.
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st7")]
	static class Stage7Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St7>();
			// The classroom (room 1): the ghost, unseen and untappable until it fades in, and the hint.
			SpriteRenderer ghost = f.SpriteEvent("Ghost", 1, true, false);
			ghost.color = Unseen;
			Set(f.GM, "ClassRoomGhost", ghost);
			Set(f.GM, "Hint", f.Event("Hint", 1).gameObject);
			// The cleaning lockers (room 8): a letter in each, seen and tappable only with its door open, and one standing free.
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 8, false, false), f.SpriteEvent("Item1", 8, false, false), f.SpriteEvent("Item2", 8, true) });
			f.Dummy("RightDummyBtn", f.ToolB.RightBtn);
			// The lockers' room stays locked until the riddle is answered: its arrow dimmed and off.
			Add<UISprite>(f.ToolB.GoBtn8, "color", new Color(0.5f, 0.5f, 0.5f, 1));
			f.ToolB.GoBtn8.collider2D.enabled = false;

			// The answer panel: the input, its label and the solve button.
			Set(f.GM, "SolveBtn", Button("SolveBtn", TypedInput.Panel(f)));
			Set(f.GM, "st7Choice", UiSprite("st7Choice", f.UIRoot, "choice", false).gameObject);
		}
	}
}
