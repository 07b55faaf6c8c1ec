/*
 * Runs one stage's puzzle: tap handlers for pickups, a mirror, its cover, a ghost and a gymnasium
 * door, plus a dialogue script that TextUnDisp advances. Start wires the handlers and sets the
 * starting items and stage. When a numbered text closes, TextUnDisp shows the next text or starts
 * a coroutine; those coroutines fade the ghost or open a door, then show another text, so the
 * chain continues. The shared flags MirrorComplete, GameClear, GameOver and Gymnasiumdoorflg link
 * the taps to the script. The order is: place four fragments in the mirror, glue it, then show the
 * mirror to the ghost.
 */
using UnityEngine;
using System.Collections;

public class GM_St6 : GM_Base {
	/// <summary>
	/// Pickups in the scene, index-matched to ItemGet0..ItemGet4: 0 gives glue and 1 to 4 give
	/// fragments 1 to 4.
	/// </summary>
	[SerializeField]
	private GameObject[] Item;
	
	/// <summary>
	/// Index 0 is the form shown at start. MirrorTap0 swaps it for index 1, and MirrorCoverTap only
	/// responds once index 1 is active.
	/// </summary>
	[SerializeField]
	private GameObject[] Mirror;
	
	/// <summary>
	/// Hidden once all fragments are placed, in the same step that sets MirrorComplete.
	/// </summary>
	[SerializeField]
	private GameObject MirrorCover;
	
	/// <summary>
	/// Fragment pieces on the mirror, index i for fragment i+1. The mirror is complete only when
	/// every entry is active.
	/// </summary>
	[SerializeField]
	private GameObject[] Fragment;
	
	/// <summary>
	/// Set by the text 154 branch, so closing text 8 afterwards starts GameOverAnime.
	/// </summary>
	private bool GameOver;

	public int ClearCnt; 
	/// <summary>
	/// Set by MirrorTap1 when the last fragment is placed. StageArrow reads it to start
	/// CareRoomMirrorCompDisp.
	/// </summary>
	public bool MirrorComplete;
	/// <summary>
	/// Set when glue is used on the mirror. GhostTap reads it to choose text 148 or 154.
	/// </summary>
	public bool GameClear;
	
	/// <summary>
	/// The ghost and its hand are always faded together, except in GhostVanish, which fades only
	/// the ghost.
	/// </summary>
	[SerializeField]
	private SpriteRenderer CareRoomGhost;
	[SerializeField]
	private SpriteRenderer CareRoomGhostHand0;

	/// <summary>
	/// Entries 0 and 1 are the sliding door panels. Entry 2 carries the collider that DoorMove
	/// turns off and back on.
	/// </summary>
	[SerializeField]
	private GameObject[] GymnasiumDoorObj;
	
	/// <summary>
	/// Target local positions for door panels 0 and 1.
	/// </summary>
	[SerializeField]
	private Transform[] GymnasiumDoorPos;
	
	[SerializeField]
	private Animation TutroArrow5;
	/// <summary>
	/// True once the key has opened the door. Later taps on the door change stage instead.
	/// </summary>
	private bool Gymnasiumdoorflg = false;
	
	public override void Awake() {
		base.Awake();
	}
	
	/// <summary>
	/// The handlers are spread over three event groups, so each name must be looked up in the group
	/// that holds it. Item boxes 0 and 1 start without colliders, and the text 119 branch turns
	/// them on.
	/// </summary>
	public override void Start() {
		base.Start();
		gimmic_item_group.GetGimmicEvent("Light").DownEvent = LightTap;
		stage_group.GetGimmicEvent("Ghost").DownEvent = GhostTap;
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		stage_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;
		stage_group.GetGimmicEvent("Item4").DownEvent = ItemGet4;
		stage_group.GetGimmicEvent("MirrorCover").DownEvent = MirrorCoverTap;
		gimmic_group.GetGimmicEvent("Mirror0").DownEvent = MirrorTap0;
		gimmic_group.GetGimmicEvent("Mirror1").DownEvent = MirrorTap1;
		gimmic_item_group.GetGimmicEvent("Mirror2").DownEvent = MirrorTap2;

		//最初いらないオブジェクト
		Mirror[1].SetActive(false);

		// StageState is set before StageMove(0), so the move uses state 5.
		toolB.StageState = 5;
		toolB.StageMove(0);
		Curtain_Close.SetActive(false);
		Curtain_Open.SetActive(true);
		Curtain_Open1.SetActive(true);
		toolB.BottomBtn.SetActive(false);
		toolT.FirstItemGet("itembox_flashlight");
		toolT.FirstItemGet("itembox_key");
		CareRoomGhost.gameObject.SetActive(false);
		toolT.UseItemBox[0].collider2D.enabled = false;
		toolT.UseItemBox[1].collider2D.enabled = false;
	}
	
