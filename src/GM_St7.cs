/*
 * Runs one stage's story and puzzle. Start wires tap handlers to named gimmicks and sets up the
 * first screen. From then on, each numbered text that closes reaches TextUnDisp, which opens the
 * next text or toggles buttons and colliders. Arrow presses reach StageArrow, which uses the
 * one-shot strings FirstClassroom and FirstEntrans and the count of letter items held to start
 * delayed ghost texts. Letters found behind locker doors are handed over in GhostPassLeter, and a
 * typed answer saved by OnAnswerInput is checked in SolveCheck against AnswerString, which decides
 * how the talk continues.
 */
using UnityEngine;
using System.Collections;

public class GM_St7 : GM_Base {
	#region SerializeField
	[SerializeField] GameObject RightDummyBtn   = null;
	[SerializeField] GameObject[] Item          = null;
	#endregion

	#region InGame
	/// <summary>
	/// Set when text 173 closes; when text 8 then closes, TextUnDisp hides both arrows and starts
	/// GameOverAnime.
	/// </summary>
	bool GameOver = false;
	[SerializeField] SpriteRenderer ClassRoomGhost = null;
	[SerializeField] private GameObject Inputtext;
	[SerializeField] UIInput UIInputText;
	[SerializeField] private UILabel InputLabel;
	[SerializeField]
	GameObject SolveBtn = null;
	/// <summary>
	/// Becomes true only when StageArrow finds all three letter items at GoBtn1 in state 2, and
	/// GhostPassLeter clears it; UpCloseCheck and UpCloseBtnPush act only while it is true.
	/// </summary>
	bool lettersetok = false;
	[SerializeField] GameObject st7Choice = null;
	[SerializeField] GameObject Hint = null;

	/// <summary>
	/// Moves from empty to "first" on the first LeftBtn press in state 1, then to "end" on the next
	/// RightBtn press in state 0, so GhostDispwait runs only once.
	/// </summary>
	string FirstClassroom = string.Empty;
	string FirstEntrans = string.Empty;
	string SolveString = string.Empty;
	/// <summary>
	/// Set when text 171 closes; after that, GoBtn1 without all three letters shows text 375
	/// instead of nothing.
	/// </summary>
	bool questiontalkend = false;
	/// <summary>
	/// A match at index 0 to 3 continues with text 168 and a match at 4 to 7 with text 169; both
	/// then lead to text 170.
	/// </summary>
	string[] AnswerString =  new string[]{ "tegami",  "一封信" , "信纸", "テガミ",  "getabako",  "げたばこ",  "下駄箱",   "ゲタバコ"};
	/// <summary>
	/// While true, tapping the ghost opens answer input instead of UpCloseCheck; set when text 374
	/// closes, cleared by a correct answer.
	/// </summary>
	bool classroom_ghost_disp = false;
	#endregion

	public override void Awake(){
		base.Awake();
	}

	public override void Start(){
		base.Start();

		stage_group.GetGimmicEvent("Ghost").DownEvent = GhostTap;
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		stage_group.GetGimmicEvent("Hint").DownEvent = HintUp;

		toolB.StageState = 5;
		toolB.StageMove(0);
		Curtain_Close.SetActive(false);
		Curtain_Open.SetActive(true);
		Curtain_Open1.SetActive(true);

		toolB.BottomBtn.SetActive(false);

		// The flashlight is given at once, but its item box stays untappable until text 156
		// closes.
		toolT.FirstItemGet("itembox_flashlight");
		toolT.UseItemBox[0].collider2D.enabled = false;
	}

	/// <summary>
	/// カットインイベントが終了した時のイベント
	/// </summary>
	public override void CutinAnimeEnd(){// カットインイベントが終了した時のイベント
		NGUIManager.Instance.TextDisp( 155,1,"5");
	}

	IEnumerator FistCareRoomMove(){
		yield return new WaitForSeconds(0.25f);
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		NGUIManager.Instance.TextDisp(63,0,"11"); 
	}

