/*
 * Runs one stage's scripted scenes and its canvas puzzle. Start wires tap handlers and sets the
 * starting screen. TextUnDisp then chains dialogue: the number passed in picks the next TextDisp
 * call or coroutine, so each text's close drives the next step. Coroutines fade the ghost and the
 * canvas sprites by alpha and turn colliders on or off between steps. One-shot string markers,
 * PosterTextFlg, GameOver and the Solvecnt/SolveString pair carry state across these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GM_St8 : GM_Base {

	/// <summary>
	/// Its collider is switched on in place of BottomBtn's during some scenes, so that a bottom tap
	/// reaches the "DummyBottomBtn" branch of StageArrow instead of the normal button.
	/// </summary>
	[SerializeField] GameObject DummyBottomBtn;
	
	/// <summary>
	/// Empty until the first visit triggers its scene, then set to a non-empty value so the vanish
	/// coroutine starts only once.
	/// </summary>
	string First1Corridor=string.Empty;
	string FirstArtRoom=string.Empty;

	[SerializeField] GameObject[] Item;

	[SerializeField] SpriteRenderer ArtRoomGhost;

	/// <summary>
	/// Set when text 235 closes. When text 8 then closes, TextUnDisp sees it and starts
	/// GameOverAnime.
	/// </summary>
	bool GameOver;

	public bool GameClear=false;


	[SerializeField] GameObject Poster;

	[SerializeField] SpriteRenderer[] Dirt;
	[SerializeField] SpriteRenderer CanvasDirt;
	[SerializeField] SpriteRenderer CanvasClean;
	[SerializeField] SpriteRenderer[] CanvasObj;
	/// <summary>
	/// Blocks PosterUp from reopening text 219 until TextUnDisp clears it after 219 closes.
	/// </summary>
	bool PosterTextFlg;

	/// <summary>
	/// Each accepted item is written to SolveString[Solvecnt] and the count then grows by one. At 3
	/// the whole sequence is compared with AnswerString position by position, so the order of use
	/// counts, not just the set of items.
	/// </summary>
	int Solvecnt=0;
	string[] SolveString=new string[] { string.Empty, string.Empty, string.Empty };
	string[] AnswerString=new string[] { "itembox_turpentine_up", "itembox_knife_up", "itembox_cloth_up"};

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start() {
		base.Start();

		stage_group.GetGimmicEvent("Item0").DownEvent=ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent=ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent=ItemGet2;
		stage_group.GetGimmicEvent("DummyCanvas").DownEvent=DummyCanvasUp;
		stage_group.GetGimmicEvent("Canvas0").DownEvent=Canvas0Up;
		stage_group.GetGimmicEvent("Canvas1").DownEvent=Canvas1Up;
		stage_group.GetGimmicEvent("Poster").DownEvent=PosterUp;

		gimmic_group.GetGimmicEvent("CanvasDirt").DownEvent=CanvasDirtTap;

		// Sets the stage state before the move, so the move begins from state 1.
		toolB.StageState=1;
		toolB.StageMove(0);

		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);

		Curtain_Close.SetActive(false);
		Curtain_Open.SetActive(true);
		Curtain_Open1.SetActive(true);

		toolT.FirstItemGet("itembox_flashlight");
		// Stays off until text 190 closes, so the first item box can't be used during the opening
		// dialogue.
		toolT.UseItemBox[0].collider2D.enabled=false;
	}

	public override void CutinAnimeEnd()
	{
		NGUIManager.Instance.TextDisp(186,1,"1");
	}

	/// <summary>
	/// Each branch compares the closed text's number and starts the next text or action. Numbers
	/// with no branch, such as 220 or 229–234, end their chain here.
	/// </summary>
	public override void TextUnDisp(int OldTextNo)
	{
		if(OldTextNo== 8)
		{
			if(GameOver)
			{
				StartCoroutine(GameOverAnime());
			}
		}
		if(OldTextNo==186)
		{
			NGUIManager.Instance.TextDisp(187, "1", "1", "Left");
		}
		if(OldTextNo==187)
		{
			NGUIManager.Instance.TextDisp(188, "8", "1", "Left");
		}
		if(OldTextNo==188)
		{
			NGUIManager.Instance.TextDisp(189, "8", "12", "Right");
		}
		if(OldTextNo==189)
		{
			NGUIManager.Instance.TextDisp(190, "10", "12", "Left");
		}
		if(OldTextNo==190)
		{
			toolT.UseItemBox[0].collider2D.enabled=true;
		}
		if(OldTextNo==191)
		{
			NGUIManager.Instance.TextDisp(192, "11", "7", "Right");
		}
		if(OldTextNo==192)
		{
			NGUIManager.Instance.TextDisp(193, "7", "7", "Left");
		}
		if(OldTextNo==193)
		{
			NGUIManager.Instance.TextDisp(194, "7", "7", "Right");
		}
		if(OldTextNo==194)
		{
			NGUIManager.Instance.TextDisp(195, "7", "7", "Left");
		}
		if(OldTextNo==195)
		{
			NGUIManager.Instance.TextDisp(196, "7", "7", "Right");
		}
		if(OldTextNo==196)
		{
			for(int i=0; i<toolT.UseItemBox.Length; i++)
			{
				toolT.UseItemBox[i].collider2D.enabled=true;
			}
		}
		if(OldTextNo==197)
		{
			NGUIManager.Instance.TextDisp(198, "5", "5", "Left");
		}
		if(OldTextNo==198)
		{
			NGUIManager.Instance.TextDisp(199, "5", "12", "Right");
			// Swaps the real bottom button's collider for the dummy's. The next bottom tap then
			// shows text 210 through StageArrow, and BottomBtn's collider returns when text 218
			// closes.
			toolB.BottomBtn.collider2D.enabled=false;
			DummyBottomBtn.collider2D.enabled=true;
		}
		if(OldTextNo==199)
		{
			for(int i=0; i<toolT.UseItemBox.Length; i++)
			{
				toolT.UseItemBox[i].collider2D.enabled=true;
			}
		}
		if(OldTextNo==200)
		{
			NGUIManager.Instance.TextDisp(201, "3", "7", "Left");
		}
		if(OldTextNo==201)
		{
			NGUIManager.Instance.TextDisp(202, 2, "None");
		}
		if(OldTextNo==202)
		{
			NGUIManager.Instance.TextDisp(203, "9", "7", "Left");
		}
		if(OldTextNo==203)
		{
			NGUIManager.Instance.TextDisp(204, 2, "None");
		}
		if(OldTextNo==204)
		{
			NGUIManager.Instance.TextDisp(205, "9", "7", "Right");
		}
		if(OldTextNo==205)
		{
			NGUIManager.Instance.TextDisp(206, "7", "7", "Left");
		}
		if(OldTextNo==206)
		{
			NGUIManager.Instance.TextDisp(207, "7", "7", "Right");
		}
		if(OldTextNo==207)
		{
			NGUIManager.Instance.TextDisp(208, 2, "None");
		}
		if(OldTextNo==208)
		{
			NGUIManager.Instance.TextDisp(209, "7", "3", "Right");
		}
		if(OldTextNo==209)
		{
			StartCoroutine(DoorOpen());
		}
		if(OldTextNo==210)
		{
			NGUIManager.Instance.TextDisp(211, "8", "4", "Left");
		}
		if(OldTextNo==211)
		{
			DummyBottomBtn.collider2D.enabled=true;
		}
		if(OldTextNo==212)
		{
			NGUIManager.Instance.TextDisp(213, "11", "12", "Right");
		}
		if(OldTextNo==213)
		{
			NGUIManager.Instance.TextDisp(214, "11", "12", "Right");
		}
		if(OldTextNo==214)
		{
			NGUIManager.Instance.TextDisp(215, "13", "12", "Left");
		}
		if(OldTextNo==215)
		{
			NGUIManager.Instance.TextDisp(216, "13", "11", "Right");
		}
		if(OldTextNo==216)
		{
			NGUIManager.Instance.TextDisp(217, "1", "11", "Left");
		}
		if(OldTextNo==217)
		{
			NGUIManager.Instance.TextDisp(218, "1", "1", "Right");
		}
		if(OldTextNo==218)
		{
			// Ends the 210–218 chain. The ghost fades out with no follow-up text, and the poster,
			// the first item and every item box become tappable again.
			StartCoroutine(ArtRoomGhostUnDisp(0));
			toolB.BottomBtn.collider2D.enabled=true;
			Poster.collider2D.enabled=true;
			Item[0].collider2D.enabled=true;
			toolT.UseItemBox[0].collider2D.enabled=true;
			for(int i=0; i<toolT.UseItemBox.Length; i++)
			{
				toolT.UseItemBox[i].collider2D.enabled=true;
			}
		}
		if(OldTextNo==219)
		{
			// SendMessage invokes ButtonDown on the poster's components, and the Chara[0] object
			// is hidden while text 220 shows.
			Poster.SendMessage("ButtonDown");
			NGUIManager.Instance.TextDisp(220, 0, "12");
			toolB.Chara[0].gameObject.SetActive(false);
			PosterTextFlg=false;
		}
		if(OldTextNo==221)
		{
			// Triggers the second canvas's own ButtonDown before text 222. When that text closes,
			// the ghost fades in with no=2, which leads to text 223.
			CanvasObj[1].gameObject.SendMessage("ButtonDown");
			NGUIManager.Instance.TextDisp(222, "6", "1", "Left");
		}
		if(OldTextNo==222)
		{
			NGUIManager.Instance.GimmicUnDisp();
			StartCoroutine(ArtRoomGhostDisp(2));
		}
		if(OldTextNo==223)
		{
			NGUIManager.Instance.TextDisp(224, 0, "6");
		}
		if(OldTextNo==224)
		{
			NGUIManager.Instance.TextDisp(225, 2, "None");
		}
		if(OldTextNo==225)
		{
			NGUIManager.Instance.TextDisp(226, 0, "11");
		}
		if(OldTextNo==226)
		{
			StartCoroutine(ArtRoomGhostUnDisp(1));
		}
		if(OldTextNo==227)
		{
			NGUIManager.Instance.TextDisp(228, "11", "5", "Left");
		}
		if(OldTextNo==228)
		{
			//ゲームクリア
			toolB.BottomBtn.SetActive(false);

			StartCoroutine(ClearFead());
		}
		if(OldTextNo==235)
		{
			NGUIManager.Instance.TextDisp(8, 0, "4");
			GameOver=true;
		}
	}

	/// <summary>
	/// Hides the bottom button, then waits 0.3 s on each side of the sound before text 212
	/// continues the chain through 218.
	/// </summary>
	IEnumerator DoorOpen()
	{
		toolB.BottomBtn.SetActive(false);

		yield return new WaitForSeconds(0.3f);
		AudioController.Play("关门\r\r\r");
		yield return new WaitForSeconds(0.3f);

		NGUIManager.Instance.TextDisp(212, "11", "4", "Left");
	}

	IEnumerator GhostDispwait()
	{
		yield return null;
		NGUIManager.Instance.TextDisp(157, "11", "11", "Left");
	}

	IEnumerator GhostDispwait2()
	{
		yield return new WaitForSeconds(0.5f);
		NGUIManager.Instance.TextDisp(172, 1, "11");
	}

	/// <summary>
	/// Runs from the first left move in stage state 3. After short delays it hides the bottom and
	/// go buttons, shows text 191 and locks every item box until text 196 closes.
	/// </summary>
	IEnumerator First1CorridorVanish()
	{
		yield return new WaitForSeconds(0.25f);

		toolB.BottomBtn.SetActive(false);
		toolB.GoBtn5.SetActive(false);
		toolB.GoBtn6.SetActive(false);
		toolB.GoBtn8.SetActive(false);
		toolB.GoBtn9.SetActive(false);
		toolB.GoBtn10.SetActive(false);

		yield return new WaitForSeconds(0.2f);

		NGUIManager.Instance.TextDisp(191, 0, "11");

		for(int i=0; i<toolT.UseItemBox.Length; i++)
		{
			toolT.UseItemBox[i].collider2D.enabled=false;
		}
	}

	/// <summary>
	/// Runs on the first GoBtn9 press. It locks item boxes around text 197, and they are freed
	/// again when text 199 closes.
	/// </summary>
	IEnumerator FirstArtRoomVanish()
	{
		yield return new WaitForSeconds(0.21f);
		toolB.BottomBtn.SetActive(false);
		toolT.UseItemBox[0].collider2D.enabled=false;
		
		yield return new WaitForSeconds(0.2f);
		
		NGUIManager.Instance.TextDisp(197, 1, "5");
		
		for(int i=0; i<toolT.UseItemBox.Length; i++)
		{
			toolT.UseItemBox[i].collider2D.enabled=false;
		}
	}

	/// <summary>
	/// The base handling runs first, and the stage-specific branches follow for the same button
	/// string.
	/// </summary>
	public override void StageArrow(string vectol)
	{
		base.StageArrow(vectol);

		if(vectol == "LeftBtn")
		{
			// Only the first left move made in state 3 counts. Later ones find First1Corridor set
			// and skip.
			if(toolB.StageState == 3)
			{
				if(First1Corridor == string.Empty)
				{
					First1Corridor = "end";
					StartCoroutine(First1CorridorVanish());
				}
			}
		}
		if(vectol=="GoBtn9")
		{
			if(FirstArtRoom == string.Empty)
			{
				FirstArtRoom = "first";
				StartCoroutine(FirstArtRoomVanish());
			}
		}
		if(vectol=="DummyBottomBtn")
		{
			AudioController.Play("按键\r");
			DummyBottomBtn.collider2D.enabled=false;
			NGUIManager.Instance.TextDisp(210, 1, "4");
		}
	}

	/// <summary>
	/// Fades the ghost's alpha from 0 to 0.7 over 0.5 s. For example, at 0.25 s the alpha is 0.35.
	/// Lerp clamps its t, so the last frame, when diff has just passed 0.5, sets exactly 0.7. After
	/// a further 0.5 s, no picks the follow-up: 0 opens the second canvas and text 200, 1 leads to
	/// text 235 and the game-over path, and 2 shows text 223.
	/// </summary>
	IEnumerator ArtRoomGhostDisp(int no)
	{
		toolB.BottomBtn.SetActive(false);
		// The bottom button is hidden but its collider is re-enabled, and the dummy's collider is
		// turned off, which undoes the swap made when text 198 closed.
		toolB.BottomBtn.collider2D.enabled=true;
		DummyBottomBtn.collider2D.enabled=false;

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 0.7f, diff/interval);

			ArtRoomGhost.color = new Color(1f, 1f, 1f, alpha);

			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		if(no==0)
		{
			CanvasObj[1].gameObject.collider2D.enabled=true;
			NGUIManager.Instance.TextDisp(200, 1, "7");

			for(int i=0; i<toolT.UseItemBox.Length; i++)
			{
				toolT.UseItemBox[i].collider2D.enabled=false;
			}
		}
		if(no==1)
		{
			NGUIManager.Instance.TextDisp(235, 2, "None");
		}
		if(no==2)
		{
			NGUIManager.Instance.TextDisp(223, 2, "None");
		}
	}

	/// <summary>
	/// Fades from 0.7 to 0 over 2 s, so at 1 s the alpha is 0.35. The ghost's collider goes off
	/// before the fade. Only no==1 hides the bottom button and then shows text 227, whose chain
	/// ends at 228 and ClearFead.
	/// </summary>
	IEnumerator ArtRoomGhostUnDisp(int no)
	{
		if(no==1)
		{
			toolB.BottomBtn.SetActive(false);
		}

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 2.0f;
		ArtRoomGhost.gameObject.collider2D.enabled=false;

		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.7f, 0f, diff/interval);
			
			ArtRoomGhost.color = new Color(1f, 1f, 1f, alpha);
			
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);

		if(no==1)
		{
			NGUIManager.Instance.TextDisp(227, 1, "5");
		}
	}

	/// <summary>
	/// Disables the first canvas's collider so the fade-in with no=0 can start only once from this
	/// tap.
	/// </summary>
	void DummyCanvasUp()
	{
		AudioController.Play("按键\r");
		CanvasObj[0].gameObject.collider2D.enabled=false;
		StartCoroutine(ArtRoomGhostDisp(0));
	}

	void Canvas0Up()
	{
	}

	void Canvas1Up()
	{
	}

	void PosterUp()
	{
		if(!PosterTextFlg)
		{
			NGUIManager.Instance.TextDisp(219, 1, "5");
			toolB.Chara[1].gameObject.SetActive(false);
			PosterTextFlg=true;
		}
	}

	/// <summary>
	/// Accepts only the three puzzle items. If several pushed item boxes hold one of them, the last
	/// match in index order is the one used and removed.
	/// </summary>
	void CanvasDirtTap()
	{
		bool flg=false;
		string name=string.Empty;
		for(int i=0; i<toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i]=="itembox_turpentine_up" || toolT.SpriteName[i]=="itembox_cloth_up" || toolT.SpriteName[i]=="itembox_knife_up")
				{
					flg=true;
					name=toolT.SpriteName[i];
				}
			}
		}
		if(flg)
		{
			SolveString[Solvecnt]=name;
			toolT.ItemDelete(name);
			if(name=="itembox_turpentine_up")
			{
				NGUIManager.Instance.TextDisp(232);
			}
			if(name=="itembox_cloth_up")
			{
				NGUIManager.Instance.TextDisp(233);
			}
			if(name=="itembox_knife_up")
			{
				NGUIManager.Instance.TextDisp(234);
			}
			Solvecnt++;
			// Example: using turpentine, then knife, then cloth matches AnswerString in every
			// position, so cnt is 3 and the clean path runs. Using cloth, knife, turpentine
			// matches only index 1, so cnt is 1 and the failure path runs.
			if(Solvecnt==SolveString.Length)
			{
				int cnt=0;
				for(int i=0; i<SolveString.Length; i++)
				{
					if(SolveString[i]==AnswerString[i])
					{
						cnt++;
					}
				}
				AudioController.Play("打开书");
				if(cnt==SolveString.Length)
				{
					StartCoroutine(CnapasChange(true));
				}else{

					StartCoroutine(CnapasChange(false));
				}
			}
		}
	}

	/// <summary>
	/// Locks the first item box, the dirt collider and the text close button. On success, Dirt[0]
	/// fades out over 1 s, one frame passes, then CanvasClean fades in over 1 s. On failure,
	/// Dirt[1] fades in.
	/// </summary>
	IEnumerator CnapasChange(bool flg)
	{
		toolT.UseItemBox[0].collider2D.enabled=false;

		CanvasDirt.collider2D.enabled=false;
		toolB.TextCloseBtn.SetActive(false);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;

		if(flg)
		{
			while(diff <= interval)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(1f, 0f, diff/interval);
				
				Dirt[0].color = new Color(1f, 1f, 1f, alpha);
				
				yield return null;
			}
			yield return null;

			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			while(diff <= interval)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(0f, 1f, diff/interval);
				
				CanvasClean.color = new Color(1f, 1f, 1f, alpha);
				
				yield return null;
			}
			// After the swap the clean canvas becomes tappable, CanvasObj[1] is deactivated and
			// CanvasObj[2]'s renderer is shown before text 221.
			CanvasClean.collider2D.enabled=true;
			CanvasObj[1].SetActive(false);
			CanvasObj[2].enabled=true;

			NGUIManager.Instance.TextDisp(221, 1, "1");
		}else{

			while(diff <= interval)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(0f, 1f, diff/interval);
				
				Dirt[1].color = new Color(1f, 1f, 1f, alpha);
				
				yield return null;
			}
			yield return new WaitForSeconds(2f);
			

			NGUIManager.Instance.TextUnDisp();
			CanvasObj[1].SendMessage("ButtonDown");
			NGUIManager.Instance.GimmicUnDisp();

			// Yielding on StartCoroutine makes this coroutine wait until the ghost fade-in with
			// no=1 has finished and shown text 235.
			yield return StartCoroutine(ArtRoomGhostDisp(1));
		}
	}

	/// <summary>
	/// Each item handler hides its pickup object, adds the matching puzzle item used by
	/// CanvasDirtTap and shows its own text.
	/// </summary>
	void ItemGet0()
	{
		Item[0].SetActive(false);
		toolT.ItemGet("itembox_turpentine_up");
		NGUIManager.Instance.TextDisp(229);
	}

	void ItemGet1()
	{
		Item[1].SetActive(false);
		toolT.ItemGet("itembox_cloth_up");
		NGUIManager.Instance.TextDisp(230);
	}

	void ItemGet2()
	{
		Item[2].SetActive(false);
		toolT.ItemGet("itembox_knife_up");
		NGUIManager.Instance.TextDisp(231);
	}

	public override void GimmicItemUse(string ItemBoxName)
	{
	}

	public override void GimmicItemDisp(string Name)
	{
	}
}
