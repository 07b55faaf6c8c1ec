using UnityEngine;

// 台詞一覧（"UI Root" に付ける。行番号 = 文章番号）
public class NGUI_Text : MonoBehaviour {
	// 台詞（シーンで設定、0 番は空）
	[SerializeField]
	string[] lines;

	// 台詞取得：ない番号は空文字
	public string Line(int no) {
		if(lines == null || no < 0 || no >= lines.Length || lines[no] == null)
			return string.Empty;
		return lines[no];
	}
}