	/// <summary>
	/// Receives the number of the text that just closed. The ifs are separate, so more than one can
	/// fire, and most steps open the next text, e.g. closing 160 opens 161, closing 161 opens 162.
	/// </summary>
	public override void TextUnDisp( int OldTextNo) {
		if( OldTextNo == 0 &&  lettersetok &&  toolB.StageState == 1) {
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
		}
		if( OldTextNo == 8 && GameOver ) { 
			toolB.LeftBtn.SetActive(false); 
			toolB.RightBtn.SetActive(false); 
			StartCoroutine( GameOverAnime() ); 
		} 

		//初たちーくっすサッチ
		if(OldTextNo == 155) {
			NGUIManager.Instance.TextDisp( 156,"6","5","Left");
		}
		//初たちーくっすサッチ
		if(OldTextNo == 156) {
			toolT.UseItemBox[0].collider2D.enabled = true;
		}
		//裁縫室前
		if(OldTextNo == 157) {
			toolT.UseItemBox[0].collider2D.enabled = false;
			NGUIManager.Instance.TextDisp( 158,"11","11","Right");
		}
		//裁縫室前
		if(OldTextNo == 158) {
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.collider2D.enabled = false;
			RightDummyBtn.collider2D.enabled = true;
			toolT.UseItemBox[0].collider2D.enabled = true;
		}
		//裁縫室前
		if(OldTextNo == 159) {
			toolT.UseItemBox[0].collider2D.enabled = false;
			NGUIManager.Instance.TextDisp( 160,"11","11","Right");
		}
		//裁縫室前
		if(OldTextNo == 160) {
			NGUIManager.Instance.TextDisp( 161,"7","11","Left");
		}
		//裁縫室前
		if(OldTextNo == 161) {
			NGUIManager.Instance.TextDisp( 162,"10","11","Left");
		}
		//裁縫室入る前	
		if(OldTextNo == 162) {
			NGUIManager.Instance.TextDisp( 163,2,"None");
		}
		//裁縫室前
		if(OldTextNo == 163) {
			NGUIManager.Instance.TextDisp( 164,"10","11","Right");
		}
		//裁縫室入る前
		if(OldTextNo == 164) {
			NGUIManager.Instance.TextDisp( 165,2,"None");
		}
		//裁縫室前
		if(OldTextNo == 165) {
			NGUIManager.Instance.TextDisp( 166,"10","3","Right");
		}
		//裁縫室前
		if(OldTextNo == 166) {
			// Text 0 is shown with its close button hidden and the input field active, so the talk
			// can only move on through SolveCheck.
			NGUIManager.Instance.TextDisp( 0,"10","3","Right");
			toolB.TextCloseBtn.SetActive(false);
			Inputtext.SetActive(true);
		}
		//裁縫室前
		if(OldTextNo == 168 || OldTextNo == 169) {
			NGUIManager.Instance.TextDisp( 170,"10","11","Left");
		}
		//裁縫室前
		if(OldTextNo == 170) {
			NGUIManager.Instance.TextDisp( 171,"10","1","Right");
		}
		//裁縫室前
		if(OldTextNo == 171) {
			// Closing 171 gives back the right arrow and GoBtn8, whose sprite is set to opaque
			// white, and frees the first item box.
			toolB.RightBtn.collider2D.enabled = true;
			toolB.GoBtn8.collider2D.enabled = true;
			toolB.GoBtn8.GetComponent<UISprite>().color = new Color( 1,1,1,1);
			toolT.UseItemBox[0].collider2D.enabled = true;
			questiontalkend= true;
		}
		//裁縫室
		if(OldTextNo == 172) { 
			toolB.LeftBtn.SetActive(false);
			StartCoroutine( ClassRoomGhostDisp(1) );
		}
		//裁縫室
		if(OldTextNo == 174) {
			NGUIManager.Instance.TextDisp( 175,"8","2","Right");
		}
		//裁縫室
		if(OldTextNo == 175) {
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
			StartCoroutine( ClearFead() );
		}
		//手紙を手に入れた時
		if(OldTextNo == 177 || OldTextNo == 178 || OldTextNo == 179) {
			// Closing a letter text runs UpCloseCheck, which opens the hand-over choice once all
			// letters are set in state 1.
			UpCloseCheck();
		}
		if( OldTextNo == 173) { 
			NGUIManager.Instance.TextDisp( 8,0,"4");
			GameOver = true;
		}
		//裁縫室
		if(OldTextNo == 176 && classroom_ghost_disp) { 
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
		}
		//トイレ
		if(OldTextNo == 373) { 
			NGUIManager.Instance.TextDisp( 374,"11","4","Left");
		}
		//トイレ
		if(OldTextNo == 374) { 
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
			classroom_ghost_disp = true;
			ClassRoomGhost.gameObject.collider2D.enabled = true;
		}
		//トイレ
		if(OldTextNo == 375) { 
			NGUIManager.Instance.TextDisp( 376,0,"1");
		}
		//掃除道具入れ
		if(OldTextNo == 377) { 
			NGUIManager.Instance.TextDisp( 378,"5","12","Left");
		}
		//掃除道具入れ
		if(OldTextNo == 378) { 
			NGUIManager.Instance.TextDisp( 379,"5","8","Right");
		}
		//掃除道具入れ
		if(OldTextNo == 379) { 
			NGUIManager.Instance.TextDisp( 380,"5","8","Left");
		}
	}

	/// <summary>
	/// Acts only when all three letters are held and the stage is in state 1; it shows text 0,
	/// hides the first character and name window, then opens the choice.
	/// </summary>
	public void UpCloseCheck() {
		if( lettersetok &&  toolB.StageState == 1) {
			NGUIManager.Instance.TextDisp(0,0,"4");
			toolB.Chara[0].gameObject.SetActive(false);
			toolB.NameWindow[0].gameObject.SetActive(false);
			st7Choice.SetActive(true);
		}
	}

