/*
 * Base scene controller for the stage scenes. Awake finds the shared groups, toolbars and fade
 * objects by tag and hides the clear button. Start depends on those references: it looks up
 * curtains, lockers and floating ghosts by name and binds their tap handlers through
 * GetGimmicEvent. Navigation calls StageArrow, which may roll a floating ghost into view, and
 * tapping that ghost runs a fade that briefly locks the toolbar arrows. The fade coroutines drive
 * FeadBG's alpha over time. The clear path runs ClearFead, then ClearBtnPush and ClearAnime.
 * Virtual hooks let stage subclasses replace each behaviour.
 */
using UnityEngine;
using System.Collections;

public class GM_Base : Singleton<GM_Base>{

	public StageGroup stage_group;
	public GimmicGroup gimmic_group;
	public GimmicItemGroup gimmic_item_group;

	public NGUI_Toolbar_T toolT;
	public NGUI_Toolbar_B toolB;
	public Animation ClearBtn;			//クリア時に表示するObject

	public UISprite FeadBG;
	public GameObject FeadCollider;

	//ギミック関連
	public GameObject Curtain_Close;
	public GameObject Curtain_Open;
	public GameObject Curtain_Open1;
	public SpriteRenderer BG0Curtain;
	/// <summary>
	/// Start rebuilds this as a two-element array, and LockerDoorDoorTap indexes it with 0 or 1.
	/// </summary>
	public SpriteRenderer[] LockerDoor;

	/// <summary>
	/// This class never assigns it. LightTap needs at least two entries: index 0 is active while
	/// the light is off and index 1 while it is in use.
	/// </summary>
	public GameObject[] Light;
	public bool LightUseFlg;

	//ゴースト関連
	public bool[] GhostDispFlg = new bool[6];
	/// <summary>
	/// Index i holds the renderer of the object named Ghost(i+5), so index 0 is Ghost5 and index 5
	/// is Ghost10. Start fills it.
	/// </summary>
	public SpriteRenderer[] GhostFloating= new SpriteRenderer[6];

	/// <summary>
	/// Must run before Start, because Start dereferences stage_group and gimmic_item_group found
	/// here. Every tag looked up here must exist in the scene.
	/// </summary>
	public virtual void Awake(){
		stage_group = GameObject.FindGameObjectWithTag ("StageGroup").GetComponent<StageGroup> ();
		gimmic_group = GameObject.FindGameObjectWithTag ("GimmicGroup").GetComponent<GimmicGroup> ();
		gimmic_item_group = GameObject.FindGameObjectWithTag ("GimmicItemGroup").GetComponent<GimmicItemGroup> ();
		toolT = GameObject.FindGameObjectWithTag("Toolbar_T").GetComponent<NGUI_Toolbar_T> ();
		toolB = GameObject.FindGameObjectWithTag("Toolbar_B").GetComponent<NGUI_Toolbar_B> ();

		//フェード用Object
		FeadCollider = GameObject.FindGameObjectWithTag ("FeadCollider");
		FeadBG = GameObject.FindGameObjectWithTag ("FeadBG").GetComponent<UISprite> ();

		//クリア時に表示するObjectを探す。その後、Falseに
		ClearBtn = GameObject.FindGameObjectWithTag ("ClearBtn").GetComponent<Animation> ();
		ClearBtn.gameObject.SetActive (false);
	}

	public virtual void Start(){
		//広告初期化
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("下方图标\r");
		}

		BG0Curtain = GameObject.Find ("BG0Curtain").GetComponent<SpriteRenderer> ();
		Curtain_Open = GameObject.Find ("Curtain_Open");
		Curtain_Open1 = GameObject.Find ("Curtain_Open1");
		Curtain_Close = GameObject.Find ("Curtain_Close");
		gimmic_item_group.GetGimmicEvent ("Light").DownEvent = LightTap;

