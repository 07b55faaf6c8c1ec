// The stage select (StageSelect): a button per stage, st1..st11 (MyStageSelect turns on those unlocked), a way back
// to Title, the fade and the bottom toolbar's anchor.
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("StageSelect")]
	static class StageSelectScene {
		public static void Build(){
			var ui = Menu.Root();
			for(int i = 1; i <= 11; i++){
				var st = Menu.Btn("st" + i, ui, ui, "SelectSecene", "st" + i, false);
				Add<UI2DSprite>(st, "color", new Color(0.5f, 0.5f, 0.5f, 1));
				Add<MyStageSelect>(st);
			}
			Menu.Btn("BackBtn", ui, ui, "SelectSecene", "Title");
			var fead = Obj("Fead", ui);
			Add<StageSelect>(ui, "Fead", fead, "FeadOutBG", Menu.Fade(fead), "Toolbar_B", Add<UIAnchor>(Obj("Toolbar_B", ui)));
		}
	}
}
