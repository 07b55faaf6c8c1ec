/*
 * Runs a direction puzzle stage. Start binds the pickups, the mark and the two cards to tap
 * events, moves the view with StageMove(0) and StageState 2, hides the go buttons and gives the
 * flashlight with its item box locked. Closing texts 32 through 47 plays a scripted run of texts,
 * and closing 48 unlocks item box 0. StageArrowQ collects six directions and compares them in
 * order with AnswerString. A full match runs CelarDisp, whose text 55 chains through 62 to
 * ClearFead, and any mismatch resets the input and runs MarkDisp.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

public class GM_St4 : GM_Base
{
	[SerializeField]private GameObject[] Item;
	[SerializeField]private GameObject MarkObj;

	/// <summary>
	/// Count of directions entered so far and the next SolveString slot; reset to 0 after a wrong
	/// answer.
	/// </summary>
	public int ClearCnt;
	public bool GameClear;

	/// <summary>
	/// Expected direction for each of the six inputs, checked by position.
	/// </summary>
	private string[] AnswerString = new string[6]{"R","R","L","R","L","L",}; 
	private string[] SolveString = new string[6]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty}; 

	
	public override void Awake()
	{
		base.Awake();
	}
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Mark").DownEvent = MarkUp;
		gimmic_item_group.GetGimmicEvent("CardRed").DownEvent = CardTap0;
		gimmic_item_group.GetGimmicEvent("CardBlue").DownEvent = CardTap1;
		toolB.StageState = 2;
		toolB.StageMove(0);
		toolB.GoBtn1.SetActive(false);
		toolB.GoBtn3.SetActive(false);
		toolB.GoBtn11.SetActive(false);
		toolT.FirstItemGet("itembox_flashlight");
		toolT.UseItemBox[0].collider2D.enabled = false;
	}
	//カットインのアニメーションが終わったら呼ばれる、テキスト表示させています
	public override void CutinAnimeEnd()
	{
		NGUIManager.Instance.TextDisp(32,0,"2");
	
	}
	//黒幕がタップされたら
	public override void BG0CurtainTap()
	{
		base.BG0CurtainTap();

	}
	//テキストを閉じる直前
	public override void TextUnDisp(int OldTextNo)
	{

		// The chain from 32 to 48 is linear: each closed text opens the next number.
		if(OldTextNo == 32)
		{
			NGUIManager.Instance.TextDisp(33,0,"7");
		}
		if(OldTextNo == 33)
		{
			NGUIManager.Instance.TextDisp(34,"7","7","Right");
		}
		if(OldTextNo == 34)
		{
			NGUIManager.Instance.TextDisp(35,"10","10","Left");
		}
		if(OldTextNo == 35)
		{
			NGUIManager.Instance.TextDisp(36,"1","10","Left");
		}
		if(OldTextNo == 36)
		{
			NGUIManager.Instance.TextDisp(37,"1","1","Right");
		}
		if(OldTextNo == 37)
		{
			NGUIManager.Instance.TextDisp(38,"1","1","Left");
		}
		if(OldTextNo == 38)
		{
			NGUIManager.Instance.TextDisp(39,"1","1","Right");
		}
		if(OldTextNo == 39)
		{
			NGUIManager.Instance.TextDisp(40,"6","1","Left");
		}
		if(OldTextNo == 40)
		{
			NGUIManager.Instance.TextDisp(41,"2","1","Left");
		}
		if(OldTextNo == 41)
		{
			NGUIManager.Instance.TextDisp(42,"2","3","Right");
		}
		if(OldTextNo == 42)
		{
			NGUIManager.Instance.TextDisp(43,"2","3","Right");
		}
		if(OldTextNo == 43)
		{
			NGUIManager.Instance.TextDisp(44,"5","3","Left");
		}
		if(OldTextNo == 44)
		{
			NGUIManager.Instance.TextDisp(45,"5","10","Right");
		}
		if(OldTextNo == 45)
		{
			NGUIManager.Instance.TextDisp(46,"10","10","Left");
		}
		if(OldTextNo == 46)
		{
			NGUIManager.Instance.TextDisp(47,"10","10","Right");
		}
		if(OldTextNo == 47)
		{
			NGUIManager.Instance.TextDisp(48,"6","10","Left");
		}
		if(OldTextNo == 48)
		{
			// Item box 0, locked in Start, is unlocked only after the chain ends at text 48.
			toolT.UseItemBox[0].collider2D.enabled = true;
		}
		if(OldTextNo == 55)
		{
			NGUIManager.Instance.TextDisp(56,"3","3","Left");
		}
		if(OldTextNo == 56)
		{
			NGUIManager.Instance.TextDisp(57,"3","2","Right");
		}
		if(OldTextNo == 57)
		{
			NGUIManager.Instance.TextDisp(58,"3","2","Left");
		}
		if(OldTextNo == 58)
		{
			NGUIManager.Instance.TextDisp(59,"2","2","Left");
		}
		if(OldTextNo == 59)
		{
			NGUIManager.Instance.TextDisp(60,"2","3","Right");
		}
		if(OldTextNo == 60)
		{
			NGUIManager.Instance.TextDisp(61,"2","3","Left");
		}
		if(OldTextNo == 61)
		{
			NGUIManager.Instance.TextDisp(62,"2","10","Right");
		}
		if(OldTextNo == 62)
		{
			// Text 62 ends the clear chain; the stage buttons are hidden again before ClearFead
			// starts.
			toolB.BottomBtn.SetActive(false);
			toolB.GoBtn5.SetActive(false);
			toolB.GoBtn6.SetActive(false);
			toolB.GoBtn8.SetActive(false);
			toolB.GoBtn9.SetActive(false);
			toolB.GoBtn10.SetActive(false);
			StartCoroutine(ClearFead());
		}
	}
	/////////////////////////////////////////////////////////////////////////

	//ステージの矢印をタップしたらここにくるよ
	public void StageArrowQ(string vectol)
	{
		// The first input hides the mark and both pickups; MarkDisp shows them again after a wrong
		// answer.
		if(MarkObj.renderer.enabled == true)
		{
			MarkObj.renderer.enabled = false;
			MarkObj.collider2D.enabled = false;
			Item[0].renderer.enabled = false;
			Item[0].collider2D.enabled = false;
			Item[1].renderer.enabled = false;
			Item[1].collider2D.enabled = false;
		}
		SolveString[ClearCnt] = vectol;
		ClearCnt++;
		// Example: inputs R, R, L, R, L, R match five positions, so CorrectCnt is 5, not 6, and
		// the input is reset; R, R, L, R, L, L match all six and clear the stage.
		if(ClearCnt == SolveString.Length)
		{
			int CorrectCnt = 0;
			for(int i = 0;i < SolveString.Length;i++)
			{
				if(SolveString[i] == AnswerString[i])
				{
					CorrectCnt ++;
				}
			}

			if(SolveString.Length == CorrectCnt)
			{
				GameClear = true;
				StartCoroutine(CelarDisp());
			}
			else
			{
				for(int i = 0;i < SolveString.Length;i++)
				{
					SolveString[i] = string.Empty;
				}
				ClearCnt = 0;
				StartCoroutine(MarkDisp());

			}
		}
	}
	private IEnumerator CelarDisp()
	{
		// Moves to the view set by StageMove(3) with StageState 4, hides its buttons, then opens
		// text 55 and locks every item box.
		yield return new WaitForSeconds(0.25f);
		toolB.StageState = 4;
		toolB.StageMove(3);
		toolB.BottomBtn.SetActive(false);
		toolB.GoBtn5.SetActive(false);
		toolB.GoBtn6.SetActive(false);
		toolB.GoBtn8.SetActive(false);
		toolB.GoBtn9.SetActive(false);
		toolB.GoBtn10.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		NGUIManager.Instance.TextDisp(55,1,"3");
		for(int i =0;i< toolT.UseItemBox.Length;i++)
		{
			toolT.UseItemBox[i].collider2D.enabled = false;
		}
		
		
	}
	private IEnumerator MarkDisp()
	{
		yield return new WaitForSeconds(0.2f);


		// Restores the mark and pickups, hides the left and right arrows, then opens text 54.
		MarkObj.renderer.enabled = true;
		MarkObj.collider2D.enabled = true;
		Item[0].renderer.enabled = true;
		Item[0].collider2D.enabled = true;
		Item[1].renderer.enabled = true;
		Item[1].collider2D.enabled = true;
		yield return new WaitForSeconds(0.1f);
		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		NGUIManager.Instance.TextDisp(54,0,"3");
		
		
	}

	public override void StageArrow(string vectol)
	{
		base.StageArrow(vectol);
	
	}
	private void ItemGet0()
	{
		// Each pickup hides its object, adds its card to the item box and opens its own text, 49
		// or 50.
		Item[0].SetActive(false);
		toolT.ItemGet("itembox_card_red_up");
		NGUIManager.Instance.TextDisp(49);
	}
	private void ItemGet1()
	{
		Item[1].SetActive(false);
		toolT.ItemGet("itembox_card_blue_up");
		NGUIManager.Instance.TextDisp(50);
	}
	private void MarkUp()
	{
		NGUIManager.Instance.TextDisp(53,0,"11");
	}
	private void CardTap0()
	{
		// Tapping a card in the gimmick item group opens its own text, 51 for red and 52 for blue.
		NGUIManager.Instance.TextDisp(51,0,"11");
	}
	private void CardTap1()
	{
		NGUIManager.Instance.TextDisp(52,0,"11");
	}


	//ギミックアイテムを置いたらここにくるよ
	public override void GimmicItemUse(string ItemBoxName)
	{

	}
	//ギミックが明るるってしたら呼ばれる
	public override void GimmicItemDisp(string Name)
	{
	}


}