		// Replaces any array assigned in the inspector with exactly two renderers found by name.
		LockerDoor = new SpriteRenderer[2];
		LockerDoor[0] = GameObject.Find ("LockerDoor0").GetComponent<SpriteRenderer> ();
		LockerDoor[1] = GameObject.Find ("LockerDoor1").GetComponent<SpriteRenderer> ();
		stage_group.GetGimmicEvent ("LockerDoor0").DownEvent = LockerDoorTap0;
		stage_group.GetGimmicEvent ("LockerDoor1").DownEvent = LockerDoorTap1;

		stage_group.GetGimmicEvent ("Curtain_Close").DownEvent = CurtainClose;
		stage_group.GetGimmicEvent ("Curtain_Open").DownEvent = CurtainOpen;
		stage_group.GetGimmicEvent ("Curtain_Open1").DownEvent = CurtainOpen;
		stage_group.GetGimmicEvent ("BG0Curtain").DownEvent = BG0CurtainTap;
		stage_group.GetGimmicEvent ("GymnasiumDoor").DownEvent = GymnasiumDoorTap;
		Curtain_Open.SetActive (false);			//グッチャの時にカーテンが開いてるのでコレ
		Curtain_Open1.SetActive (false);			//グッチャの時にカーテンが開いてるのでコレ

