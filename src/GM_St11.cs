/*
 * Runs one stage's scene from the first rooftop visit to one of its endings. Start wires the tap
 * handlers, and StageArrow starts a one-time intro that ends on a three-way choice. The ghost tap
 * and GhostCommandChoice pick one of three dialogue chains. TextUnDisp advances each chain by the
 * id of the text just closed. Fade, typing and audio coroutines then lead to a bad-ending image or
 * the true-ending narration. State shared between the steps: badresult picks the bad image,
 * FirstRoofTop makes the intro one-time, and the PlayerPrefs keys "newspaper1" and "TitleBG" carry
 * progress across loads.
 */
using UnityEngine;
using System.Collections;

public class GM_St11 : GM_Base {
	
	/// <summary>
	/// Stays empty until the first "GoBtn12" arrow, then becomes "end", so FirstRoofTopVanish runs
	/// once per scene load.
	/// </summary>
	string FirstRoofTop = string.Empty;
	/// <summary>
	/// Set to "1" after text 344 or "2" after text 352, and read when text 347 closes: "1" shows
	/// Bad[1], and any other value, empty included, shows Bad[2].
	/// </summary>
	string badresult = string.Empty;
	/// <summary>
	/// TrueResult1 types these one character per step. Every character counts toward typing time,
	/// including the trailing "\r"s, so the "\r"s lengthen the pause after each line. The last
	/// entry goes to TrueText2 and all the others to TrueText1.
	/// </summary>
	string[] TrueTextstring = {
		"由美自眼前消失之后…\r\r\r\r",
		"学校中的幽灵再不复见。\r\r\r\r\r\r",
		"用力但还是打不开…\r\r\r\r\r\r\r\r",
		"楼梯口的门开着\r\r\r\r\r",
		"我终于、\n从学校\n安全回到家了＿＿。\r\r\r\r\r\r\r\r\r\r\r",
		"我们、\n是永远的好朋友哦。\r\r\r",
		"…由美。"
	};
	/// <summary>
	/// Typed in order, entry 0 then entry 1, by BadResult1.
	/// </summary>
	string[] BadTextstring = {
		"第二天、\n发现从屋顶坠落的\n女高中生的遗体。\r\r\r\r\r",
		"这具遗体好像、\n被放了一个月之久那样\n严重腐烂…\r\r\r\r\r\r\r"
	};
	
	[SerializeField] private Animation CameraMove;
	[SerializeField] private GameObject DummyBottomBtn;
	/// <summary>
	/// Index 0 uses ItemGet0, which also saves the pickup; indices 1–4 use the shared ItemGet.
	/// </summary>
	[SerializeField] private GameObject[] Item;
	bool GameOver = false;
	[SerializeField] private SpriteRenderer[] RainBg;
	/// <summary>
	/// ResultAnime(no) shows index no (0, 1 or 2), and YumiUnDisp later fades index 2 out.
	/// </summary>
	[SerializeField] private SpriteRenderer[] ResultBg;
	[SerializeField] private SpriteRenderer Ghost;
	[SerializeField] private GameObject st11Choice;
	[SerializeField] private UI2DSprite st11Choice2;
	[SerializeField] private GameObject Phone;
	bool AnswerChoice = false;
	[SerializeField] private UI2DSprite[] True;
	[SerializeField] private UILabel TrueText;
	[SerializeField] private UI2DSprite[] Bad;
	/// <summary>
	/// Stay hidden and unclickable until the end of either ending, when they fade in and get their
	/// colliders enabled.
	/// </summary>
	[SerializeField] private UI2DSprite[] UIButttons;
	[SerializeField] private UILabel TrueText1;
	[SerializeField] private UILabel TrueText2;
	/// <summary>
	/// A separate overlay from FeadBG, faded to opaque by FeadInBlack before ClearResult swaps in
	/// FeadBG.
	/// </summary>
	public UISprite FeadBG1;
	[SerializeField] private UILabel BadText;
	
	public override void Awake(){
		base.Awake();
	}
	
