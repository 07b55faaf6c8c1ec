using UnityEngine;

namespace UIQuestionnaire {

	/// <summary>
	/// Answers of a page where exactly one is marked: marking one clears the others.
	/// </summary>
	public class RadioButton : CheckBox {

		public override void OnAnswerClick(string no) {
			int index = int.Parse(no);
			for(int i = 0;i < checks.Length;i++)
				Check(i, i == index);
			page.NextButtonActive(true);
		}
	}
}