		// Runs six times because GhostFloating is created with length 6; for example, i = 3 looks
		// up Ghost8.
		for (int i=0;i<GhostFloating.Length;i++)
		{
			GhostFloating[i] = GameObject.Find ("Ghost"+(i+5).ToString()).GetComponent<SpriteRenderer>();
		}
		stage_group.GetGimmicEvent ("Ghost5").DownEvent = Ghost5Tap;
		stage_group.GetGimmicEvent ("Ghost6").DownEvent = Ghost6Tap;
		stage_group.GetGimmicEvent ("Ghost7").DownEvent = Ghost7Tap;
		stage_group.GetGimmicEvent ("Ghost8").DownEvent = Ghost8Tap;
		stage_group.GetGimmicEvent ("Ghost9").DownEvent = Ghost9Tap;
		stage_group.GetGimmicEvent ("Ghost10").DownEvent = Ghost10Tap;
	}

	public virtual void CutinAnimeEnd(){
	}
	public virtual void TextUnDisp(int OldTextNo){
	}

	/// <summary>
	/// Maps a navigation key, sometimes together with toolB.StageState, to a ghost index for an
	/// appearance roll. For example, "LeftBtn" while StageState is 7 rolls index 3 (Ghost8).
	/// Several keys share an index, and GhostFloatingDisp skips a ghost that is already shown.
	/// </summary>
	public virtual void StageArrow(string vectol){
		if (vectol == "LeftBtn" && toolB.StageState == 7) {
			GhostFloatingDisp(3);
		}
		if (vectol == "BottomBtn" && toolB.StageState == 4) {
			GhostFloatingDisp(0);
		}
		if (vectol == "GoBtn3" && toolB.StageState == 2) {
			GhostFloatingDisp(0);
		}
		if (vectol == "GoBtn6") {
			GhostFloatingDisp(3);
		}
		if (vectol == "GymnasiumDoor") {
			GhostFloatingDisp(1);
		}
		if (vectol == "GoBtn8") {
			GhostFloatingDisp(2);
		}
		if (vectol == "GoBtn9") {
			GhostFloatingDisp(5);
		}
		if (vectol == "GoBtn10") {
			GhostFloatingDisp(4);
		}
	}
	
	public void ClearBtnPush(){
		// The collider goes off first so further taps cannot start a second ClearAnime while the
		// first one runs.
		ClearBtn.gameObject.collider2D.enabled = false;
		StartCoroutine (ClearAnime());
	}

	/// <summary>
	/// Fades to full black over one second, then shows and plays the clear button. FeadCollider and
	/// FeadBG stay active until ClearAnime hides them.
	/// </summary>
	public virtual IEnumerator ClearFead(){
		//広告消す
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("下方图标\r");
		}

		//完全に黒画面になって
		FeadCollider.gameObject.SetActive (true);
		FeadBG.SetActive (true);

		// diff starts at zero, and the loop runs one more frame after diff passes interval.
		// Mathf.Lerp clamps its factor, so that last frame sets alpha to exactly 1; at diff = 0.5
		// the alpha is 0.5.
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1.0f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f,1f,diff/interval);
			
			FeadBG.SetColor(alpha);
			yield return null;
		}
		//クリアボタンを表示
		ClearBtn.gameObject.SetActive (true);
		ClearBtn.Play ();
	}

	public virtual IEnumerator ClearAnime(){
		Debug.Log ("之后随机数");
		// The object named SavetoSaver must exist in the scene, since the save message is sent
		// before anything is hidden.
		GameObject.Find ("SavetoSaver").SendMessage ("StageSave");
		yield return new WaitForSeconds (0.3f);

		//クリアボタン非表示
		ClearBtn.Stop ();
		ClearBtn.gameObject.SetActive (false);
		FeadCollider.gameObject.SetActive (false);
		FeadBG.SetActive (false);
		//広告
		if (Singleton<AdManager>.Instance != null && PlayerPrefs.GetString ("adEnable", "adon") == "adon"){
			Singleton<AdManager>.Instance.RectangleShow("通关\r");
		}
		yield return new WaitForSeconds (0.2f);

		Singleton<NGUIManager>.Instance.RectangleDisp ();
	}
	public virtual IEnumerator GameOverAnime(){

		//完全に黒画面になって
		yield return StartCoroutine (FeadIn ());

		Application.LoadLevel ("GameOver");

	}

	//描写系
	//カーテンの開閉
	public virtual void CurtainBehaviour(bool flg){
		AudioController.Play("窗帘\r\r");

		if (flg) {
			Curtain_Open.SetActive(true);
			Curtain_Open1.SetActive(true);
			Curtain_Close.SetActive(false);
		} else {

			Curtain_Open.SetActive(false);
			Curtain_Open1.SetActive(false);
			Curtain_Close.SetActive(true);
		}
	}
	
	public virtual void CurtainOpen(){
		CurtainBehaviour (false);
	}
	
	public virtual void CurtainClose(){
		CurtainBehaviour (true);
	}

	//BGに隠されたカーテンの表示系
	public virtual void BG0CurtainTap(){
		AudioController.Play("窗帘\r\r");

		// Flips only the renderer's visibility on each tap.
		if (!BG0Curtain .enabled) {
			BG0Curtain.enabled = true;
		} else {
			BG0Curtain.enabled = false;
		}

	}

	//ライト
	public virtual void LightTap(){
		AudioController.Play("手电筒开关\r\r\r");

		// Swaps which of the two light objects is active and records the in-use state in
		// LightUseFlg.
		if (Light[0].activeSelf) {
			Light[0].SetActive(false);
			Light[1].SetActive(true);
			LightUseFlg = true;

		} else {
			Light[0].SetActive(true);
			Light[1].SetActive(false);
			LightUseFlg = false;
		}
	}
	
	//体育館の扉 シーンの移動
	public virtual void GymnasiumDoorTap(){
		AudioController.Play("按键\r");
		// StageArrow runs before StageState changes. The GymnasiumDoor key rolls ghost index 1
		// whatever the state is.
		StageArrow ("GymnasiumDoor");
		toolB.StageState = 7;
		toolB.StageMove(6);
	}
	
	//ロッカー扉
	private void LockerDoorTap0(){
		LockerDoorDoorTap (0);
	}
	
	private void LockerDoorTap1(){
		LockerDoorDoorTap (1);
	}

	public virtual void LockerDoorDoorTap(int no){
		AudioController.Play("关门\r\r\r");

		if (LockerDoor[no].enabled) {
			LockerDoor[no].enabled = false;
		} else {
			LockerDoor[no].enabled = true;
		}
	}
	
	//ギミックを表示する
	public virtual void GimmicDisp(string Name){
	}
	
	//GimmicItemを表示する
	public virtual void GimmicItemDisp(string Name){
	}
	
	//GimmicItemを使う
	public virtual void GimmicItemUse(string ItemBoxName){
	}
	
	//GimmicItemを使うのをやめる
	public virtual void GimmicItemUnUse(string ItemBoxName){
	}
	

	//画面のフェードイン(ジワジワ
	public virtual IEnumerator FeadIn(){
		FeadCollider.gameObject.SetActive (true);
		FeadBG.SetActive (true);

		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1.0f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f,1f,diff/interval);

			FeadBG.SetColor(alpha);
			yield return null;
		}
	}

	/// <summary>
	/// Mirrors FeadIn, with alpha going from 1 to 0 over one second. FeadCollider and FeadBG are
	/// turned off only after the loop ends, so they stay active for the whole fade.
	/// </summary>
	public virtual IEnumerator FeadOut(){
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1.0f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f,0f,diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}

		FeadCollider.gameObject.SetActive (false);
		FeadBG.SetActive (false);
	}
	/// <summary>
	/// Same as FeadIn but over three seconds; at 1.5 s the alpha is 0.5.
	/// </summary>
	public virtual IEnumerator FeadIn1(){
		FeadCollider.gameObject.SetActive (true);
		FeadBG.SetActive (true);

		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 3.0f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f,1f,diff/interval);
			
			FeadBG.SetColor(alpha);
			yield return null;
		}
	}

	/// <summary>
	/// Three-second counterpart of FeadOut.
	/// </summary>
	public virtual IEnumerator FeadOut1(){
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 3.0f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f,0f,diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}

		FeadCollider.gameObject.SetActive (false);
		FeadBG.SetActive (false);
	}

	