	//Loading
	public override void Start () {
		
		//親クラスのStart
		base.Start();
		//ギミックの設定
		stage_group.GetGimmicEvent("Ghost").DownEvent = this.GhostTap;
		// Item0 has its own handler because it also records the pickup in PlayerPrefs.
		stage_group.GetGimmicEvent("Item0").DownEvent = this.ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = this.ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = this.ItemGet2;
		stage_group.GetGimmicEvent("Item3").DownEvent = this.ItemGet3;
		stage_group.GetGimmicEvent("Item4").DownEvent = this.ItemGet4;
		/** Phone消失 */
		stage_group.GetGimmicEvent("Phone").DownEvent = this.PhoneUp;
		
		//Stage番号
		toolB.StageState = 11;
		toolB.StageMove(0);
		Curtain_Close.SetActive(false);
		Curtain_Open.SetActive(true);
		Curtain_Open1.SetActive(true);
		/** esc無効 */
		toolB.LeftBtn.SetActive(false);
		//Item
		Item[0].SetActive(false);
		// A saved "newspaper1" pickup puts the first piece back in the item box and re-enables the
		// left button; Item[0] stays hidden either way.
		if(PlayerPrefs.GetString("newspaper1",string.Empty) == "get"){
			toolT.FirstItemGet("itembox_paper1_up");
			toolB.LeftBtn.SetActive(true);
		}
		// The phone stays hidden until text 348 closes with the combined "itembox_paper" in the
		// box.
		Phone.SetActive(false);
	}
	
	public override void CutinAnimeEnd(){
	}
	
	/// <summary>
	/// 新聞Get0
	/// </summary>
	void ItemGet0(){
		Item[0].SetActive(false);
		toolT.ItemGet("itembox_paper1_up");
		// Start, FirstRoofTopVanish and the text-348 branch all read this key, so the pickup
		// survives a reload.
		PlayerPrefs.SetString("newspaper1","get");
		Singleton<NGUIManager>.Instance.TextDisp(349,1,"7");
	}
	
	/// <summary>
	/// Hides piece no, adds its "_up" sprite, then counts item-box names that begin with the
	/// 13-character prefix "itembox_paper". For example, if this is the fifth piece collected,
	/// count is 5, so the pieces are merged.
	/// </summary>
	void ItemGet(int no){
		Item[no].SetActive(false);
		toolT.ItemGet("itembox_paper"+(no+1)+"_up");
		
		int count = 0;
		for(int i = 0;i<toolT.SpriteName.Length;i++){
			if(toolT.SpriteName[i] != string.Empty && toolT.SpriteName[i].Substring(0,13) == "itembox_paper"){
				count++;
			}
		}
		if(count == 5){
			// Deletes names built from the slot index (paper1_up, paper2_up, and so on), then adds
			// the single combined sprite and shows text 381. Any other count shows text 353.
			for(int i = 0;i<toolT.SpriteName.Length;i++){
				toolT.ItemDelete("itembox_paper"+(i+1)+"_up");
			}
			toolT.ItemGet("itembox_paper");
			Singleton<NGUIManager>.Instance.TextDisp(381);
		}else{
			Singleton<NGUIManager>.Instance.TextDisp(353);
		}
	}
	void ItemGet1(){
		ItemGet(1);
	}
	void ItemGet2(){
		ItemGet(2);
	}
	void ItemGet3(){
		ItemGet(3);
	}
	void ItemGet4(){
		ItemGet(4);
	}
	/// <summary>
	/// Fades the music down, hides the phone and shows text 354, which starts the chain that leads
	/// to the true ending.
	/// </summary>
	void PhoneUp(){
		StartCoroutine(AudioStop());
		Phone.SetActive(false);
		Singleton<NGUIManager>.Instance.TextDisp(354,1,"7");
	}
	
