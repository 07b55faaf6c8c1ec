// NGUI's input as stages 7 and 10 wire it (its change notifies the game manager): what the player types with
// `press UIInputText Type TEXT` becomes the input's value and its label's text, and goes to the method.
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	class TypedInput : MonoBehaviour {
		public UILabel label = null;
		public GameObject target = null;
		public string method = null;

		void Type(string text){
			GetComponent<UIInput>().value = text;
			label.text = text;
			target.SendMessage(method, text);
		}

		// The answer panel, hidden, with its label and the input, handed to the stage's GM; returns the panel.
		public static GameObject Panel(StageFrame f){
			GameObject panel = UiSprite("Inputtext", f.UIRoot, "answer", false).gameObject;
			UILabel label = Label("InputLabel", panel);
			GameObject input = Obj("UIInputText", panel);
			Add<TypedInput>(input, "label", label, "target", f.GameManager, "method", "OnAnswerInput");
			Set(f.GM, "Inputtext", panel);
			Set(f.GM, "UIInputText", Add<UIInput>(input));
			Set(f.GM, "InputLabel", label);
			return panel;
		}
	}
}
