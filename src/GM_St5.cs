/*
 * Runs one stage's puzzles and dialogue. Start binds tap handlers to the stage's gimmicks.
 * TextUnDisp advances the story by the number of the message just closed, starting short
 * coroutines that show ghost parts and open the next message. A three-digit keypad hides the lock
 * and gives a key. While GhostDisp is true, each press of the dummy bottom button moves the ghost
 * one step closer until the game ends. Tapping the ghost with the flashlight selected, when
 * LightUseFlg is set, fades it out. The flags GhostDisp and GameOver and the one-shot flags decide
 * which taps are allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GM_St5 : GM_Base {
	/// <summary>
	/// Index 0, 1 and 2 are shown by KitTap for itembox_phial1, itembox_phial2 and itembox_bandage
	/// in that order.
	/// </summary>
	[SerializeField] GameObject[] Kit = null;			// 医療箱
	/// <summary>
	/// Element i is picked up by the handler bound to "Item" + i; its collider is off from Start
	/// until message 76 closes.
	/// </summary>
	[SerializeField] GameObject[] Item = null;			// アイテムオブジェクト
	/// <summary>
	/// True from the close of message 76 until GhostVanish starts; while true, curtain changes
	/// leave the lock collider alone and dummy-button presses move the ghost.
	/// </summary>
	bool GhostDisp = false;
	/// <summary>
	/// Set when the ghost is already at its last position; only read when message 8 closes.
	/// </summary>
	bool GameOver = false;
	public int ClearCnt = 0;
	public bool GameClear = false;
	bool FirstCareRoom = false;
	bool FirstCareRoomCurtain = false;
	[SerializeField] GameObject GhostObj = null;
	[SerializeField] MeshRenderer CareRoomGhost = null;
	[SerializeField] MeshRenderer[] Hand = null;
	[SerializeField] SpriteRenderer CareRoomGhostHand = null;
	[SerializeField] SpriteRenderer Lock = null;		// カギ
	[SerializeField] tk2dSprite[] TenkeyNo = null;		// テンキー画像
	[SerializeField] GameObject DummyBottomBtn = null;	// 仕様を合わせる為の前へボタン
	/// <summary>
	/// Index of the next GhostPos entry, from 0 up to GhostPos.Length, where the next press ends
	/// the game.
	/// </summary>
	int GhostNearCnt = 0;	// ゴーストテキスト進行用の変数
	[SerializeField] Transform[] GhostPos = null; // ゴースト位置配列

	/// <summary>
	/// Digit i of the keypad must equal AnswerNum[i]; the check loops use TenkeyNo.Length, so
	/// TenkeyNo, AnswerNum and SolveNum must have equal length.
	/// </summary>
	int[] AnswerNum = new int[]{3,1,8};		// テンキーの正解
	/// <summary>
	/// Every digit starts at 0.
	/// </summary>
	int[] SolveNum = new int[3];			// テンキーの入力値を保存する変数

	[SerializeField] Light spot_light = null; // ゴースト懐中電灯当てた時のライトオブジェクト

	public override void Awake(){
		base.Awake();
	}
	public override void Start(){
		base.Start();
		stage_group.GetGimmicEvent("GhostHand").DownEvent = GhostHandTap;					// ゴースト左腕タップ
		stage_group.GetGimmicEvent("Ghost").DownEvent = GhostTap;							// ゴースト顔・胴体タップ

		stage_group.GetGimmicEvent("Lock").DownEvent = LockUp;								// 南京錠
		gimmic_group.GetGimmicEvent("No0").DownEvent = TenkeyPush0;							// テンキー0
		gimmic_group.GetGimmicEvent("No1").DownEvent = TenkeyPush1;							// テンキー1
		gimmic_group.GetGimmicEvent("No2").DownEvent = TenkeyPush2;							// テンキー2

		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet1;							// 錠剤
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet2;							// 錠剤
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet3;							// 包帯
		
		gimmic_group.GetGimmicEvent("Kit").DownEvent = KitTap;								// 医療箱の使用
		stage_group.GetGimmicEvent("FirstAidKit").DownEvent = FirstAidKitUp;				// 医療箱
		
		toolB.StageState = 4;
		toolB.StageMove(0);
		toolB.LeftBtn.SetActive(false);
		toolB.GoBtn3.SetActive(false);
		toolB.GoBtn11.SetActive(false);
		// GhostTap later looks for this sprite name among the selected items.
		toolT.FirstItemGet("itembox_flashlight");
		CareRoomGhost.gameObject.SetActive(false);
		// Stops the items from being picked up before the ghost scene has finished.
		for( int i = 0; i < Item.Length; i ++){
			Item[i].collider2D.enabled = false;	// いったんアイテムのタップを不許可
		}
	}
	public override void CutinAnimeEnd(){
	}
	// カーテン動作制御.
	public override void CurtainBehaviour(bool flg){
		AudioController.Play("窗帘\r\r");
		if (flg) {
			Curtain_Open.SetActive(true);
			Curtain_Open1.SetActive (true);
			Curtain_Close.SetActive(false);

			Lock.enabled = true;
			// While the ghost is shown the lock collider stays off; GhostVanish turns it back on
			// if the curtain is open then.
			if (GhostDisp == false) {
				Lock.collider2D.enabled = true;	// カーテンが開いた時、南京錠を使用可能にする。
			}
			// Only the first opening starts message 73, which leads to 74 and then to the ghost
			// appearing.
			if (FirstCareRoomCurtain == false) {
				FirstCareRoomCurtain = true;
				StartCoroutine (CareRoomCurtainDisp ());
			}
		} else {
			Curtain_Open.SetActive(false);
			Curtain_Open1.SetActive (false);
			Curtain_Close.SetActive(true);
			Lock.enabled = false;
			if (GhostDisp == false) {
				Lock.collider2D.enabled = false;	// カーテンが閉じた時、南京錠を使用不可にする。
			}
		}
	}
	// 初回の処置室移動時の処理
	IEnumerator FistCareRoomMove () {
		// Turns off the first item-use button's collider; the close of message 75 turns it back
		// on.
		toolT.UseItemBox [0].collider2D.enabled = false;
		yield return new WaitForSeconds (0.2f);
		toolB.BottomBtn.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		// Starts the chain 63 to 67, which TextUnDisp continues.
		Singleton<NGUIManager>.Instance.TextDisp(63,0,"11");
	}
	// メッセージ終了時の処理
	public override void TextUnDisp(int OldTextNo){
		// Each branch matches one closed message number and opens the next message, starts a
		// coroutine or changes buttons. The chains are 63 to 67, then 68 to 72 through the hand
		// coroutines; 73 to 76 for the ghost; 87 to 88 after a dummy press; 27 and 77 to 86 after
		// the ghost fades; 89 to 92 after the key.
		if (OldTextNo == 8) {
			// Message 8 ends the game only when GameOver was set by StageArrow.
			if (GameOver == true) {
				toolB.BottomBtn.SetActive(false);
				StartCoroutine(GameOverAnime());
			}
		}
		if (OldTextNo == 27) {
			Singleton<NGUIManager>.Instance.TextDisp(77,"11","12","Right");
		}

		if (OldTextNo == 63) {
			Singleton<NGUIManager>.Instance.TextDisp(64,"11","11","Right");
		}
		if (OldTextNo == 64) {
			Singleton<NGUIManager>.Instance.TextDisp(65,"11","5","Right");
		}
		if (OldTextNo == 65) {
			Singleton<NGUIManager>.Instance.TextDisp(66,"5","5","Left");
		}
		if (OldTextNo == 66) {
			Singleton<NGUIManager>.Instance.TextDisp(67,"12","5","Left");
		}
		if (OldTextNo == 67) {
			StartCoroutine (CareRoomGhostHandDisp ());
		}
		if (OldTextNo == 68) {
			StartCoroutine (CareRoomGhostHandUnDisp ());
		}
		if (OldTextNo == 69) {
			Singleton<NGUIManager>.Instance.TextDisp(70,"11","5","Left");
		}
		if (OldTextNo == 70) {
			Singleton<NGUIManager>.Instance.TextDisp(71,"5","5","Right");
		}
		if (OldTextNo == 71) {
			Singleton<NGUIManager>.Instance.TextDisp(72,"5","5","Right");
		}
		if (OldTextNo == 72) {
			toolB.BottomBtn.SetActive(false);
		}
		if (OldTextNo == 73) {
			Singleton<NGUIManager>.Instance.TextDisp(74,"5","3","Right");
		}
		if (OldTextNo == 74) {
			StartCoroutine (CareRoomGhostDisp ());
		}
		if (OldTextNo == 75) {
			Singleton<NGUIManager>.Instance.TextDisp(76,"4","13","Right");
			// The real bottom button is swapped for the dummy so that presses reach StageArrow's
			// "DummyBottomBtn" branch.
			toolB.BottomBtn.collider2D.enabled = false;
			DummyBottomBtn.collider2D.enabled = true;
			toolT.UseItemBox[0].collider2D.enabled = true;	// 懐中電灯使用可能。
		}
		if (OldTextNo == 76) {
			// From here the dummy button moves the ghost, the lock can't be tapped and items can
			// be picked up.
			GhostDisp = true;
			Lock.collider2D.enabled = false;	// 南京錠を使用不可

			for( int i = 0; i < Item.Length; i ++){
				Item[i].collider2D.enabled = true;	// アイテムのタップを許可
			}

		}
		if (OldTextNo == 87) {
			Singleton<NGUIManager>.Instance.TextDisp(88,"3","12","Left");
		}
		if (OldTextNo == 88) {
			// Re-enables the dummy button that StageArrow turned off when it opened message 87.
			DummyBottomBtn.collider2D.enabled = true;
		}

		if (OldTextNo == 77) {
			Singleton<NGUIManager>.Instance.TextDisp(78,"11","12","Right");
		}
		if (OldTextNo == 78) {
			Singleton<NGUIManager>.Instance.TextDisp(79,"11","12","Left");
		}
		if (OldTextNo == 79) {
			Singleton<NGUIManager>.Instance.TextDisp(80,"11","3","Right");
		}
		if (OldTextNo == 80) {
			Singleton<NGUIManager>.Instance.TextDisp(81,"10","3","Left");
		}
		if (OldTextNo == 81) {
			Singleton<NGUIManager>.Instance.TextDisp(82,"10","11","Right");
		}
		if (OldTextNo == 82) {
			Singleton<NGUIManager>.Instance.TextDisp(83,"5","11","Left");
		}
		if (OldTextNo == 83) {
			Singleton<NGUIManager>.Instance.TextDisp(84,"5","2","Right");
		}
		if (OldTextNo == 84) {
			Singleton<NGUIManager>.Instance.TextDisp(85,"6","2","Left");
		}
		if (OldTextNo == 85) {
			Singleton<NGUIManager>.Instance.TextDisp(86,"6","10","Right");
		}
		if (OldTextNo == 86) {
			// Turns every item-use button back on, including the ones GhostVanish turned off.
			for( int i = 0; i < toolT.UseItemBox.Length; i ++){
				toolT.UseItemBox[i].collider2D.enabled = true;	// アイテム使用ボタン許可
			}
			DummyBottomBtn.collider2D.enabled = true;
		}

		if (OldTextNo == 89) {
			Singleton<NGUIManager>.Instance.TextDisp(90,"3","5","Right");
		}
		if (OldTextNo == 90) {
			Singleton<NGUIManager>.Instance.TextDisp(91,"3","5","Left");
		}
		if (OldTextNo == 91) {
			Singleton<NGUIManager>.Instance.TextDisp(92,"3","8","Right");
		}
		if (OldTextNo == 92) {
			// Message 92 is the last in the chain and starts ClearFead.
			toolB.BottomBtn.SetActive(false);
			StartCoroutine (ClearFead ());
		}
	}
	/// <summary>
	/// Shows the ghost, waits one second, then opens message 75.
	/// </summary>
	IEnumerator CareRoomGhostDisp () {
		CareRoomGhost.gameObject.SetActive(true);
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds (1f);
		Singleton<NGUIManager>.Instance.TextDisp(75,"4","3","Left");
	}
	/// <summary>
	/// Shows the hand sprite for one second, hides it, then opens message 68.
	/// </summary>
	IEnumerator CareRoomGhostHandDisp () {
		CareRoomGhostHand.enabled = true;
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds (1f);
		CareRoomGhostHand.enabled = false;
		Singleton<NGUIManager>.Instance.TextDisp(68,"12","5","Right");
	}
	IEnumerator CareRoomGhostHandUnDisp () {
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		Singleton<NGUIManager>.Instance.TextDisp(69,"11","5","Left");
	}
	IEnumerator CareRoomCurtainDisp () {
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		Singleton<NGUIManager>.Instance.TextDisp(73,"6","5","Left");
	}


	// テンキーの入力判定
	void TenkeyPush(int no){
		AudioController.Play("天气\r\r");
		// Each press adds one and wraps after 9, so 9 becomes 10 and then 0.
		SolveNum[no]++;
		if (SolveNum [no] == 10) {
			SolveNum [no] = 0;
		}
		TenkeyNo [no].SetSprite ("st5_number" + SolveNum [no].ToString ());
		// Counts the digits that match; for example, 3,1,8 gives 3 and 3,1,7 gives 2.
		int cnt = 0;
		for (int i = 0; i < TenkeyNo.Length; i++) {
			if (AnswerNum[i] == SolveNum[i]) {
				cnt++;
			}
		}
		// Once every digit matches, the keys stop responding, so the code can't be changed again.
		if (cnt == AnswerNum.Length) {
			for (int i = 0; i < TenkeyNo.Length; i++) {
				TenkeyNo[i].gameObject.collider2D.enabled = false;	// テンキー使用不可
			}
			Lock.gameObject.SetActive(false);
			StartCoroutine(ItemGet0());
		}
	}
	void TenkeyPush0(){
		TenkeyPush(0);
	}
	void TenkeyPush1(){
		TenkeyPush(1);
	}
	void TenkeyPush2(){
		TenkeyPush(2);
	}
	public override void StageArrow(string vectol){
		base.StageArrow(vectol);
		// Only the first press of GoBtn5 runs the first-visit coroutine.
		if (vectol == "GoBtn5") {
			if (FirstCareRoom == false) {
				StartCoroutine (FistCareRoomMove ());
				FirstCareRoom = true;
			}
		}
		// ゴーストが接近する。
		if (vectol == "DummyBottomBtn"){
			AudioController.Play("按键\r");
			// With the ghost hidden, a press only opens message 87 and turns off the dummy button.
			if(GhostDisp == true){
				// With four positions, presses one to four move the ghost and each also opens
				// message 87. The fifth press shows message 8, sets GameOver and returns before
				// message 87.
				if( GhostNearCnt != GhostPos.Length){	// ゴースト最終の距離まで接近した場合この処理は行われない。
					GhostObj.gameObject.transform.position = GhostPos[GhostNearCnt].position;
					GhostObj.gameObject.transform.localScale = GhostPos[GhostNearCnt].localScale;
					// 手の形状切り替え処理
					if(GhostNearCnt == 1 || GhostNearCnt == 3){
						Hand[0].gameObject.SetActive(false);	// 左腕
						Hand[1].gameObject.SetActive(true);		// 右腕
					}else{
						Hand[0].gameObject.SetActive(true);
						Hand[1].gameObject.SetActive(false);
					}
					GhostNearCnt++;
				}else{
					Singleton<NGUIManager>.Instance.TextDisp(8,0,"4");
					GameOver = true;
					return;
				}
			}
			Singleton<NGUIManager>.Instance.TextDisp(87,"3","12","Right");
			DummyBottomBtn.collider2D.enabled = false;
		}
	}
	void FirstAidKitUp(){
		AudioController.Play("打开箱子");
		if(GhostDisp == true){
			// GimmicUnDisp turns the dummy button back on while the ghost is still shown.
			DummyBottomBtn.collider2D.enabled = false;// ゴースト出現時に医療箱をタップしても何も表示されない処理
		}
	}
	public void GimmicUnDisp(){
		if(GhostDisp == true){
			DummyBottomBtn.collider2D.enabled = true;
		}
	}
	void KitTap (){
		bool flg = false;
		string ItemName = string.Empty;
		// && binds tighter than ||, so each name is tested together with its selected flag; if
		// several slots match, the last one wins.
		for (int i = 0; i < toolT.ItemPushFlg.Length; i ++) {
			if (toolT.ItemPushFlg [i] &&toolT.SpriteName[i] == "itembox_phial1" || toolT.ItemPushFlg [i] &&toolT.SpriteName[i] == "itembox_phial2" || toolT.ItemPushFlg [i] &&toolT.SpriteName[i] == "itembox_bandage") {
					flg = true;	// アイテムを持っている
				ItemName = toolT.SpriteName[i];	// アイテム名を保存
			}
		}
		if (flg == true) {
			// The used item is removed and the kit part with the same index is shown.
			toolT.ItemDelete (ItemName);
			if(ItemName == "itembox_phial1"){
				Kit[0].SetActive(true);
			}
			if(ItemName == "itembox_phial2"){
				Kit[1].SetActive(true);
			}
			if(ItemName == "itembox_bandage"){
				Kit[2].SetActive(true);
			}
		}
	}
	void LockUp(){
	}
	// カギアイテム入手処理
	IEnumerator ItemGet0(){
		// Waits briefly after the lock is hidden, then gives the key and opens message 89.
		yield return new WaitForSeconds (0.05f);
		AudioController.Play("获得钥匙");
		toolT.ItemGet ("itembox_key");
		Singleton<NGUIManager>.Instance.TextDisp(89);
	}
	// 錠剤アイテム入手処理
	void ItemGet1(){
		Item [0].SetActive (false);
		toolT.ItemGet ("itembox_phial1");
		// Both pills share message 183; the bandage uses 184.
		Singleton<NGUIManager>.Instance.TextDisp(183);
	}
	// 錠剤アイテム入手処理
	void ItemGet2(){
		Item [1].SetActive (false);
		toolT.ItemGet ("itembox_phial2");
		Singleton<NGUIManager>.Instance.TextDisp(183);
	}
	// 包帯アイテム入手処理
	void ItemGet3(){
		Item [2].SetActive (false);
		toolT.ItemGet ("itembox_bandage");
		Singleton<NGUIManager>.Instance.TextDisp(184);
	}
	// ギミックアイテム使用処理
	public override void GimmicItemUse(string ItemBoxName){}
	public override void GimmicItemDisp(string Name){}

	void GhostHandTap(){
	}
	// ゴーストタップ処理
	void GhostTap(){	// ゴーストに対して懐中電灯を使う
		bool flg = false;
		// Only a selected slot with the flashlight sprite counts.
		for (int i = 0; i < toolT.ItemPushFlg.Length; i ++) {
			if (toolT.ItemPushFlg [i] &&toolT.SpriteName[i] == "itembox_flashlight"){
				flg = true;
			}
		}
		// With no flashlight selected, message 382 is shown; with one selected but LightUseFlg
		// false, nothing happens.
		if (flg == false) {
			Singleton<NGUIManager>.Instance.TextDisp(382,0,"3");
		}
		if (LightUseFlg == true && flg == true) {
			spot_light.enabled = true;	// ライトオンにする。
			StartCoroutine (GhostVanish ());
		}
	}
	IEnumerator GhostVanish(){
		// Turns off item buttons, ghost taps and the dummy button first, so the fade can't be
		// started twice.
		for (int i = 0; i < toolT.UseItemBox.Length; i++) {
				toolT.UseItemBox[i].collider2D.enabled = false;	// アイテム使用不可
		}
		CareRoomGhost.gameObject.collider2D.enabled = false;	// ゴーストタップ不可
		DummyBottomBtn.collider2D.enabled = false;

		GhostDisp = false;

		if (Curtain_Open.activeSelf == true) {
			Lock.collider2D.enabled = true;
		}
		yield return new WaitForSeconds (0.5f);
		// diff starts at 0, so the loop runs at least once. Over 3 s alpha goes from 0.6 to 0 and
		// intensity from 5 to 0; at 1.5 s they are 0.3 and 2.5. Lerp clamps past 3 s, so the last
		// frame sets both to 0.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 3.0f;
		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0.6f, 0.0f, diff/interval);
			float intensity = Mathf.Lerp (5.0f, 0.0f, diff/interval);
			CareRoomGhost.material.color = new Color(1,1,1,alpha);
			Hand [0].material.color = new Color(1,1,1,alpha);
			Hand [1].material.color = new Color(1,1,1,alpha);
			spot_light.intensity = intensity;

			yield return null;
		}
		yield return null;
		// Message 27 starts the chain that ends with message 86, which turns the item and dummy
		// buttons back on.
		Singleton<NGUIManager>.Instance.TextDisp(27,0,"9");
	}
}
