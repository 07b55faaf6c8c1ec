// The first scene (Opening): a black fade, the settings download (LoadXml) and the install check
// (InstalCheck, which opens the access page in a web view); after the fades it loads Title.
using static ScenePlayer.Build;

namespace ScenePlayer {
	[Scene("Opening")]
	static class OpeningScene {
		public static void Build(){
			var ui = Menu.Root(false);
			Add<Opening>(ui, "FeadOutBG", Menu.Fade(ui));
			Add<LoadXml>(Obj("LoadXml"));
			Add<InstalCheck>(Obj("InstalCheck"));
		}
	}
}
