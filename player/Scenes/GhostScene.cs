// The ghost gallery (Ghost): four slots, each a ghost or its placeholder, paged by the arrows; a way back to Title.
using System.Linq;
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("Ghost")]
	static class GhostScene {
		public static void Build(){
			var ui = Menu.Root();
			var ghosts = Enumerable.Range(0, 4).Select(i => UiSprite("Ghost" + i, ui, "ghost" + i, false).gameObject).ToArray();
			// Page 0 opens on its placeholder; the others are shown as the arrows reach them.
			var dummies = Enumerable.Range(0, 4).Select(i => UiSprite("Dummy" + i, ui, "ghost_dummy", i == 0).gameObject).ToArray();
			var names = dummies.Select((d, i) => Label("DummyName" + i, d, "ghost " + (i + 1) + " ???")).ToArray();
			var right = Menu.Btn("RightBtn", ui, ui, "ArrowBtnPush", "RightBtn");
			var left = Menu.Btn("LeftBtn", ui, ui, "ArrowBtnPush", "LeftBtn", true, false);
			Menu.Btn("BackBtn", ui, ui, "SelectSecene", "Title");
			var fead = Obj("Fead", ui);
			Add<Ghost>(ui, "Fead", fead, "FeadOutBG", Menu.Fade(fead), "GhostObj", ghosts, "DummyObj", dummies,
				"RightBtn", right, "LeftBtn", left, "DummyName3", names[3]);
		}
	}
}
