/*
 * Runs a stage as a chain of texts and taps: Start binds the item pickups and the ghost to tap
 * events, and TextUnDisp reacts to each closed text number by opening the next text or starting an
 * effect. Once the ghost is active, each right-arrow press moves it one step along GhostTrans. At
 * the last step its smile shows, text 8 opens and GameOver is set, so closing text 8 runs
 * GameOverAnime. Turning the light off leads through text 20 to ClearFead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

public class GM_St2 : GM_Base
{
	/// <summary>
	/// Lets only the first curtain tap open text 13, whose closing activates the ghost.
	/// </summary>
	private bool CutatinFirstTap;

	[SerializeField]private GameObject RightDummyBtn;
	[SerializeField]private GameObject[] Item;
	[SerializeField]private GameObject Ghost;
	[SerializeField]private SpriteRenderer Smile;
	[SerializeField]private Transform[] GhostTrans;
	/// <summary>
	/// Next GhostTrans index; it stops at the last index, so later right presses keep the ghost
	/// there.
	/// </summary>
	private int GhostApproachCnt;
	/// <summary>
	/// Set when text 12 closes; each later left-arrow press then activates the ghost.
	/// </summary>
	private bool GhostDisp;
	private bool GameOver;

	/////////////////////////////////////////////////////////////////////////
	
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
		stage_group.GetGimmicEvent("Ghost").DownEvent = GhostTap;
		Ghost.SetActive(false);
		// The third light can't be tapped until the flashlight is displayed in GimmicItemDisp.
		Light[2].collider2D.enabled = false;
	}
	//カットインのアニメーションが終わったら呼ばれる、テキスト表示させています
	public override void CutinAnimeEnd()
	{
		NGUIManager.Instance.TextDisp(10,0,"8");
	}
	//黒幕がタップされたら
	public override void BG0CurtainTap()
	{
		base.BG0CurtainTap();
		if(CutatinFirstTap == false)
		{
			NGUIManager.Instance.TextDisp(13,0,"11");
		CutatinFirstTap = true;
		}
	}
	//テキストを閉じる直前
	public override void TextUnDisp(int OldTextNo)
	{
		if(OldTextNo == 8 && GameOver == true)
		{
			toolB.RightBtn.SetActive(false);
			StartCoroutine(GameOverAnime());
		}
		if(OldTextNo == 10){
			NGUIManager.Instance.TextDisp(11,0,"8");
		}
		if(OldTextNo == 12)
		{
			GhostDisp = true;
		}
		if(OldTextNo == 13)
		{
			Ghost.SetActive(true);
		}
		if(OldTextNo == 181)
		{
			NGUIManager.Instance.TextDisp(182,0,"3");

		}
		if(OldTextNo == 182)
		{
			NGUIManager.Instance.TextDisp(16,0,"4");
		}
		if(OldTextNo == 20)
		{
			toolB.LeftBtn.SetActive(false);
			toolB.RightBtn.SetActive(false);
			StartCoroutine(ClearFead());
		}
		
	}
	/////////////////////////////////////////////////////////////////////////
	
	private IEnumerator TextDisp(int no)
	{
		// Waits one frame so the text opens after StageArrow has returned.
		yield return null;
		if(no == 0)
		{
			NGUIManager.Instance.TextDisp(19,0,"7");
		}
		else
		{
			NGUIManager.Instance.TextDisp(8,0,"4");
		}
	}
	//ステージの矢印をタップしたらここにくるよ
	public override void StageArrow(string vectol)
	{
		base.StageArrow(vectol);
		if(vectol == "RightBtn")
		{
			// Swaps the real right arrow for a dummy whose tap opens text 12; the left arrow swaps
			// them back.
			toolB.RightBtn.collider2D.enabled = false;
			RightDummyBtn.collider2D.enabled = true;
			if(Ghost.activeSelf)
			{
				// True only on the first approach, since the counter rises below; it reveals the
				// flashlight pickup and opens text 19.
				if(GhostApproachCnt == 0)
				{
					Item[0].collider2D.enabled = true;
					Item[0].GetComponent<SpriteRenderer>().enabled = true;
					StartCoroutine(TextDisp(0));
				}
				// With three entries, the first two presses move the ghost to entries 0 and 1 and
				// raise the counter to 2; the third reaches the last entry and ends in game over.
				if(GhostApproachCnt != GhostTrans.Length-1)
				{
					Ghost.transform.position = GhostTrans[GhostApproachCnt].position;
					Ghost.transform.localScale = GhostTrans[GhostApproachCnt].localScale;
					GhostApproachCnt ++;
				}
				else{
					Ghost.transform.position = GhostTrans[GhostApproachCnt].position;
					Ghost.transform.localScale = GhostTrans[GhostApproachCnt].localScale;
					Smile.enabled = true;
					StartCoroutine(TextDisp(1));
					GameOver = true;
				}
			}
		}

		if(vectol == "LeftBtn")
		{
			toolB.RightBtn.collider2D.enabled = true;
			RightDummyBtn.collider2D.enabled = false;
			if(GhostDisp == true)
			{
				Ghost.SetActive(true);
			}

		}
		if(vectol == "RightDummyBtn")
		{
			AudioController.Play("按键\r");
			NGUIManager.Instance.TextDisp(12,0,"9");
		}
	}
	public override void LightTap()
	{
		AudioController.Play("手电筒开关\r\r\r");
		// Turning the light off opens text 20, whose closing hides both arrows and starts the
		// clear fade.
		if(Light[0].activeSelf == true)
		{
			Light[0].SetActive(false);
			Light[1].SetActive(true);
			NGUIManager.Instance.TextDisp(20,0,"3");
		}
		else
		{
			Light[0].SetActive(true);
			Light[1].SetActive(false);
		}
	}
	private void ItemGet0()
	{
		Item[0].SetActive(false);
		toolT.ItemGet("itembox_flashlight");
		NGUIManager.Instance.TextDisp(17);
	}
	private void ItemGet1()
	{
		Item[1].SetActive(false);
		toolT.ItemGet("itembox_class-diary_up");
		NGUIManager.Instance.TextDisp(14);
	}

	public override void GimmicItemDisp(string Name)
	{
		if(Name == "itembox_flashlight")
		{
			NGUIManager.Instance.TextDisp(18,0,"2");
			if(Light[2].collider2D.enabled == false)
			{
				Light[2].collider2D.enabled = true;
			}
		}
	}
	private void GhostTap()
	{
		// If the selected item is the diary, the ghost tap opens text 181, which chains to 182 and
		// then 16, and removes the diary from the item box.
		for(int i= 0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "itembox_class-diary_up")
				{
					AudioController.Play("书掉了\r");
					NGUIManager.Instance.TextDisp(181,0,"4");
					toolT.ItemDelete("itembox_class-diary_up");
				}
			}
		}

	}
}