	/// <summary>
	/// Text 93 is the first link of the dialogue chain that TextUnDisp continues.
	/// </summary>
	public override void CutinAnimeEnd() {
		Singleton<NGUIManager>.Instance.TextDisp(93, 1, "2");
	}
	
	IEnumerator FistCareRoomMove() {
		yield return new WaitForSeconds(0.2f);
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds(0.2f);

		Singleton<NGUIManager>.Instance.TextDisp(63, 0, "11");
	}
			
	/// <summary>
	/// Called with the number of the text that just closed; most branches just open the next text.
	/// Texts 101, 116, 142 and 148 start coroutines that show the next text themselves (102, 117,
	/// 143, 149). Texts 128, 129, 126 and 125 come from the tap handlers.
	/// </summary>
	public override void TextUnDisp(int OldTextNo) {
		// Checked separately from the else-if chain. GameOver is only true after the text 154
		// branch, so an earlier closing of text 8 does nothing here.
		if (OldTextNo == 8 && GameOver)
		{
			StartCoroutine(GameOverAnime());
		}
		if (OldTextNo == 93) {
			Singleton<NGUIManager>.Instance.TextDisp(94, "4", "2", "Left");
		}
		else if (OldTextNo == 94) {
			Singleton<NGUIManager>.Instance.TextDisp(95, "4", "7", "Right");
		}
		else if (OldTextNo == 95) {
			Singleton<NGUIManager>.Instance.TextDisp(96, "4", "3", "Right");
		}
		else if (OldTextNo == 96) {
			Singleton<NGUIManager>.Instance.TextDisp(97, "2", "7", "Left");
		}
		else if (OldTextNo == 97) {
			Singleton<NGUIManager>.Instance.TextDisp(98, "2", "11", "Right");
		}
		else if (OldTextNo == 98) {
			Singleton<NGUIManager>.Instance.TextDisp(99, "10", "7", "Left");
		}
		else if (OldTextNo == 99) {
			Singleton<NGUIManager>.Instance.TextDisp(100, "10", "8", "Right");
		}
		else if (OldTextNo == 100) {
			Singleton<NGUIManager>.Instance.TextDisp(101, "6", "7", "Left");
		}
		else if (OldTextNo == 101) {
			StartCoroutine(CareRoomGhostDisp());
		}
		else if (OldTextNo == 102) {
			Singleton<NGUIManager>.Instance.TextDisp(103, "13", "4", "Right");
		}
		else if (OldTextNo == 103) {
			Singleton<NGUIManager>.Instance.TextDisp(104, "13", "4", "Right");
		}
		else if (OldTextNo == 104) {
			Singleton<NGUIManager>.Instance.TextDisp(105, 2, "None");
		}
		else if (OldTextNo == 105) {
			Singleton<NGUIManager>.Instance.TextDisp(106, "13", "4", "Left");
		}
		else if (OldTextNo == 106) {
			Singleton<NGUIManager>.Instance.TextDisp(107, 2, "None");
		}
		else if (OldTextNo == 107) {
			Singleton<NGUIManager>.Instance.TextDisp(108, "13", "2", "Right");
		}
		else if (OldTextNo == 108) {
			Singleton<NGUIManager>.Instance.TextDisp(109, 2, "None");
		}
		else if (OldTextNo == 109) {
			Singleton<NGUIManager>.Instance.TextDisp(110, "5", "2", "Left");
		}
		else if (OldTextNo == 110) {
			Singleton<NGUIManager>.Instance.TextDisp(111, "5", "2", "Right");
		}
		else if (OldTextNo == 111) {
			Singleton<NGUIManager>.Instance.TextDisp(112, 2, "None");
		}
		else if (OldTextNo == 112) {
			Singleton<NGUIManager>.Instance.TextDisp(113, "5", "3", "Right");
		}
		else if (OldTextNo == 113) {
			Singleton<NGUIManager>.Instance.TextDisp(114, "2", "3", "Left");
		}
		else if (OldTextNo == 114) {
			Singleton<NGUIManager>.Instance.TextDisp(115, 2, "None");
		}
		else if (OldTextNo == 115) {
			Singleton<NGUIManager>.Instance.TextDisp(116, "2", "3", "Right");
		}
		else if (OldTextNo == 116) {
			StartCoroutine(DoorOpen());
		}
		else if (OldTextNo == 117) {
			Singleton<NGUIManager>.Instance.TextDisp(118, "13", "1", "Right");
		}
		else if (OldTextNo == 118) {
			Singleton<NGUIManager>.Instance.TextDisp(119, "13", "8", "Right");
		}
		else if (OldTextNo == 119) {
			// Item boxes 0 and 1 stay untappable from Start until this point in the opening
			// dialogue.
			toolT.UseItemBox[0].collider2D.enabled = true;
			toolT.UseItemBox[1].collider2D.enabled = true;
		}
		else if (OldTextNo == 128) {
			// Text 128 is shown by ItemGet0, so picking up the glue also displays it before text
			// 130.
			Singleton<NGUIManager>.Instance.GimmicItemDisp("itembox_glue");
			Singleton<NGUIManager>.Instance.TextDisp(130, 1, "5");
		}
		else if (OldTextNo == 131) {
			// Text 131 follows placing the fourth fragment, by which time MirrorTap1 has already
			// added the mirror item.
			Singleton<NGUIManager>.Instance.GimmicItemDisp("itembox_mirror");
			Singleton<NGUIManager>.Instance.TextDisp(134, 1, "12");
		}
		else if (OldTextNo == 133) {
			// Text 133 follows gluing the mirror. Boxes 0 and 1 lock during texts 136 to 140, and
			// the text 140 branch unlocks them.
			Singleton<NGUIManager>.Instance.GimmicItemDisp("itembox_mirror");
			Singleton<NGUIManager>.Instance.TextDisp(136, 1, "10");
			toolT.UseItemBox[0].collider2D.enabled = false;
			toolT.UseItemBox[1].collider2D.enabled = false;
		}
		else if (OldTextNo == 136) {
			Singleton<NGUIManager>.Instance.TextDisp(137, "10", "10", "Left");
		}
		else if (OldTextNo == 137) {
			Singleton<NGUIManager>.Instance.TextDisp(138, "10", "11", "Right");
		}
		else if (OldTextNo == 138) {
			Singleton<NGUIManager>.Instance.TextDisp(139, "11", "11", "Left");
		}
		else if (OldTextNo == 139) {
			Singleton<NGUIManager>.Instance.TextDisp(140, "11", "11", "Right");
		}
		else if (OldTextNo == 140) {
			Singleton<NGUIManager>.Instance.TextDisp(141, "11", "1", "Right");
			toolT.UseItemBox[0].collider2D.enabled = true;
			toolT.UseItemBox[1].collider2D.enabled = true;
		}
		else if (OldTextNo == 142) {
			// Every item box locks while the ghost returns; the text 147 branch reopens them.
			for (int i = 0; i < toolT.UseItemBox.Length; i++) {
				toolT.UseItemBox[i].collider2D.enabled = false;
			}
			toolB.BottomBtn.SetActive(false);
			StartCoroutine(CareRoomGhostReturnDisp());
		}
		else if (OldTextNo == 143) {
			Singleton<NGUIManager>.Instance.TextDisp(144, "11", "1", "Right");
		}
		else if (OldTextNo == 144) {
			Singleton<NGUIManager>.Instance.TextDisp(145, "11", "1", "Left");
		}
		else if (OldTextNo == 145) {
			Singleton<NGUIManager>.Instance.TextDisp(146, "11", "10", "Right");
		}
		else if (OldTextNo == 146) {
			Singleton<NGUIManager>.Instance.TextDisp(147, "11", "10", "Right");
		}
		else if (OldTextNo == 147) {
			for (int i = 0; i < toolT.UseItemBox.Length; i++) {
				toolT.UseItemBox[i].collider2D.enabled = true;
			}
			// Runs after the loop, so every box except box 0 ends up enabled.
			toolT.UseItemBox[0].collider2D.enabled = false;
		}
		else if (OldTextNo == 148) {
			StartCoroutine(CareRoomGhostReturnUnDisp());
		}
		else if (OldTextNo == 149) {
			Singleton<NGUIManager>.Instance.TextDisp(150, "11", "5", "Left");
		}
		else if (OldTextNo == 150) {
			Singleton<NGUIManager>.Instance.TextDisp(151, "11", "11", "Right");
		}
		else if (OldTextNo == 151) {
			Singleton<NGUIManager>.Instance.TextDisp(152, "1", "11", "Left");
		}
		else if (OldTextNo == 152) {
			Singleton<NGUIManager>.Instance.TextDisp(153, "1", "1", "Right");
		}
		else if (OldTextNo == 153) {
			toolB.BottomBtn.SetActive(false);
			// The bottom button is hidden before ClearFead starts.
			StartCoroutine(ClearFead());
		}
		else if (OldTextNo == 154) {
			// Text 154 follows showing the unglued mirror to the ghost.
			Singleton<NGUIManager>.Instance.TextDisp(8, 0, "4");
			GameOver = true;
		}
	}
	