//ギミックにかんする事柄
	//ゴースト浮遊物
	public virtual void GhostFloatingDisp(int no){
		// Random.Range with int arguments returns 0 to 99, so results 0 to 9 give a 10% chance per
		// call. On success the ghost becomes 70% opaque and tappable.
		if(GhostDispFlg[no]){return;}
		if (Random.Range (0, 100) < 10) {
			GhostDispFlg [no] = true;
			GhostFloating [no].color = new Color(1,1,1,0.7f);
			GhostFloating [no].collider2D.enabled = true;
		}
	}

	/// <summary>
	/// The ghost's collider goes off first so it cannot be tapped again mid-fade. The three toolbar
	/// arrows stay disabled while alpha goes from 0.7 to 0 over one second, plus one extra frame.
	/// </summary>
	private IEnumerator GhostFloatingVanish(int no){
		GhostFloating [no].collider2D.enabled = false;

		//タップできないように
		toolB.LeftBtn.collider2D.enabled = false;
		toolB.RightBtn.collider2D.enabled = false;
		toolB.BottomBtn.collider2D.enabled = false;

		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1f;
		while(diff<=interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.7f,0f,diff/interval);
			GhostFloating [no].color = new Color(1,1,1,alpha);
			yield return null;
		}
		yield return null;
		toolB.LeftBtn.collider2D.enabled = true;
		toolB.RightBtn.collider2D.enabled = true;
		toolB.BottomBtn.collider2D.enabled = true;

		// Parses the scene name from its third character onward. For example, characters "12" give
		// 12 and select text 372, while "3" selects text 9. int.Parse throws if that part is not
		// an integer.
		if(int.Parse(Application.loadedLevelName.Substring(2)) >= 10) {
			Singleton<NGUIManager>.Instance.TextDisp (372, 1, "3");
		}else{
			Singleton<NGUIManager>.Instance.TextDisp (9, 0, "3");
		}

	}

	/// <summary>
	/// Each GhostNTap handler passes index N minus 5, matching the GhostFloating layout.
	/// </summary>
	private void Ghost5Tap(){
		StartCoroutine (GhostFloatingVanish (0));
	}

	private void Ghost6Tap(){
		StartCoroutine (GhostFloatingVanish (1));
	}

	private void Ghost7Tap(){
		StartCoroutine (GhostFloatingVanish (2));
	}

	private void Ghost8Tap(){
		StartCoroutine (GhostFloatingVanish (3));
	}

	private void Ghost9Tap(){
		StartCoroutine (GhostFloatingVanish (4));
	}

	private void Ghost10Tap(){
		StartCoroutine (GhostFloatingVanish (5));
	}

}