	/// <summary>
	/// Called with the id of the text just closed. Each if is independent, and together they chain
	/// texts into sequences. The choice UI is hidden first, so closing any text also closes the
	/// choice.
	/// </summary>
	public override void TextUnDisp(int OldTextNo){
		//選択肢を消す
		if(st11Choice.activeSelf){
			st11Choice.SetActive(false);
		}
		// Texts 324 through 338 run as a straight chain. When 338 closes, the "BAD" music plays
		// and GhostDisp fades the ghost in so it can be tapped.
		if(OldTextNo == 324){
			Singleton<NGUIManager>.Instance.TextDisp(325,1,"11");
		}
		if(OldTextNo == 325){
			Singleton<NGUIManager>.Instance.TextDisp(326,1,"13");
		}
		if(OldTextNo == 326){
			Singleton<NGUIManager>.Instance.TextDisp(327,"16","13","Left");
		}
		if(OldTextNo == 327){
			Singleton<NGUIManager>.Instance.TextDisp(328,"16","7","Right");
		}
		if(OldTextNo == 328){
			Singleton<NGUIManager>.Instance.TextDisp(329,"16","7","Left");
		}
		if(OldTextNo == 329){
			Singleton<NGUIManager>.Instance.TextDisp(330,"16","2","Right");
		}
		if(OldTextNo == 330){
			Singleton<NGUIManager>.Instance.TextDisp(331,"16","2","Left");
		}
		if(OldTextNo == 331){
			Singleton<NGUIManager>.Instance.TextDisp(332,"16","2","Left");
		}
		if(OldTextNo == 332){
			Singleton<NGUIManager>.Instance.TextDisp(333,"16","3","Right");
		}
		if(OldTextNo == 333){
			Singleton<NGUIManager>.Instance.TextDisp(334,"17","3","Left");
		}
		if(OldTextNo == 334){
			Singleton<NGUIManager>.Instance.TextDisp(335,"17","4","Right");
		}
		if(OldTextNo == 335){
			Singleton<NGUIManager>.Instance.TextDisp(336,"17","4","Left");
		}
		if(OldTextNo == 336){
			Singleton<NGUIManager>.Instance.TextDisp(337,"17","4","Right");
		}
		if(OldTextNo == 337){
			Singleton<NGUIManager>.Instance.TextDisp(338,"17","4","Left");
		}
		if(OldTextNo == 338){
			AudioController.Play("BAD");
			StartCoroutine(GhostDisp());
		}
		// Text 297 comes from the dummy arrow in StageArrow. Swapping the real bottom button for
		// the dummy makes the next tap go through StageArrow again.
		if(OldTextNo == 297){
			toolB.BottomBtn.collider2D.enabled = false;
			DummyBottomBtn.collider2D.enabled = true;
		}
		// Choice "2" ends here. The first piece reappears only if it was never picked up.
		if(OldTextNo == 348){
			toolB.BottomBtn.collider2D.enabled = false;
			DummyBottomBtn.collider2D.enabled = true;
			//Item
			if(PlayerPrefs.GetString("newspaper1",string.Empty) == string.Empty){
				Item[0].SetActive(true);
			}
			// The phone appears only if the combined item is already in the box, which is what
			// lets PhoneUp start the true path.
			for(int i = 0;i<toolT.SpriteName.Length;i++){
				if(toolT.SpriteName[i] != string.Empty && toolT.SpriteName[i] == "itembox_paper"){
					Phone.SetActive(true);
				}
			}
		}
		// Choice "0" path: 339 leads to 340, then 341. When 341 closes, the camera animation, the
		// typed bad narration and the music fade all start together.
		if(OldTextNo == 339){
			Singleton<NGUIManager>.Instance.TextDisp(340,2,"None");
		}
		if(OldTextNo == 340){
			Singleton<NGUIManager>.Instance.TextDisp(341,1,"1");
			toolB.Chara[1].gameObject.SetActive(false);
		}
		if(OldTextNo == 341){
			toolB.BottomBtn.SetActive(false);
			toolB.TextCloseBtn.SetActive(false);
			CameraMove.Play();
			StartCoroutine(BadResult1(0));
			StartCoroutine(AudioStop());
		}
		
		// Choice "1" path: 342, 343, 344. Character 0 is lit and character 1 darkened for the
		// exchange. When 344 closes, badresult is set to "1" and result image 1 is shown.
		if(OldTextNo == 342){
			Singleton<NGUIManager>.Instance.TextDisp(343,2,"None");
			toolB.Chara[0].gameObject.SetActive(true);
			toolB.CharaFace[0].color = toolB.White;
			toolB.Chara[0].color = toolB.White;
			toolB.Chara[1].gameObject.SetActive(true);
			toolB.CharaFace[1].color = toolB.Black;
			toolB.Chara[1].color = toolB.Black;
		}
		if(OldTextNo == 343){
			Singleton<NGUIManager>.Instance.TextDisp(344,"17","14","Right");
		}
		if(OldTextNo == 344){
			toolB.BottomBtn.SetActive(false);
			badresult = "1";
			StartCoroutine(ResultAnime(1));
		}
		// Texts 345 to 347 follow ResultAnime(1) on both bad paths. When 347 closes, the bottom
		// buttons are removed before the fade so the ending cannot be skipped.
		if(OldTextNo == 345){
			Singleton<NGUIManager>.Instance.TextDisp(346,2,"None");
			toolB.NameWindow[1].gameObject.SetActive(true);
			toolB.NameWindow[2].gameObject.SetActive(false);
		}
		if(OldTextNo == 346){
			Singleton<NGUIManager>.Instance.TextDisp(347,2,"None");
			toolB.NameWindow[1].gameObject.SetActive(true);
			toolB.NameWindow[2].gameObject.SetActive(false);
		}
		if(OldTextNo == 347){
			toolB.BottomBtn.SetActive(false);
			toolB.TextCloseBtn.SetActive(false);
			StartCoroutine(AudioStop());
			if(badresult == "1"){
				StartCoroutine(BadResult(1));
			}else{
				StartCoroutine(BadResult(2));
			}
		}
		// Text 349 comes from picking up the first piece. Its chain 350–352 ends by setting
		// badresult to "2" and showing result image 1.
		if(OldTextNo == 349){
			Singleton<NGUIManager>.Instance.TextDisp(350,2,"None");
			YumiGhostText();
		}
		if(OldTextNo == 350){
			Singleton<NGUIManager>.Instance.TextDisp(351,"17","1","Right");
		}
		if(OldTextNo == 351){
			Singleton<NGUIManager>.Instance.TextDisp(352,2,"None");
			toolB.Chara[0].gameObject.SetActive(true);
			toolB.CharaFace[0].color = toolB.White;
			toolB.Chara[0].color = toolB.White;
			toolB.Chara[1].gameObject.SetActive(true);
			toolB.CharaFace[1].color = toolB.Black;
			toolB.Chara[1].color = toolB.Black;
		}
		if(OldTextNo == 352){
			toolB.BottomBtn.SetActive(false);
			badresult = "2";
			StartCoroutine(ResultAnime(1));
		}
		// True path: 354 leads through 355 to 359. When 359 closes, the phone rings and
		// ResultAnime(2) shows result image 2.
		if(OldTextNo == 354){
			Singleton<NGUIManager>.Instance.TextDisp(355,2,"None");
			YumiGhostText();
		}
		if(OldTextNo == 355){
			Singleton<NGUIManager>.Instance.TextDisp(356,1,"4");
		}
		if(OldTextNo == 356){
			Singleton<NGUIManager>.Instance.TextDisp(357,2,"None");
			YumiGhostText();
		}
		if(OldTextNo == 356){
			Singleton<NGUIManager>.Instance.TextDisp(357,2,"None");
			YumiGhostText();
		}
		if(OldTextNo == 357){
			Singleton<NGUIManager>.Instance.TextDisp(358,0,"15");
		}
		if(OldTextNo == 358){
			StartCoroutine(GhostUnDisp());
			Singleton<NGUIManager>.Instance.TextDisp(359,1,"2");
		}
		if(OldTextNo == 359){
			AudioController.Play("手机来电");
			toolB.BottomBtn.SetActive(false);
			StartCoroutine(ResultAnime(2));
		}
		if(OldTextNo == 360){
			Singleton<NGUIManager>.Instance.TextDisp(361,0,"1");
			toolB.Chara[0].gameObject.SetActive(false);
		}
		if(OldTextNo == 361){
			Singleton<NGUIManager>.Instance.TextDisp(362,0,"1");
			toolB.Chara[0].gameObject.SetActive(false);
		}
		// Clears the scene and disables every button before YumiUnDisp fades result image 2, so
		// nothing can be tapped during the ending.
		if(OldTextNo == 362){
			RainBg[0].gameObject.SetActive(false);
			RainBg[1].color = new Color(1,1,1,1f);
			Item[0].SetActive(false);
			Phone.SetActive(false);
			DummyBottomBtn.collider2D.enabled = false;
			toolB.BottomBtn.SetActive(false);
			StartCoroutine(YumiUnDisp());
		}
		// Text 363 comes from YumiUnDisp. Character 0 starts here at 0.8 alpha, the value
		// YumiUnDisp1 fades down from.
		if(OldTextNo == 363){
			Singleton<NGUIManager>.Instance.TextDisp(364,"6","15","Right");
			toolB.Chara[0].color = new Color(1,1,1,.8f);
			toolB.NameWindow[0].SetActive(false);
			toolB.TextCloseBtn.SetActive(false);
			StartCoroutine(YumiUnDisp1());
		}
		if(OldTextNo == 364){
			Singleton<NGUIManager>.Instance.TextDisp(365,1,"1");
			toolB.Chara[1].gameObject.SetActive(false);
		}
		
	}
	
