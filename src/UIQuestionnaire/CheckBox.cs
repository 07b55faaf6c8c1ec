using UnityEngine;
using System.Linq;

namespace UIQuestionnaire {

	/// <summary>
	/// Answers of a page where any number may be marked. One label and one mark per answer slot;
	/// slots beyond the page's answers are hidden.
	/// </summary>
	public class CheckBox : MonoBehaviour {

		[SerializeField]
		UILabel[] answer_label;
		[SerializeField]
		GameObject[] check_mark;

		protected QuestionnairePage page;
		protected bool[] checks;

		public bool IsActive {
			set { gameObject.SetActive(value); }
			get { return gameObject.activeSelf; }
		}

		/// <summary>
		/// One "0" or "1" per answer, comma separated, e.g. "0,1,0".
		/// </summary>
		public string Data {
			get { return string.Join(",", checks.Select(c => c ? "1" : "0").ToArray()); }
		}

		public void Init(QuestionnairePage parent, string[] answers) {
			page = parent;
			checks = new bool[answers.Length];
			for(int i = 0;i < answer_label.Length;i++) {
				answer_label[i].gameObject.SetActive(i < answers.Length);
				if(i < answers.Length)
					answer_label[i].text = answers[i];
				check_mark[i].SetActive(false);
			}
		}

		/// <summary>
		/// The player taps answer no (0-based, as text): its mark flips. Next is allowed while any
		/// answer is marked.
		/// </summary>
		public virtual void OnAnswerClick(string no) {
			int index = int.Parse(no);
			Check(index, !checks[index]);
			page.NextButtonActive(checks.Contains(true));
		}

		protected void Check(int index, bool on) {
			checks[index] = on;
			check_mark[index].SetActive(on);
		}
	}
}
