/*
 * Runs an in-game questionnaire whose content comes from a downloaded text file. Awake reads a
 * PlayerPrefs flag and stops early if the questionnaire was already finished or declined. Start
 * downloads the file and parses it into LineData entries; SetWordingLabel then fills the title and
 * Init builds one page per question. Back and Next move page_number through page_list, showing
 * Next only on pages already answered. DataCreate joins every page's answer into one query-style
 * string, and TransmissionEnd then shows the closing page and sets the flag.
 */
using UnityEngine;
using System.Linq;

namespace UIQuestionnaire {
	
	public class QuestionnaireBase : MonoBehaviour {
		
		/// <summary>
		/// One parsed line of the file: a tag, a question or title, and either a subtitle (title
		/// and last-page lines) or a list of answers (question lines).
		/// </summary>
		public class LineData {
			string tag;
			string question;
			string subtitle;
			
			System.Collections.Generic.List<string> answers = new System.Collections.Generic.List<string>();
			
			public LineData(string _tag, string _question, string[] _answers) {
				tag = _tag;
				question = _question;
				answers.AddRange(_answers);
			}
			
			public LineData(string _tag, string _question, string _subtitle) {
				tag = _tag;
				question = _question;
				subtitle = _subtitle;
			}
			
			public string Tag { get { return tag; } }
			public string Question { get { return question; } }
			public string SubTitle { get { return subtitle; } }
			public string[] Answers { get { return answers.ToArray(); } }
		}
		
		[SerializeField]
		QuestionnairePage[] fixed_page;
		[SerializeField]
		UILabel title_label;
		[SerializeField]
		UILabel subtitle_label;
		[SerializeField]
		UILabel[] wording_label;
		/// <summary>
		/// Index 0 is Back, 1 is Next and 2 is the send button; IsButtonActive toggles the parent
		/// object of Next, which is found on first use.
		/// </summary>
		[SerializeField]
		GameObject[] buttons;
		[SerializeField]
		GameObject prefab;
		System.Collections.Generic.List<QuestionnairePage> page_list = new System.Collections.Generic.List<QuestionnairePage>();
		System.Collections.Generic.List<LineData> textdata = new System.Collections.Generic.List<LineData>();
		/// <summary>
		/// Holds the page numbers that have had at least one answer, formatted as two digits (page
		/// 3 is "03"). NextPage and NextButtonActive use it to decide whether Next may be shown.
		/// </summary>
		System.Collections.Generic.List<string> answer_page = new System.Collections.Generic.List<string>();
		GameObject buttonobj;
		
		int max_page;
		int page_number;
		
		#region — dependence —
		public string TitleLabel { 
			set { title_label.text = value; }
			get { return title_label.text; }
		}

		public bool IsTitleLabelActive {
			set { title_label.cachedGameObject.SetActive(value); }
			get { return title_label.cachedGameObject.activeSelf; }
		}

		public string FirstWordingLabel {
			set { wording_label[0].text = value; }
			get { return wording_label[0].text; }
		}

