// Stage 1, the tutorial (GM_St1): night and lunch backgrounds, three tutorial arrows, the dummy right arrow, the ghost.
using System.Linq;
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("st1")]
	static class Stage1Scene {
		public static void Build(){
			StageFrame f = StageFrame.Create<GM_St1>();
			Sprite("NightBg", f.Rooms[0]);
			Sprite("LunchBg", f.Rooms[0]);
			Set(f.GM, "Ghost", Sprite("Ghost", f.Rooms[0], false));
			f.Dummy("RightDummyBtn", f.ToolB.RightBtn);
			Set(f.GM, "TutoArrow", Enumerable.Range(0, 3).Select(i => Add<Animation>(UiSprite("TutoArrow" + i, f.UIRoot, "tutoarrow", false).gameObject)).ToArray());
		}
	}
}