	/// <summary>
	/// Hides the bottom button, plays a sound between two 0.3 s pauses, then shows text 117, about
	/// 0.6 s after text 116 closes.
	/// </summary>
	IEnumerator DoorOpen() {
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("关门\r\r\r");
		yield return new WaitForSeconds(0.3f);
		Singleton<NGUIManager>.Instance.TextDisp(117, "13", "3", "Left");
	}
	
	/// <summary>
	/// Runs when text 101 closes. After the fade and a 0.5 s pause it shows text 102, then enables
	/// the ghost collider so GhostTap can fire.
	/// </summary>
	IEnumerator CareRoomGhostDisp() {
		toolB.BottomBtn.SetActive(false);
		// diff starts at 0, so the loop always runs at least once. Alpha rises from 0 to 0.6 over
		// 0.5 s; at 0.25 s it is 0.3. Lerp clamps t at 1, so on the last frame alpha is exactly 0.6.
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = .5f;
		CareRoomGhost.SetActive(true);
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 0.6f,diff / interval);
			CareRoomGhost.color = new Color(1, 1, 1, alpha);
			CareRoomGhostHand0.color = new Color(1, 1, 1, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.TextDisp(102, "13", "7", "Left");
		CareRoomGhost.collider2D.enabled = true;
	}
	
