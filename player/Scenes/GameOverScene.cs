// The game over (GameOver): the fade, the blood, the logo, the hand and its fill, then the buttons to Title and to
// the stage select, live once they have faded in.
using System.Linq;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("GameOver")]
	static class GameOverScene {
		public static void Build(){
			var ui = Menu.Root();
			var blood = Enumerable.Range(0, 3).Select(i => UiSprite("Blood" + i, ui, "blood" + i, false).gameObject).ToArray();
			var logo = UiSprite("Logo", ui, "gameover_logo", false).gameObject;
			var obj = Obj("Obj", ui, active: false);
			var hand = new[] { Add<UI2DSprite>(Obj("Hand", obj)), Add<UI2DSprite>(Obj("HandFill", obj), "fillAmount", 0.4f) };
			var buttons = new[] { Menu.Btn("TitleBtn", obj, ui, "SelectSecene", "Title", false), Menu.Btn("StageSelectBtn", obj, ui, "SelectSecene", "StageSelect", false) }
				.Select(b => Add<UI2DSprite>(b, "color", Unseen)).ToArray();
			Add<GameOver>(ui, "FeadOutBG", Menu.Fade(ui), "Obj", obj, "Logo", logo, "Blooad", blood, "Hand", hand,
				"Bottons", buttons, "Toolbar_B", Add<UIAnchor>(Obj("Toolbar_B", ui)));
		}
	}
}
