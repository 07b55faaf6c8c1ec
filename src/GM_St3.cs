/*
 * Runs a tutorial stage that starts with the flashlight in the item box. Picking up Item0 gives a
 * battery, and closing texts 21 and 22 enables item box 0 and the first tutorial arrow. Displaying
 * the flashlight moves on to the second arrow, and tapping the light with the battery selected
 * uses the battery up. From then on the light toggles Light[2] and LightUseFlg, and tapping the
 * ghost with the light on and the flashlight selected sends it Vanish. BigGhostAnime leads to
 * texts 29, 30 and 31, whose closing starts ClearFead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

public class GM_St3 : GM_Base
{
	public Animation[] TutoArrow;
	[SerializeField]private GameObject RightDummyBtn;
	[SerializeField]private GameObject[] Item;
	[SerializeField]private GameObject Ghost;
	[SerializeField]private GameObject Smile;
	[SerializeField]private Transform[] GhostTrans;
	[SerializeField]private UI2DSprite BigGhost;
	[SerializeField]private UI2DSprite BigGhostSmile;
	
	[SerializeField]private Light spot_light;
	
	/// <summary>
	/// Once set by GhostEnd, the right arrow no longer swaps to the dummy button.
	/// </summary>
	public bool GhostEndFlg;
	private int GhostApproachCnt;
	private bool GameOver;
	/// <summary>
	/// Set once the battery is used and never cleared; it picks which light object LightTap
	/// toggles.
	/// </summary>
	private bool batteryuse;
	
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
		stage_group.GetGimmicEvent("Ghost").DownEvent = GhostTap;
		toolT.FirstItemGet("itembox_flashlight");
	}
	//カットインのアニメーションが終わったら呼ばれる
	public override void CutinAnimeEnd()
	{

	
	}
	//テキストを閉じる直前
	public override void TextUnDisp(int OldTextNo)
	{
		if(OldTextNo == 8 && GameOver == true)
		{
			toolB.RightBtn.SetActive(false);
			StartCoroutine(GameOverAnime());
		}
		if(OldTextNo == 21)
		{
			NGUIManager.Instance.TextDisp(22);
		}
		if(OldTextNo == 22)
		{
			
			NGUIManager.Instance.TextDisp(23);
			// Item box 0 is locked when the battery is picked up and unlocked here, together with
			// the first tutorial arrow.
			toolT.UseItemBox[0].collider2D.enabled = true;

			TutoRialStart(0);
		}
		if(OldTextNo == 29)
		{
			NGUIManager.Instance.TextDisp(30,0,"3");
		}
		if(OldTextNo == 30)
		{
			NGUIManager.Instance.TextDisp(31,0,"3");
		}
		if(OldTextNo == 31)
		{
			toolB.GoBtn1.SetActive(false);
			toolB.GoBtn3.SetActive(false);
			toolB.GoBtn11.SetActive(false);
			StartCoroutine(ClearFead());
		}

	}
	/////////////////////////////////////////////////////////////////////////

	public override void StageArrow(string vectol)
	{
		base.StageArrow(vectol);
		if(vectol == "RightBtn")
		{
			if(GhostEndFlg == false)
			{
				toolB.RightBtn.collider2D.enabled = false;
				RightDummyBtn.collider2D.enabled = true;
			}
			if(Ghost.activeSelf)
			{
				if(GhostApproachCnt != GhostTrans.Length-1)
				{

					// The ghost is parented to the step's transform and placed at its origin, with
					// a fixed scale rather than the step's own scale.
					Ghost.transform.parent = GhostTrans[GhostApproachCnt];
					Ghost.transform.localPosition = Vector3.zero;
					Ghost.transform.localScale = new Vector3(2.85f,7.52f,1.0f);
					// The spot light is moved to the smile's position after the ghost has moved,
					// with z set to -2.
					Vector3 pos = Smile.transform.position;
					pos.z = -2.0f;
					spot_light.transform.position = pos;
					GhostApproachCnt ++;
				}
				else{
					Ghost.transform.parent = GhostTrans[GhostApproachCnt];
					Ghost.transform.localPosition = Vector3.zero;
					Ghost.transform.localScale = new Vector3(2.85f,7.52f,1.0f);
					Smile.renderer.enabled = true;
					Singleton<NGUIManager>.Instance.TextDisp(8,0,"4");
					GameOver = true;
				}
			}
		}
		
		if(vectol == "LeftBtn")
		{
			toolB.RightBtn.collider2D.enabled = true;
			RightDummyBtn.collider2D.enabled = false;
		}
		if(vectol == "RightDummyBtn")
		{
			AudioController.Play("按键\r");
			NGUIManager.Instance.TextDisp(12,0,"9");
		}
	}
	private void TutoRialStart(int no)
	{
		TutoArrow[no].gameObject.SetActive(true);
		TutoArrow[no].Play();
	}

	public override void LightTap()
	{

		bool batteryget = false;
			for(int i= 0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "itembox_battery")
				{
					batteryget = true;
				}
			}
		}
		// Using the battery returns before any light toggles; it removes the battery, sets
		// batteryuse, opens text 26 and unlocks the text close button locked by GimmicItemDisp.
		if(batteryget == true)
		{
			toolT.ItemDelete("itembox_battery");
			batteryuse = true;
			NGUIManager.Instance.TextDisp(26);
			toolB.TextCloseBtn.collider2D.enabled = true;
			return;
		}
		if(batteryget == false)
		{
			// With the battery in, the light switches between Light[0] and Light[2] and records
			// the state in LightUseFlg, which GhostTap needs; without it, turning off shows
			// Light[1] and opens text 20.
			if(batteryuse == true)
			{
				AudioController.Play("手电筒开关\r\r\r");
				if(Light[0].activeSelf == true)
				{
					Light[0].SetActive(false);
					Light[2].SetActive(true);
					LightUseFlg = true;
				}
				else
				{
					Light[0].SetActive(true);
					Light[2].SetActive(false);
					LightUseFlg = false;
				}
			}
			else
			{
				AudioController.Play("手电筒开关\r\r\r");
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
		}

	}

	
	//ギミックアイテムを置いたらここにくるよ
	public override void GimmicItemUse(string ItemBoxName)
	{
		if(ItemBoxName == "itembox_battery")
		{
			// Only a battery use while arrow 1 shows ends that tutorial step, hiding the arrow and
			// opening text 25.
			if(TutoArrow[1].gameObject.activeSelf == true)
			{
				TutoArrow[1].gameObject.SetActive(false);
				TutoArrow[1].Stop();
				NGUIManager.Instance.TextDisp(25);
			}
		}
	}
	//ギミックが明るるってしたら呼ばれる
	public override void GimmicItemDisp(string Name)
	{
		if(Name == "itembox_flashlight")
		{
			// Runs only while arrow 0 shows: it enables item box 1, swaps to arrow 1, opens text
			// 24 and locks the text close button until the battery is used.
			if(TutoArrow[0].gameObject.activeSelf == true)
			{
				toolT.UseItemBox[1].collider2D.enabled = true;
				TutoArrow[0].gameObject.SetActive(false);
				TutoArrow[0].Stop();

				TutoRialStart(1);
				NGUIManager.Instance.TextDisp(24);
				toolB.TextCloseBtn.collider2D.enabled = false;
			}
		}
	}

	private void ItemGet0()
	{
		Item[0].SetActive(false);
		toolT.ItemGet("itembox_battery");
		NGUIManager.Instance.TextDisp(21);

		// Both item boxes are locked here; closing text 22 unlocks box 0, and the flashlight step
		// unlocks box 1.
		toolT.UseItemBox[0].collider2D.enabled = false;
		toolT.UseItemBox[1].collider2D.enabled = false;
	}
	//お化けタッチするとここに来る
	private void GhostTap()
	{
		bool firstget = false;
		for(int i= 0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "itembox_flashlight")
				{
					firstget = true;
				}
			}
		}
		// Needs both the light on and the flashlight selected; the ghost then gets Vanish, text 27
		// opens and the close button is locked and hidden.
		if(LightUseFlg == true && firstget == true)
		{
			spot_light.enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp(27,0,"9");
			Ghost.SendMessage("Vanish");
			toolT.UseItemBox[0].collider2D.enabled = false;
			toolB.TextCloseBtn.collider2D.enabled = false;
			toolB.TextCloseBtn.SetActive(false);
		}
	}

	private void GhostEnd()
	{
		// Restores the real right arrow, unlocks item box 0 and the close button, and sets
		// GhostEndFlg so StageArrow stops swapping arrows.
		Singleton<NGUIManager>.Instance.TextDisp(28,0,"3");
		toolT.UseItemBox[0].collider2D.enabled = true;
		toolB.TextCloseBtn.collider2D.enabled = true;
		toolB.RightBtn.collider2D.enabled = true;
		RightDummyBtn.collider2D.enabled = false;
		GhostEndFlg = true;

	}
	private void BigGhostDisp()
	{
		BigGhost.gameObject.SetActive(true);
		StartCoroutine(BigGhostAnime());
	}
	private IEnumerator BigGhostAnime()
	{
		yield return new WaitForSeconds(2.0f);
		// After a two-second wait, fades both sprites from alpha 0.7 to 0 over one second; at diff
		// 0.5 alpha is 0.35, and Lerp clamps so the last pass gives 0.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;	// フィアドに掛かる時間(秒)を指定.
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0.7f, 0f,diff/interval);
			BigGhost.color = new Color(1.0f,1.0f,1.0f,alpha);
			BigGhostSmile.color = new Color(1.0f,1.0f,1.0f,alpha);
			yield return null;
		}
		yield return null;
		toolB.GoBtn1.SetActive(false);
		toolB.GoBtn3.SetActive(false);
		toolB.GoBtn11.SetActive(false);
		// Waits for the fade-out run on toolB before opening text 29, which leads through 30 and
		// 31 to ClearFead.
		yield return toolB.StartCoroutine (FeadOut());
		Singleton<NGUIManager>.Instance.TextDisp(29,0,"3");
	}

}