	/// <summary>
	/// Hides the bottom button's sprite and disables its collider, leaving the object active, then
	/// after 0.5 s shows text 142.
	/// </summary>
	IEnumerator CareRoomMirrorCompDisp() {
		toolB.BottomBtn.GetComponent<UISprite>().enabled = false;
		toolB.BottomBtn.collider2D.enabled = false;
		
		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.TextDisp(142, 1, "10");
	}
	
	/// <summary>
	/// After a 0.5 s pause, fades the ghost in from 0 to 0.6 over 1 s; 0.5 s into the fade alpha is
	/// 0.3. The collider is enabled before text 143 appears.
	/// </summary>
	IEnumerator CareRoomGhostReturnDisp() {
		yield return new WaitForSeconds(0.5f);
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1.0f;
		CareRoomGhost.SetActive(true);
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 0.6f,diff / interval);
			CareRoomGhost.color = new Color(1, 1, 1, alpha);
			CareRoomGhostHand0.color = new Color(1, 1, 1, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);
		
		CareRoomGhost.collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(143, "13", "1", "Left");
	}
	
	/// <summary>
	/// Text 148 starts this. The collider is disabled first, so the ghost can't be tapped while
	/// fading. Alpha falls from 0.6 to 0 over 3 s (0.3 at 1.5 s), then text 149 continues the
	/// chain.
	/// </summary>
	IEnumerator CareRoomGhostReturnUnDisp() {
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 3.0f;
		CareRoomGhost.collider2D.enabled = false;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.6f, 0, diff / interval);
			CareRoomGhost.color = new Color(1, 1, 1, alpha);
			CareRoomGhostHand0.color = new Color(1, 1, 1, alpha);
			yield return null;
		}
		Singleton<NGUIManager>.Instance.TextDisp(149, "11", "5", "Right");
	}
	
	/// <summary>
	/// The base handler runs first. Leaving by BottomBtn hides the ghost and sets both sprites to
	/// alpha 0, so the next fade-in starts from invisible. Pressing GoBtn5 while MirrorComplete is
	/// set starts CareRoomMirrorCompDisp each time.
	/// </summary>
	public override void StageArrow(string vectol) {
		base.StageArrow(vectol);
		if (vectol == "BottomBtn" && CareRoomGhost.gameObject.activeSelf) {
			CareRoomGhost.gameObject.SetActive(false);
			CareRoomGhost.collider2D.enabled = false;
			CareRoomGhost.color = new Color(1, 1, 1, 0);
			CareRoomGhostHand0.color = new Color(1, 1, 1, 0);
		}
		if (vectol == "GoBtn5" && MirrorComplete) {
			StartCoroutine(CareRoomMirrorCompDisp());
		}
	}
	
	/// <summary>
	/// Returns true if any slot's sprite name equals string.Empty, which counts as a free slot. The
	/// loop keeps going after a match, but the result is the same.
	/// </summary>
	bool ItemGetFlg() {
		var empty_slot = false;
		for (int i = 0; i < toolT.SpriteName.Length; i++) {
			if (toolT.SpriteName[i] == string.Empty) {
				empty_slot = true;
			}
		}
		return empty_slot;
	}
	
	/// <summary>
	/// With a free slot, hides pickup 0, adds glue and shows text 128, whose closing leads to text
	/// 130. With no free slot, shows text 129 and leaves the pickup in place. ItemGet1..4 follow
	/// the same pattern with fragments and text 126.
	/// </summary>
	void ItemGet0(){
		if (ItemGetFlg()) {

			Item[0].SetActive(false);

			toolT.ItemGet("itembox_glue");

			Singleton<NGUIManager>.Instance.TextDisp(128);
		} 
		else {
			Singleton<NGUIManager>.Instance.TextDisp(129);
		}
	}
	void ItemGet1(){
		if (ItemGetFlg()) {

			Item[1].SetActive(false);

			toolT.ItemGet("itembox_fragment1");
			
			Singleton<NGUIManager>.Instance.TextDisp(126);
		} 
		else {
			Singleton<NGUIManager>.Instance.TextDisp(129);
		}
	}
	void ItemGet2(){
		if (ItemGetFlg()) {

			Item[2].SetActive(false);
			
			toolT.ItemGet("itembox_fragment2");
			
			Singleton<NGUIManager>.Instance.TextDisp(126);
		} 
		else {
			Singleton<NGUIManager>.Instance.TextDisp(129);
		}
	}
	void ItemGet3(){
		if (ItemGetFlg()) {

			Item[3].SetActive(false);
			
			toolT.ItemGet("itembox_fragment3");
			
			Singleton<NGUIManager>.Instance.TextDisp(126);
		} 
		else {
			Singleton<NGUIManager>.Instance.TextDisp(129);
		}
	}
	void ItemGet4(){
		if (ItemGetFlg()) {

			Item[4].SetActive(false);
			
			toolT.ItemGet("itembox_fragment4");
			
			Singleton<NGUIManager>.Instance.TextDisp(126);
		} 
		else {
			Singleton<NGUIManager>.Instance.TextDisp(129);
		}
	}
	
	/// <summary>
	/// Does nothing until MirrorTap0 has activated Mirror[1].
	/// </summary>
	void MirrorCoverTap(){
		if (Mirror[1].activeSelf) {
			Singleton<NGUIManager>.Instance.TextDisp(125, 1, "3");
		}
	}
			
	/// <summary>
	/// Swaps the mirror's first form for the second and shows the same text 125 as MirrorCoverTap.
	/// </summary>
	void MirrorTap0(){

		Mirror[0].SetActive(false);
		Mirror[1].SetActive(true);

		Singleton<NGUIManager>.Instance.TextDisp(125, 1, "3");
	}
	
	/// <summary>
	/// Looks for a selected slot holding a fragment; if several slots are selected, the last match
	/// in slot order is used. Tapping with no fragment selected does nothing.
	/// </summary>
	void MirrorTap1(){
		var name_flg = false;
		var item_name = string.Empty;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			if (toolT.ItemPushFlg[i]) {
				if (toolT.SpriteName[i] == "itembox_fragment1" || toolT.SpriteName[i] == "itembox_fragment2" || toolT.SpriteName[i] == "itembox_fragment3" || toolT.SpriteName[i] == "itembox_fragment4") {
					name_flg = true;	
					item_name = toolT.SpriteName[i];
				}
			}
		}
		if (name_flg) {
			AudioController.Play("天气\r\r");
			// The fragment is consumed and its matching piece on the mirror appears; the fragment
			// name picks the index, e.g. fragment3 activates Fragment[2].
			toolT.ItemDelete(item_name);
			
			if (item_name == "itembox_fragment1") {
				Fragment[0].SetActive(true);	
			}
			if (item_name == "itembox_fragment2") {
				Fragment[1].SetActive(true);	
			}
			if (item_name == "itembox_fragment3") {
				Fragment[2].SetActive(true);	
			}
			if (item_name == "itembox_fragment4") {
				Fragment[3].SetActive(true);	
			}

			// comp stays true only if every piece is active. With three pieces placed it is false
			// and text 132 shows; the fourth sets MirrorComplete, removes the cover and gives the
			// mirror item.
			var comp = true;
			for (int i = 0; i < Fragment.Length; i++) {
				if (!Fragment[i].activeSelf) {
					comp = false;	
				}
			}
			
			if (comp) {
				MirrorComplete = true;
				MirrorCover.SetActive(false);
				toolT.ItemGet("itembox_mirror");
				Singleton<NGUIManager>.Instance.TextDisp(131);
			}
			else {
				Singleton<NGUIManager>.Instance.TextDisp(132, 1, "1");
			}
		}
	}

	/// <summary>
	/// Only the glue reacts here: it is consumed, text 133 shows, and GameClear is set for
	/// GhostTap.
	/// </summary>
	void MirrorTap2() {
		var name_flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			if (toolT.ItemPushFlg[i]) {
				if (toolT.SpriteName[i] == "itembox_glue") {
					name_flg = true;	
				}
			}
		}
		if (name_flg) {
			toolT.ItemDelete("itembox_glue");
			
			Singleton<NGUIManager>.Instance.TextDisp(133, 1, "1");
			GameClear = true;
		}
	}

	public override void GimmicItemUse(string ItemBoxName) {

	}

	/// <summary>
	/// Any of the four fragments shows text 127; other item names show nothing.
	/// </summary>
	public override void GimmicItemDisp(string Name) {
		if (Name == "itembox_fragment1" || Name == "itembox_fragment2" || Name == "itembox_fragment3" || Name == "itembox_fragment4") {
			Singleton<NGUIManager>.Instance.TextDisp(127, 1, "5");
		}
	}
	
	/// <summary>
	/// Three outcomes. With the key selected and the door closed, the key is consumed, DoorMove
	/// runs and the door collider is disabled until it ends. With no key and the door closed, text
	/// 185 shows. Once the door is open, a tap moves to stage state 7.
	/// </summary>
	public override void GymnasiumDoorTap() {
		if (TutroArrow5.gameObject.activeSelf) {
			TutroArrow5.gameObject.SetActive(false);
			TutroArrow5.Stop();
		}
		var name_flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			if (toolT.ItemPushFlg[i]) {
				if (toolT.SpriteName[i] == "itembox_key") {
					name_flg = true;	
				}
			}
		}
		// The flag is set in the same call, so the next tap takes the third branch and never
		// consumes a second key.
		if (name_flg && !Gymnasiumdoorflg) {
			toolT.ItemDelete("itembox_key");
			
			StartCoroutine(DoorMove());
			Gymnasiumdoorflg = true;
			GymnasiumDoorObj[2].collider2D.enabled = false;
		}
		else if (!name_flg && !Gymnasiumdoorflg) {
			Singleton<NGUIManager>.Instance.TextDisp(185, 0, "5");
		}
		else if (Gymnasiumdoorflg) {
			AudioController.Play("按键\r");
			toolB.StageState = 7;	
			toolB.StageMove(6);
		}
	}
	
	/// <summary>
	/// Each frame lerps the panels from their current positions, so they ease out. t =
	/// diff/interval/2 reaches about 0.5 at 1 s; at 0.5 s each frame covers a quarter of the
	/// remaining gap.
	/// </summary>
	IEnumerator DoorMove() {
		
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 1.0f;
		Vector3 targetpos  = GymnasiumDoorPos[0].transform.localPosition;
		Vector3 targetpos1  = GymnasiumDoorPos[1].transform.localPosition;

		AudioController.Play("打开拉门\r\r\r");
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			GymnasiumDoorObj[0].transform.localPosition = Vector3.Lerp(GymnasiumDoorObj[0].transform.localPosition , targetpos , diff / interval / 2);
			GymnasiumDoorObj[1].transform.localPosition = Vector3.Lerp(GymnasiumDoorObj[1].transform.localPosition , targetpos1 , diff / interval / 2);
			yield return null;
		}
		// The door becomes tappable again only after the slide, so the stage-change tap cannot
		// interrupt it.
		GymnasiumDoorObj[2].collider2D.enabled = true;
	}

	/// <summary>
	/// Mirror selected after gluing: text 148, then the ghost fades out and the ending chain
	/// follows. Mirror selected without gluing: text 154, which leads to game over. The mirror is
	/// consumed in both cases. No mirror selected: text 135.
	/// </summary>
	void GhostTap(){
		var name_flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			if (toolT.ItemPushFlg[i]) {
				if (toolT.SpriteName[i] == "itembox_mirror") {
					name_flg = true;	
				}
			}
		}
		if (name_flg && GameClear) {
			Singleton<NGUIManager>.Instance.TextDisp(148, 2, "None");
			toolT.ItemDelete("itembox_mirror");
		}
		if (name_flg && !GameClear) {
			Singleton<NGUIManager>.Instance.TextDisp(154, 2, "None");
			toolT.ItemDelete("itembox_mirror");
		}
		if (!name_flg) {
			Singleton<NGUIManager>.Instance.TextDisp(135, 2, "None");
		}
	}
			
	/// <summary>
	/// Disables the ghost collider and bottom button, fades only the ghost sprite from 0.6 to 0
	/// over 4 s, then after one more frame shows text 77.
	/// </summary>
	IEnumerator GhostVanish() {
		CareRoomGhost.gameObject.collider2D.enabled = false;
		toolB.BottomBtn.SetActive(false);
	
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 4.0f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.6f, 0,diff / interval);
			CareRoomGhost.color = new Color(1, 1, 1, alpha);
			yield return null;
		}
		yield return null;
		Singleton<NGUIManager>.Instance.TextDisp(77, "11", "12", "Right");
	}
}