	public void UpCloseBtnPush() {
		if( lettersetok) {
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Fades the ghost in from alpha 0 to 0.7 over 0.5 seconds of level time, e.g. 0.25 s in gives
	/// 0.35. Mathf.Lerp clamps past 1, so the last pass ends at 0.7. After a 0.5 s pause, no 0 (the
	/// dummy button) continues with text 159, and any other value makes the ghost tappable.
	/// </summary>
	IEnumerator ClassRoomGhostDisp(int no) {
		RightDummyBtn.collider2D.enabled = false;
		ClassRoomGhost.gameObject.SetActive(true);
		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0,0.7f, diff / interval);
			ClassRoomGhost.color = new Color( 1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		if( no == 0) {
			NGUIManager.Instance.TextDisp(159,"11","11","Left");
		}else{
			ClassRoomGhost.gameObject.collider2D.enabled = true;
		}
	}

	/// <summary>
	/// Waits one frame before text 157 and locks the first item box again.
	/// </summary>
	IEnumerator GhostDispwait() {
		yield return null;
		NGUIManager.Instance.TextDisp(157,"11","11","Left");
		toolT.UseItemBox[0].collider2D.enabled = false;   
	}

	IEnumerator GhostDispwait2() {
		yield return new WaitForSeconds(0.5f);
		NGUIManager.Instance.TextDisp(172,1,"11");  
	}

	IEnumerator GhostDispwait3() {
		yield return new WaitForSeconds(0.5f);
		NGUIManager.Instance.TextDisp(375,1,"11");  
	}

	IEnumerator EntransFirst() {
		yield return new WaitForSeconds(0.5f);
		NGUIManager.Instance.TextDisp(377,1,"12");  
	}

	public override void StageArrow(string vectol) {
		base.StageArrow( vectol);
		if( vectol == "LeftBtn" && toolB.StageState == 1 && FirstClassroom == string.Empty) {
			FirstClassroom = "first";
			return;
		}

		// Counts the item box slots holding any of the three letter names. Exactly three lets the
		// ghost take them via text 172; otherwise text 375 appears only once questiontalkend is
		// set.
		if( vectol == "GoBtn1" && toolB.StageState == 2 ) {
			int lettercount =0;
			for( int i = 0; i < toolT.SpriteName.Length; i++){
				if( toolT.SpriteName[i] == "itembox_letter_mini0" || 
				    toolT.SpriteName[i] == "itembox_letter_mini1" ||
				    toolT.SpriteName[i] == "itembox_letter_mini2"){
					lettercount++;
				}
			}
			if(lettercount ==3) {
				lettersetok = true;
				StartCoroutine( GhostDispwait2() );
			}else if(questiontalkend) {
				StartCoroutine( GhostDispwait3() );
			}
		}

		if( vectol == "RightBtn") {
			if( toolB.StageState == 0 && FirstClassroom == "first") {
				FirstClassroom = "end";
				StartCoroutine( GhostDispwait() );
			}
			// Leaving state 1 rightward while the ghost is shown makes it fully transparent and
			// untappable.
			if(toolB.StageState == 1 && ClassRoomGhost.gameObject.activeSelf) {
					ClassRoomGhost.gameObject.collider2D.enabled = false;
					ClassRoomGhost.color = new Color( 1,1,1,0);
					ClassRoomGhost.gameObject.SetActive(true);
			}
		}

		// The dummy button replaces the real right arrow's collider after text 158 and starts the
		// ghost fade that leads to text 159.
		if( vectol == "RightDummyBtn") {
			AudioController.Play("按键\r");
			StartCoroutine( ClassRoomGhostDisp(0) );
		}

		if( vectol == "GoBtn8" && FirstEntrans == string.Empty) {
			StartCoroutine(EntransFirst());
			FirstEntrans = "end";
		}
	}

	private void HintUp() {
		NGUIManager.Instance.TextDisp(176,0,"2");
		toolB.Chara[0].gameObject.SetActive(false);
	}

	/// <summary>
	/// The door renderer being enabled means closed. Opening it shows and enables Item[no], and
	/// closing hides it again, so Item and LockerDoor must share indices.
	/// </summary>
	public override void LockerDoorDoorTap(int no) {
		AudioController.Play("关门\r\r\r");
		if(LockerDoor[no].enabled){
			LockerDoor[no].enabled = false;
			Item[no].GetComponent<SpriteRenderer>().enabled = true;
			Item[no].collider2D.enabled = true;
		}else{
			LockerDoor[no].enabled = true;
			Item[no].GetComponent<SpriteRenderer>().enabled = false;
			Item[no].collider2D.enabled = false;
		}
	}

	private void ItemGet0() {
		Item[0].SetActive( false);
		toolT.ItemGet("itembox_letter_mini0");
		NGUIManager.Instance.TextDisp(180);
	}

	private void ItemGet1() {
		Item[1].SetActive(false);
		toolT.ItemGet("itembox_letter_mini1");
		NGUIManager.Instance.TextDisp(180);
	}

	private void ItemGet2() {
		Item[2].SetActive(false);
		toolT.ItemGet("itembox_letter_mini2");
		NGUIManager.Instance.TextDisp(180);
	}

	public override void GimmicItemUse(string ItemBoxName) {// 道具使用时的预设行为
	}
	
	/// <summary>
	/// Closes any open choice or answer input, then shows text 177, 178 or 179 for the chosen
	/// letter; closing that text runs UpCloseCheck.
	/// </summary>
	public override void GimmicItemDisp(string Name) {// 如果有基于道具的预设行动则添加处理
		if( st7Choice.activeSelf) {
			st7Choice.SetActive(false);
		}
		if( Name == "itembox_letter_mini0") {
			NGUIManager.Instance.TextDisp(177);
		}
		if( Name == "itembox_letter_mini1") {
			NGUIManager.Instance.TextDisp(178);
		}
		if( Name == "itembox_letter_mini2") {
			NGUIManager.Instance.TextDisp(179);
		}
		
		if( Inputtext.activeSelf) {
			Inputtext.SetActive(false);
		}
	}

	/// <summary>
	/// All three letters are removed and lettersetok cleared for every choice. Only "2" fades the
	/// ghost out; any other value shows text 173, whose closing leads to text 8 and GameOver.
	/// </summary>
	public void GhostPassLeter(string no) {
		st7Choice.SetActive(false);
		toolT.ItemDelete("itembox_letter_mini0");
		toolT.ItemDelete("itembox_letter_mini1");
		toolT.ItemDelete("itembox_letter_mini2");
		lettersetok = false;
		if( no != "2") {
			AudioController.Play("按键\r");
			NGUIManager.Instance.TextDisp(173);
		}else{
			NGUIManager.Instance.TextUnDisp();
			StartCoroutine( this.GhostVanish());
		}
	}
	/// <summary>
	/// While classroom_ghost_disp is true, a tap opens answer input in the same way as closing text
	/// 166.
	/// </summary>
	private void GhostTap() {
		if( classroom_ghost_disp) {
			NGUIManager.Instance.TextDisp(0,"11","3","Right");
			toolB.TextCloseBtn.SetActive(false);
			Inputtext.SetActive(true);
		}else{
			UpCloseCheck();
		}
	}

	/// <summary>
	/// Fades alpha from 0.6 to 0 over 3 seconds, e.g. 1.5 s in gives 0.3, then shows text 174,
	/// which chains to 175 and ClearFead.
	/// </summary>
	IEnumerator GhostVanish() {
		ClassRoomGhost.gameObject.collider2D.enabled = false;
		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 3.0f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0.6f, 0f, diff / interval);
			ClassRoomGhost.color = new Color( 1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		NGUIManager.Instance.TextDisp(174,"8","2","Left");
	}


	/// <summary>
	/// Only trailing newlines, ASCII spaces and full-width spaces are stripped; leading ones stay
	/// and take part in the comparison.
	/// </summary>
	public void OnAnswerInput( string text) {
		SolveString = text.TrimEnd(new char[] { '\n', ' ', '　' });
	}
	
	/// <summary>
	/// Each entry is compared with plain string equality, so case and script must match exactly. A
	/// wrong answer clears the stored string, the input value and the label, then shows text 373,
	/// which chains through 374 and makes the ghost tappable again for another try.
	/// </summary>
	public void SolveCheck() {
		AudioController.Play("按键\r");
		bool clearjadge = false;
		int answerno=0;

		for( int i = 0; i < AnswerString.Length ; i++) {
			if(AnswerString[i] == SolveString) {
				clearjadge = true;
				answerno = i;
			}
		}
		if(clearjadge) { 
			Inputtext.SetActive(false);
			Hint.collider2D.enabled = false;
			// Indices 0 to 3 give text 168; 4 to 7 give 169.
			if(answerno<=3) {
				NGUIManager.Instance.TextDisp(168,"10","11","Right"); 
			}else{
				NGUIManager.Instance.TextDisp(169,"10","11","Right"); 
			}
			classroom_ghost_disp = false;
			ClassRoomGhost.gameObject.collider2D.enabled = false;
		} else {
			Inputtext.SetActive(false);
			NGUIManager.Instance.TextDisp(373,2,"None");            // message to display
			SolveString = string.Empty;
			UIInputText.value = string.Empty;
			InputLabel.text = string.Empty;
		}
	}
}
