using UnityEngine;

namespace UIQuestionnaire {

	/// <summary>
	/// Free text answer. Data is the typed text.
	/// </summary>
	public class InputSpace : MonoBehaviour {

		[SerializeField]
		UIInput input;

		QuestionnairePage page;

		public bool IsActive {
			set { gameObject.SetActive(value); }
			get { return gameObject.activeSelf; }
		}

		public string Data {
			get { return input.value; }
		}

		public void Init(QuestionnairePage parent) {
			page = parent;
			input.value = string.Empty;
		}

		/// <summary>
		/// The typed text arrives from the UIInput. Next is allowed while it is not empty.
		/// </summary>
		public void OnAnswerInput(string text) {
			input.value = text;
			page.NextButtonActive(!string.IsNullOrEmpty(text));
		}
	}
}
