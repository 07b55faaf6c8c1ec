/*
 * First-stage tutorial controller built on GM_Base. It chains announcement texts through
 * TextUnDisp, where closing one text shows the next, starts a fade or reveals a tutorial arrow.
 * StageArrow adds tutorial handling of the left, right and dummy-right buttons on top of the base
 * ghost roll. BG0CurtainTap and TutoWait lead to text 9, and closing text 9 starts ClearFead. The
 * lunch and night backgrounds swap once inside FeadAnime while the screen is black.
 */
using UnityEngine;
using System.Collections;

public class GM_St1 : GM_Base{

	//背景
	GameObject NightBg;
	GameObject LunchBg;

	//チュートリアル
	public Animation[] TutoArrow;
	[SerializeField]
	private GameObject RightDummyBtn;

	//ゴースト
	[SerializeField]
	private SpriteRenderer Ghost;

	/// リメイク追加分
	bool TutoArrow1;

	public override void Awake(){
		base.Awake ();
	}

	public override void Start(){

		base.Start ();
	
		// Stays hidden until the left-arrow tutorial step reactivates it.
		BG0Curtain.gameObject.SetActive (false);

		//背景
		NightBg = GameObject.Find ("NightBg");
		LunchBg = GameObject.Find ("LunchBg");
		NightBg.SetActive (false);

	}

	public override void CutinAnimeEnd(){
		//アナウンスを表示
		Singleton<NGUIManager>.Instance.TextDisp (1, 0, "5");

	}
	

	/////////////////
	//ギミック系
	public override void BG0CurtainTap(){
		// Acts only while the curtain is hidden: it shows the curtain and disables its collider,
		// so this runs once. It leads to text 9 after 0.5 s.
		if (!BG0Curtain.enabled) {
			AudioController.Play("窗帘\r\r");

			BG0Curtain.enabled = true;
			BG0Curtain.gameObject.collider2D.enabled = false;

			//チュートリアル用
			TutoArrow [2].gameObject.SetActive (false);
			TutoArrow [2].Stop ();
			StartCoroutine (TutoWait("last"));
		}
	}

	/// <summary>
	/// Each closed text number selects the next step; for example, closing 2 hides the right button
	/// and starts FeadAnime, which shows text 3. Closing 9 starts ClearFead, whether TutoWait
	/// showed it or GhostFloatingVanish did on levels below 10.
	/// </summary>
	public override void TextUnDisp(int OldTextNo){
		if (OldTextNo == 1) {
			Singleton<NGUIManager>.Instance.TextDisp(2,0,"8");
		}

		//暗転-移動
		if (OldTextNo == 2) {
			toolB.RightBtn.SetActive(false);
			StartCoroutine(FeadAnime());
		}
		if (OldTextNo == 3) {
			Singleton<NGUIManager>.Instance.TextDisp(4,0,"5");
		}
		//非表示-操作
		if (OldTextNo == 4) {
			TutoRialStart(0);
		}
		//2-3
		if (OldTextNo == 5) {
			Singleton<NGUIManager>.Instance.TextDisp(6,0,"7");
		}
		//4-ゴースト
		if (OldTextNo == 6) {
			Singleton<NGUIManager>.Instance.TextDisp(7,0,"3");
		}
		//5-4
		if (OldTextNo == 7) {
			toolB.LeftBtn.collider2D.enabled = true;
			if(!TutoArrow1) {
				TutoArrow1 = true;
				TutoRialStart(1);
			}
		}
		//非表示-BG0にある窓を探してください
		if (OldTextNo == 8) {
			TutoRialStart(2);
		}
		if (OldTextNo == 9) {
			toolB.RightBtn.SetActive(false);
			StartCoroutine(ClearFead());
		}
	}

	//部屋移動を行いタップでそれを処理する部分
	public override void StageArrow(string vectol){
		base.StageArrow (vectol);  // ゴーストの抽選

		//先に2-4に行っていいから
		if (vectol == "RightBtn") {
			// While arrow 0 is showing, the left button is also locked, so only RightDummyBtn
			// stays usable.
			if(TutoArrow[0].gameObject.activeSelf){
				toolB.LeftBtn.collider2D.enabled = false;
			}
			toolB.RightBtn.collider2D.enabled = false;
			RightDummyBtn.collider2D.enabled = true;
		}

		//チュートリアル
		if (vectol == "LeftBtn") {
			// Reacts only while arrow 1 is visible, so this step runs once.
			if(TutoArrow[1].gameObject.activeSelf){

				TutoArrow [1].gameObject.SetActive (false);
				TutoArrow [1].Stop ();

				toolB.RightBtn.collider2D.enabled = true;
				toolB.RightBtn.SetActive (false);

				BG0Curtain.gameObject.SetActive (true);

				Ghost.enabled = true;
				StartCoroutine (TutoWait ("ghost"));

			}
		}

		//2-4に行きます
		if (vectol == "RightDummyBtn") {
			AudioController.Play("按键\r");
			if(TutoArrow[0].gameObject.activeSelf){
				TutoArrow [0].gameObject.SetActive (false);
				TutoArrow [0].Stop ();
			}
			RightDummyBtn.collider2D.enabled=false;

			Singleton<NGUIManager>.Instance.TextDisp (5, 0, "7");
		}
	}



	/// <summary>
	/// Swaps the backgrounds only after FeadIn has fully blackened the screen, then holds for one
	/// second before FeadOut.
	/// </summary>
	private IEnumerator FeadAnime(){
		yield return StartCoroutine (FeadIn ());
		LunchBg.SetActive(false);
		NightBg.SetActive(true);
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine (FeadOut ());
		Singleton<NGUIManager>.Instance.TextDisp (3, 0, "11");
	}
	
	//チュートリアルの表示開始
	void TutoRialStart(int no){
		TutoArrow [no].gameObject.SetActive (true);
		TutoArrow [no].Play ();
		// The last tutorial step also hides the right button.
		if(no == 2){
			toolB.RightBtn.SetActive (false);
		}
	}

	/// <summary>
	/// Both types wait 0.5 s. The ghost type waits another 0.5 s before showing text 8 and hiding
	/// the first toolbar character.
	/// </summary>
	private IEnumerator TutoWait(string type){
		//チュートリアルが終わったら
		yield return new WaitForSeconds (0.5f);
		
		if (type == "ghost") {
			//ゴーストが出現します
			yield return new WaitForSeconds (0.5f);

			Singleton<NGUIManager>.Instance.TextDisp (8, 0, "4");
			
			toolB.Chara [0].gameObject.SetActive (false);
		}
		if (type == "last") {
			Singleton<NGUIManager>.Instance.TextDisp (9, 0, "3");
		}
	}

}
