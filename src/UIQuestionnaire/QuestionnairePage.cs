/*
 * Holds one questionnaire page. Init picks an answer control from the line's tag, finds the child
 * object named after that AnswerType and initializes it. Data reads the answer back from that
 * control, and NextButtonActive passes answer events up to the owning QuestionnaireBase.
 */
using UnityEngine;
using System;

namespace UIQuestionnaire {
	public class QuestionnairePage : MonoBehaviour {

		[SerializeField]
		UILabel	question_label;
		
		public AnswerType Type { get { return type; } }
		/// <summary>
		/// Pages of other types, such as the fixed first, send and last pages, return an empty
		/// string.
		/// </summary>
		public string Data {
			get {
				string data = string.Empty;
				switch(type) {
				case AnswerType.CheckBox :
					data = checkbox.Data;
					break;
				case AnswerType.RadioButton :
					data = radiobutton.Data;
					break;
				case AnswerType.InputSpace :
					data = input.Data;
					break;
				}
				return data;
			}
		}
		
		public bool IsActive {
			set { CacheGameObject.SetActive(value); }
			get { return CacheGameObject.activeSelf; }
		}
		
		public GameObject CacheGameObject { get; private set; }
		public Transform CacheTransform { get; private set; }
        
		QuestionnaireBase parentobj;
		[SerializeField]
		QuestionnairePage.AnswerType type;
		bool cache_flag;
		
		CheckBox checkbox;
		RadioButton radiobutton;
		InputSpace input;

		AnimatedAlpha alpha;
		
		public enum AnswerType {
			FirstPage = 0,
			CheckBox,
			RadioButton,
			InputSpace,
			Transmission,
			LastPage
		}

		void Awake() {
			Cache();
		}

		/// <summary>
		/// Runs its body once: QuestionnaireBase calls it early for fixed pages that may still be
		/// inactive, and the flag turns any later call into a no-op.
		/// </summary>
		public void Cache() {
			if(cache_flag)
				return;
				
			CacheGameObject = gameObject;
			CacheTransform = transform;
	
			alpha = CacheGameObject.GetComponent<AnimatedAlpha>();
			cache_flag = true;
		}
		
		public void Init(QuestionnaireBase parent, string tag, string question, string[] answers) {
			parentobj = parent;
			// This checks the serialized type before it is replaced below, so fixed page types
			// keep their own label text.
			if(type != AnswerType.FirstPage && 
				type != AnswerType.LastPage &&
				type != AnswerType.Transmission)
				question_label.text = question;

			// Any tag other than these two becomes an input field.
			if(tag == "复选框\r\r\r\r\r") {
				type = AnswerType.CheckBox;
			} else if(tag == "声音\r\r\r\r") {
				type = AnswerType.RadioButton;
			} else {
				type = AnswerType.InputSpace;
			}

			// The child must be named exactly "CheckBox", "RadioButton" or "InputSpace" to match
			// the enum name.
			Transform child = CacheTransform.FindChild(type.ToString());
			if(type == AnswerType.CheckBox) {
				checkbox = child.GetComponent<CheckBox>();
				checkbox.Init(this, answers);
				checkbox.IsActive = true;
			} else if(type == AnswerType.RadioButton) {
				radiobutton = child.GetComponent<RadioButton>();
				radiobutton.Init(this, answers);
				radiobutton.IsActive = true;
			} else if(type == AnswerType.InputSpace) {
				input = child.GetComponent<InputSpace>();
				input.Init(this);
				input.IsActive = true;
			}
		}
				
		public void NextButtonActive(bool active = true) {
			parentobj.NextButtonActive(active);
		}
	}
}