	IEnumerator YumiUnDisp(){
		// diff is measured from level load time. The loop runs one frame past the interval, and
		// Lerp clamps t to 1, so the final alpha is exactly 0. For example, at diff 1.5 of 3 the
		// alpha is 0.5.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 3f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha =  Mathf.Lerp(1, 0, diff / interval);
			ResultBg[2].color = new Color(1,1,1,alpha);
			yield return null;
		}
		Singleton<NGUIManager>.Instance.TextDisp(363,0,"6");
		toolB.Chara[0].color = new Color(1,1,1,.8f);
	}
	
	IEnumerator YumiUnDisp1(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 2f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha =  Mathf.Lerp(0.8f, 0, diff / interval);
			toolB.Chara[0].color = new Color(1,1,1,alpha);
			yield return null;
		}
		
		// FeadBG is reset to transparent so FeadIn1 has something to fade from.
		FeadBG.color = new Color(1,1,1,0);
		yield return StartCoroutine(FeadIn1());
		StartCoroutine(TrueResult1(0));
	}
	
	/// <summary>
	/// Timing per entry: 0.12 s, then 0.12 s per character, then 1 s. For example, 10 characters
	/// take 0.12 + 1.2 + 1 = 2.32 s. Entry 5 waits 2 s more first.
	/// </summary>
	IEnumerator TrueResult1(int no){
		TrueText1.text = string.Empty;
		if(no == 5){yield return new WaitForSeconds(2f);}
		yield return new WaitForSeconds(.12f);
		int Num = TrueTextstring[no].Length;
		int Length = 0;
		while (Length < Num) {
			Length++;
			// The last entry waits twice as long per character (0.24 s) and is written to
			// TrueText2, which is why TrueText1 keeps showing the previous line.
			if(no != TrueTextstring.Length-1){
				TrueText1.text = TrueTextstring[no].Substring(0,Length);
			}else{
				yield return new WaitForSeconds(.12f);
				TrueText2.text = TrueTextstring[no].Substring(0,Length);
			}
			yield return new WaitForSeconds(.12f);
		}
		yield return new WaitForSeconds(1f);
		// After the last entry the black fade and title screen follow; otherwise the coroutine
		// starts itself again for the next entry.
		if(no == TrueTextstring.Length-1){
			StartCoroutine(ClearResult());
		}else{
			StopCoroutine(TrueResult1(no));
			no++;
			StartCoroutine(TrueResult1(no));
		}
	}
	
	/// <summary>
	/// Shows character 0 at full colour with face "chara1_face17". It is used by texts 349, 354 and
	/// 356.
	/// </summary>
	void YumiGhostText(){
		    toolB.Chara[0].gameObject.SetActive(true);
			toolB.CharaFace[0].color = toolB.White;
			toolB.CharaFace[0].spriteName = "chara1_face17";
			toolB.Chara[0].color = toolB.White;
	}
	
	public override void StageArrow(string vectol){
		// base runs first so normal arrow movement still happens before the stage-specific checks.
		base.StageArrow(vectol);
		if(vectol == "GoBtn12"  && FirstRoofTop == string.Empty){
			FirstRoofTop = "end";
			StartCoroutine(FirstRoofTopVanish());
		}
		if(vectol == "DummyBottomBtn"){
			// The dummy disables its own collider so it cannot retrigger while text 297 is
			// showing; closing 297 re-enables it in TextUnDisp.
			DummyBottomBtn.collider2D.enabled = false;
			Singleton<NGUIManager>.Instance.TextDisp(297,1,"9");
		}
	}
	
	IEnumerator FeadInBlack(){
		FeadBG1.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 3f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha =  Mathf.Lerp(0,1f, diff / interval);
			FeadBG1.SetColor(alpha);
			yield return null;
		}
	}
	
	/// <summary>
	/// Waits for the black overlay to finish, then puts FeadBG behind it as opaque black before
	/// hiding the overlay, so the screen stays black. The true-ending sprites, label and buttons
	/// then fade in over 3 s.
	/// </summary>
	IEnumerator ClearResult(){
		yield return StartCoroutine(FeadInBlack());
		TrueText1.text = string.Empty;
		TrueText2.text = string.Empty;
		FeadBG.color = new Color(0,0,0,1f);
		FeadBG1.SetActive(false);
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 3f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha =  Mathf.Lerp(0, 1, diff / interval);
			for(int i = 0;i < True.Length;i++){
				True[i].color = new Color(1,1,1,alpha);
			}
			TrueText.color = new Color(1,1,1,alpha);
			for(int i = 0;i < UIButttons.Length;i++){
				UIButttons[i].color = new Color(1,1,1,alpha);
			}
			yield return null;
		}
		for(int i = 0;i < UIButttons.Length;i++){
			UIButttons[i].collider2D.enabled = true;
		}
		// TitleBG moves only from "bad" to "true"; an empty value stays empty here.
		if(PlayerPrefs.GetString("TitleBG",string.Empty) == "bad"){
			PlayerPrefs.SetString("TitleBG","true");
		}
	}
	
	public void AnimationEnd(){
		
	}
	
	/// <summary>
	/// no 0 fades the screen first and shows the label; no 1 only clears the label. Each character
	/// takes 0.05 s. After entry 1 the label is hidden and BadResult(0) runs without another fade,
	/// because the screen is already covered.
	/// </summary>
	IEnumerator BadResult1(int no){
		if(no == 0){
			yield return StartCoroutine(FeadIn1());
			BadText.gameObject.SetActive(true);
		}else{
			BadText.text = string.Empty;
		}
		yield return new WaitForSeconds(.05f);
		int Num = BadTextstring[no].Length;
		int Length = 0;
		while (Length < Num) {
			Length++;
			BadText.text = BadTextstring[no].Substring(0,Length);
			yield return new WaitForSeconds(.05f);
		}
		if(no == 0){
			yield return new WaitForSeconds(1f);
			StopCoroutine(BadResult1(0));
			StartCoroutine(BadResult1(1));
		}else if(no == 1){
			yield return new WaitForSeconds(1f);
			BadText.gameObject.SetActive(false);
			StartCoroutine(BadResult(0));
		}
	}
	
	IEnumerator BadResult(int No){
		// The fade is skipped for No 0 because BadResult1 already faded the screen.
		if(No != 0){yield return StartCoroutine(FeadIn1());}
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 2f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha =  Mathf.Lerp(0, 1, diff / interval);
			Bad[No].color = new Color(1,1,1,alpha);
			for(int i = 0;i < UIButttons.Length;i++){
				UIButttons[i].color = new Color(1,1,1,alpha);
			}
			yield return null;
		}
		for(int i = 0;i < UIButttons.Length;i++){
			UIButttons[i].collider2D.enabled = true;
		}
		// Only an empty TitleBG becomes "bad", so an existing "true" is never lowered.
		if(PlayerPrefs.GetString("TitleBG",string.Empty) == string.Empty){
			PlayerPrefs.SetString("TitleBG","bad");
		}
	}
	
	/// <summary>
	/// The bottom button is hidden during the 1.5 s fade-in. Once the ghost is fully visible, its
	/// collider, the bottom button and the dummy are turned back on.
	/// </summary>
	IEnumerator GhostDisp(){
		toolB.BottomBtn.SetActive(false);
		toolB.BottomBtn.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			MyExtention.SetColor(this.Ghost,Mathf.Lerp(0,1, diff / interval));
			yield return null;
		}
		Ghost.collider2D.enabled = true;
		toolB.BottomBtn.SetActive(true);
		DummyBottomBtn.collider2D.enabled = true;
	}
	
	IEnumerator GhostUnDisp(){
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			MyExtention.SetColor(this.Ghost,Mathf.Lerp(1,0, diff / interval));
			yield return null;
		}
		// Turned off after the fade so the invisible ghost cannot be tapped.
		Ghost.collider2D.enabled = false;
	}
	
	IEnumerator FirstRoofTopVanish(){
		// Item-box taps are disabled for the whole intro sequence.
		for(int i = 0;i<toolT.UseItemBox.Length;i++){
			toolT.UseItemBox[i].collider2D.enabled = false;
		}
		yield return new WaitForSeconds(.25f);
		toolB.BottomBtn.SetActive(false);
		yield return new WaitForSeconds(.2f);
		
		Singleton<NGUIManager>.Instance.TextDisp(324,1,"1");
		bool btnhide1 = false;
		bool btnhide2 = false;
		if(PlayerPrefs.GetString("newspaper1",string.Empty) == "get"){
			 btnhide1 = true;
		}
		for(int i = 0;i<toolT.SpriteName.Length;i++){
			if(toolT.SpriteName[i] != string.Empty && toolT.SpriteName[i] == "itembox_paper"){
				btnhide2 = true;
			}
		}
		// Option two is greyed out and disabled when the first piece is saved but the combined
		// item is missing, tinted red when the combined item is present, and left as it is
		// otherwise.
		if(btnhide1 && !btnhide2){
			st11Choice2.color = new Color(.2f,.2f,.2f,1);
			st11Choice2.collider2D.enabled = false;
		}
		if(btnhide2){
			st11Choice2.color = new Color(1,.2f,.2f,1);
		}
	}
	
	public override void GimmicItemUse(string ItemBoxName){
				
	}
	
	public override void GimmicItemDisp(string Name){
		if(st11Choice.activeSelf){
			st11Choice.SetActive(false);
		}
	}
	
	/// <summary>
	/// Text 0 with "None" clears the dialogue. The character, name window, close button and dummy
	/// collider are hidden so only the choice can be tapped.
	/// </summary>
	void GhostTap(){
		AudioController.Play("按键\r");
		Singleton<NGUIManager>.Instance.TextDisp(0,0,"None");
		Ghost.collider2D.enabled = false;
		toolB.Chara[0].gameObject.SetActive(false);
		toolB.NameWindow[0].gameObject.SetActive(false);
		toolB.TextCloseBtn.SetActive(false);
		st11Choice.SetActive(true);
		DummyBottomBtn.collider2D.enabled = false;
	}
	/// <summary>
	/// Called with "0", "1" or "2": "0" shows result image 0 and then text 339, "1" starts text
	/// 342, and "2" starts text 348. Any other value only hides the choice.
	/// </summary>
	public void GhostCommandChoice(string no){
		AudioController.Play("按键\r");
		st11Choice.SetActive(false);
		DummyBottomBtn.collider2D.enabled = false;
		if(no == "0"){
			StartCoroutine(ResultAnime(0));
		}
		if(no == "1"){
			Singleton<NGUIManager>.Instance.TextDisp(342,"17","4","Right");
		}
		if(no == "2"){
			Singleton<NGUIManager>.Instance.TextDisp(348,1,"4");
		}
	}
	
	/// <summary>
	/// Lowers the BGM category from 1 to 0 over 1 s and stops "BAD". The volume is then set back to
	/// 1 so tracks played later are not silent.
	/// </summary>
	IEnumerator AudioStop(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;
		while (diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float vol =  Mathf.Lerp(1, 0, diff / interval);
			AudioController.GetCategory("BGM").Volume = vol;
			yield return null;
		}
		AudioController.Stop("BAD");
		AudioController.GetCategory("BGM").Volume = 1f;
	} 
	
	/// <summary>
	/// Fades in, shows result image no, hides the item bar, waits 0.5 s and fades out. Only then
	/// does the text for that branch start, so the dialogue appears over the new image.
	/// </summary>
	IEnumerator ResultAnime(int no){
		yield return StartCoroutine(FeadIn1());
		ResultBg[no].gameObject.SetActive(true);
		toolT.gameObject.SetActive(false);
		yield return new WaitForSeconds(.5f);
		yield return StartCoroutine(FeadOut1());
		if(no == 0){
			Singleton<NGUIManager>.Instance.TextDisp(339,1,"1");
			toolB.Chara[1].gameObject.SetActive(false);
		}
		if(no == 1){
			Singleton<NGUIManager>.Instance.TextDisp(345,2,"None");
					//Namae Display
					toolB.NameWindow[1].gameObject.SetActive(true);
					toolB.NameWindow[2].gameObject.SetActive(false);
		}
		// The ringtone started when text 359 closed is stopped here and replaced by the answer
		// sound and the "TRUE" music.
		if(no == 2){
			AudioController.Stop("手机来电");
			AudioController.Play("接电话\r");
			AudioController.Play("TRUE");
			Singleton<NGUIManager>.Instance.TextDisp(360,0,"1");
			toolB.Chara[0].gameObject.SetActive(false);
		}
	}
}