		public string LastWordingLabel {
			set { wording_label[1].text = value; }
			get { return wording_label[1].text; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is button active.
		/// </summary>
		/// <value><c>true</c> if this instance is button active; otherwise, <c>false</c>.</value>
		public bool IsButtonActive {
			set {
				if(buttonobj == null)
					buttonobj = buttons[1].transform.parent.gameObject;
				buttonobj.SetActive(value);
			}
			get { 
				if(buttonobj == null)
					buttonobj = buttons[1].transform.parent.gameObject;
				return buttonobj.activeSelf; 
			}
		}
		
		public bool IsBackButtonActive {
			set { buttons[0].SetActive(value); }
			get { return buttons[0].activeSelf; }
		}

		public bool IsNextButtonActive {
			set { buttons[1].SetActive(value); }
			get { return buttons[1].activeSelf; }
		}
		
		public bool IsTransmissionActive {
			set { buttons[2].SetActive(value); }
			get { return buttons[2].activeSelf; }
		}
		#endregion
		#region — static —
		/// <summary>
		/// Gets a value indicating whether this instance is flag.
		/// アンケートを連続で行わないようにするフラッグ
		/// </summary>
		/// <value><c>true</c> if this instance is flag; otherwise, <c>false</c>.</value>
		public bool IsFlag { get; private set; }
		
		/// <summary>
		/// Gets a value indicating whether this instance is create.
		/// "questionnaire.txt"が生成できているかのフラッグ
		/// </summary>
		/// <value><c>true</c> if this instance is create; otherwise, <c>false</c>.</value>
		public bool IsCreate { get; private set; }
		
		public bool IsActive {
			set {
				// Hides the panel whatever value is asked for while the questionnaire is done or
				// not yet built from the file.
				if(IsFlag || !IsCreate)
					CacheGameObject.SetActive(false);
				else
					CacheGameObject.SetActive(value);
			}
			get { return CacheGameObject.activeSelf; }
		}
		
		public GameObject CacheGameObject { get; private set; }
		public Transform CacheTransform { get; private set; }
		#endregion
	
		// Use this for initialization
		protected virtual void Awake() {
			CacheTransform = transform.GetChild(0);
			CacheGameObject = CacheTransform.gameObject;
			IsActive = false;
			// A stored 1 means the user declined or finished; both NoAnswerButton and
			// TransmissionEnd write it.
			IsFlag = PlayerPrefs.GetInt("问卷调查\r", 0) == 1;
			if(IsFlag) {
				enabled = false;
				return;
			}
			
			if(IsBackButtonActive)
				IsBackButtonActive = false;
			if(IsNextButtonActive)
				IsNextButtonActive = false;

			// Fixed pages may sit inactive, so their own Awake may not have run yet; calling Cache
			// here makes their IsActive usable by Init.
			for(int i = 0;i < fixed_page.Length;i++)
				fixed_page[i].Cache();
		}

		protected virtual void Start() {
			StartCoroutine("IQuestionnaireCreate");
		}
		
		/// <summary>
		/// Is the questionnaire creating coroutine.
		/// "questionnaire.txt"から入力データ取得
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.IEnumerator"/>
		/// </returns>
		System.Collections.IEnumerator IQuestionnaireCreate() {
			System.Text.StringBuilder url = new System.Text.StringBuilder();	// あんけーと
			url.Append("http://survey-host.example/schoolhorror/");
			url.Append("questionnaire.txt");

			using(WWW www = new WWW(url.ToString())) {
				yield return www;
				try {
					if(www.isDone && !string.IsNullOrEmpty(www.text)) {
						// Cleared first; only an on/off line without the checked word sets it, so
						// a file with no such line builds nothing.
						IsCreate = false;
						Debug.Log("SuccessFull!!!");
						string[] splitdata = www.text.Split("\n"[0]);		// 入力データ格納
						
						for(int i = 0;i < splitdata.Length;i++) {
							// Each line is trimmed at both ends and every "$" becomes a line
							// break, so "A$B" displays on two lines.
							string linetext = splitdata[i].TrimStart(' ', '\t')	// 先頭無視ワード
															.TrimEnd('\n', ' ', ',', '\t')	// 末尾無視ワード
															.Replace("$", "\n");		// 改行用切り替え
							// Lines containing "//" anywhere, and lines of at most one character,
							// are skipped; the rest are split into fields on "/".
							if(!linetext.Contains("//") && linetext.Length > 1) {
								string[] linedata = linetext.Split("/"[0]);
								string linetag = linedata[0];
								if(linetag == "标题\r\r") {	// 最初タイトル取得
									string title = linedata[1];
									string subtitle = string.Empty;
									if(linedata.Length >= 3)
										subtitle = linedata[2];
									
									textdata.Add(new LineData(linetag, title, subtitle));

								} else if(linetag == "末页\r") {	// 最後に表示するタイトル取得
									string title = linedata[1];
									string subtitle = string.Empty;
									if(linedata.Length >= 3)
										subtitle = linedata[2];
									
									textdata.Add(new LineData(linetag, title, subtitle));

								} else if(linetag == "问卷调查\r") {	// ON/OFF
									string create = linedata[1];
									// A value containing the checked word disables the component,
									// hides the panel and stops parsing with IsCreate still false.
									if(create.Contains("关闭")) {
										enabled = false;
										IsActive = false;
										yield break;
									}
									IsCreate = true;
								
								} else {	// 質問と回答
									// For example "T/Which?/A,B" gives tag "T", question "Which?"
									// and answers "A" and "B"; the input tag gets one empty answer
									// instead.
									string question = linedata[1];
									System.Collections.Generic.List<string> answers = new System.Collections.Generic.List<string>();
									// Every tag except the input tag needs a third field. Without
									// it, this line throws, the catch logs the error and clears
									// IsCreate, and no pages are built.
									if(linetag != "输入\r\r\r\r") {
										answers.AddRange(linedata[2].Split(","[0]));
									} else {
										answers.Add(string.Empty);
									}
									
									textdata.Add(new LineData(linetag, question, answers.ToArray()));
								}
							}
						}
						// Pages are built only after the whole file is read, so the title and
						// last-page entries are already in textdata.
						if(IsCreate) {
							SetWordingLabel();
							Init();
						}
					} else {
						Debug.Log("Err!!!");
						yield break;
					}
				} catch(System.Exception e) {
					Debug.LogException(e);
					IsCreate = false;
				}
			}
		}
		
		/// <summary>
		/// Gets the line data.
		/// </summary>
		/// <returns>
		/// The line data.
		/// </returns>
		/// <param name='tag'>
		/// Tag.
		/// </param>
		LineData GetLineData(string tag) {
			// Requires an entry with this tag: with none, FindIndex gives -1 and the indexer
			// throws; with duplicates, the first one is used.
			int index = textdata.FindIndex(a=>{return a.Tag == tag;});
			return textdata[index];
		}
		
		/// <summary>
		/// Sets the wording label.
		/// 最初の表示（内部依存）
		/// </summary>
		void SetWordingLabel() {
			// 最初の表示
			LineData first_unit_data = GetLineData("标题\r\r");
			TitleLabel = first_unit_data.Question;
			FirstWordingLabel = first_unit_data.SubTitle;
		}
		
		/// <summary>
		/// Init this instance.
		/// ページ生成（内部依存）
		/// </summary>
		void Init() {
			Transform parent = CacheTransform.GetChild(0);
			// The on/off line is never stored, so the first and last entries are taken as the
			// title and closing lines and skipped here. For example, five entries give three pages
			// named Page02, Page03 and Page04.
			for(int i = 1;i < textdata.Count - 1;i++) {		// 最初と最後は除く
				QuestionnairePage page = NGUITools.AddChild(parent.gameObject, prefab).GetComponent<QuestionnairePage>();
				System.Text.StringBuilder name = new System.Text.StringBuilder();
				name.Append("Page");
				name.Append((i + 1).ToString("d2"));
				page.name = name.ToString();
				
				page.Init(this, textdata[i].Tag, textdata[i].Question, textdata[i].Answers);
				max_page++;
			}

			// Sorting all children by name puts the fixed and generated pages in one order; the
			// list is filled only once.
			if(page_list.Count == 0) {
	 			foreach(Transform tf in parent.Cast<Transform>().OrderBy(t=>t.name)) {
				    QuestionnairePage page = tf.GetComponent<QuestionnairePage>();
				    if(page != null) {
					    page.IsActive = false;
					    page_list.Add(page);
				    }
			    }
			}
			page_list[0].IsActive = true;
		}
		
		/// <summary>
		/// Answers the button.
		/// </summary>
		protected void AnswerButton() {	// はい
			NextPage();
		}
		
		/// <summary>
		/// Nos the answer button.
		/// </summary>
		protected void NoAnswerButton() {	// いいえ
			PlayerPrefs.SetInt("问卷调查\r", 1);
			IsActive = false;
		}
		
		/// <summary>
		/// Laters the answer button.
		/// </summary>
		protected void LaterAnswerButton() {	// あとで
			// Only hides the panel; the flag stays unset, so Awake will allow it again next time.
			IsActive = false;
		}
		
		public void OnPageButton(string objname) {
			switch(objname) {
			case "Next" :
				NextPage();
				break;
			case "Back" :
				BackPage();
				break;
			}
		}
		
		void NextPage() {
			page_list[page_number].IsActive = false;
			page_number++;
			// page_number is clamped to max_page. Back appears from page 2 on. Next is shown only
			// if the new page is already in answer_page and below max_page, and an unanswered page
			// hides it.
			if(page_number >= max_page) {
				page_number = max_page;
			}
			if(page_number >= 2) {
				IsBackButtonActive = true;
			}
			page_list[page_number].IsActive = true;
			if(answer_page.Contains(page_number.ToString("d2"))) {
				if(page_number < max_page)
					IsNextButtonActive = true;
			} else {
				IsNextButtonActive = false;
			}
		}
		
		void BackPage() {
			page_list[page_number].IsActive = false;
			page_number--;
			// Page 1 is the lowest number reachable by Back, so Back is hidden there; Next is
			// always shown on the way back.
			if(page_number <= 1) {
				page_number = 1;
				IsBackButtonActive = false;
			} else {
				IsBackButtonActive = true;
			}
			IsNextButtonActive = true;
			page_list[page_number].IsActive = true;
		}
		
		public void NextButtonActive(bool active) {
			// The first answer on a page records it and shows Next, or the send button on the page
			// at max_page, regardless of active. Later calls pass active through to the same
			// button.
			if(!answer_page.Contains(page_number.ToString("d2"))) {
				answer_page.Add(page_number.ToString("d2"));
				if(page_number < max_page)
					IsNextButtonActive = true;
				else
					IsTransmissionActive = true;
			} else if(page_number < max_page) {
				IsNextButtonActive = active;
			} else {
				IsTransmissionActive = active;
			}
		}
		
		/// <summary>
		/// Creates the answer data.
		/// </summary>
		protected string DataCreate() {
			IsBackButtonActive = false;
			IsTransmissionActive = false;
			System.Text.StringBuilder data = new System.Text.StringBuilder();
			for(int i = 0;i < page_list.Count;i++) {
				data.Append(page_list[i].Data);
				data.Append("&");
			}
			// Pages with no answer add empty parts, and only the outer "&"s are trimmed. For
			// example, parts "", "a", "", "b" give "&a&&b&" and then "a&&b".
			string result = data.ToString().TrimStart('&').TrimEnd('&');
			TransmissionNow();
			return result;
		}
		
		/// <summary>
		/// Transmissions the now.
		/// 最後のタイトル表示時
		/// </summary>
		void TransmissionNow() {
			IsTitleLabelActive = false;
			page_list[page_number].IsActive = false;
			// The page second from the end in name order is shown while sending; TransmissionEnd
			// swaps it for the last one.
			page_list[page_list.Count - 2].IsActive = true;
		}
		
		/// <summary>
		/// Transmissions the end.
		/// タイトル表示終了
		/// </summary>
		protected void TransmissionEnd() {
			LineData last_data = GetLineData("末页\r");
			TitleLabel = last_data.Question;
			LastWordingLabel = last_data.SubTitle;
			
			IsTitleLabelActive = true;
			page_list[page_list.Count - 2].IsActive = false;
			page_list[page_list.Count - 1].IsActive = true;
            // Sets the same flag as NoAnswerButton, so the finished questionnaire is not shown
            // again.
            PlayerPrefs.SetInt("问卷调查\r", 1);
		}
	}
}
