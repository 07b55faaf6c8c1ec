// Stage 4 (GM_St4): the red and blue cards and the mark in room 3, where six left/right arrows are the puzzle.
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st4")]
	static class Stage4Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St4>();
			// The cards and the mark are the events themselves: StageArrowQ hides them by renderer and collider.
			Set(f.GM, "Item", new[] { f.SpriteEvent("Item0", 3, true), f.SpriteEvent("Item1", 3, true) });
			Set(f.GM, "MarkObj", f.SpriteEvent("Mark", 3, true));
			Event("CardRed", f.ItemCloseUp("itembox_card_red_up"));
			Event("CardBlue", f.ItemCloseUp("itembox_card_blue_up"));
		}
	}
}
