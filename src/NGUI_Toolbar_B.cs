/*
 * Drives the bottom toolbar. It moves between the 13 room backgrounds and shows only the swipe and
 * jump arrows that the current room allows. It also runs a fade that blocks clicks while the room
 * changes, and shows dialogue one character at a time in the system, character or ghost label.
 * StageArrow picks the next room and updates StageState, then either swaps the backgrounds at once
 * through StageMove or through FeadIn, which darkens, calls StageMove and then starts FeadOut.
 * StageArrowChange is the single place that decides which arrows each room shows. The gimmick,
 * item and text views hide the arrows, and their close methods call StageArrowChange to bring them
 * back.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

// BottomBarを動かす
public class NGUI_Toolbar_B : MonoBehaviour {
	
	private NGUI_Text NGUI_text;
	
	/// <summary>
	/// Allocated in Awake but never filled; the backgrounds actually live in stagebg_list.
	/// </summary>
	private GameObject[] StageBG;		// BottomBarから動かす背景のオブジェクト
	private Vector3[] StageBGPos;		// 背景のオブジェクトの座標
	private Vector3 TempCenterPos;	// 背景のオブジェクト用一時座標

	// 攻略ボタン
	public GameObject LeftBtn;
	public GameObject RightBtn;
	public GameObject BottomBtn;
	public GameObject GoBtn1;
	public GameObject GoBtn3;
	public GameObject GoBtn5;
	public GameObject GoBtn6;
	public GameObject GoBtn8;
	public GameObject GoBtn9;
	public GameObject GoBtn10;
	public GameObject GoBtn11;
	public GameObject GoBtn12;

	// フェードイン
	private UISprite FeadBG;				// フェード用
	private GameObject FeadCollider;	// フェード用

	// ギミック画面から戻る
	public GameObject UpCloseBtn;
	
	// アイテム操作画面から戻る
	public GameObject UpItemCloseBtn;
	
	// 文章から戻る
	public GameObject TextCloseBtn;

	// 部屋の名前
	public UISprite RoomName;

	// チャラ会話
	public UILabel Text;

	// ゴースト会話
	public UILabel GhostText;

	// システム会話
	public UILabel SystemText;

	// 会話エリア関連
	public UISprite[] NameWindow;	// キャラ枠
	public UILabel[] NameText;	// キャラ名
	public UI2DSprite[] Chara;		// キャラ画像
	public UISprite[] CharaFace;	// キャラ表情

	// 現在居る部屋
	public int StageState;

	// 過去の文章番号
	public int OldTextNo;

	// 過去の文章種別
	public string TextType = string.Empty;

	// 文章表示
	public bool TextBeeline;

	/// <summary>
	/// White is full brightness for the speaker; Black is a 0.2 grey that dims the character who is
	/// not speaking.
	/// </summary>
	public Color White = new Color(1f,1f,1f,1f);
	public Color Black = new Color(0.2f,0.2f,0.2f,1f);

	/// <summary>
	/// One entry per room, indexed by room number 0–12, so StageState and prevstage index straight
	/// into it.
	/// </summary>
	private List<StageBg> stagebg_list = new List<StageBg>();

	private void Awake()
	{
		// 台詞取得用
		NGUI_text = GameObject.Find("UI Root").GetComponent<NGUI_Text>();

		// The room count of 13 is fixed here, in the tag loop below and in stagebg_list's valid
		// indices.
		StageBG = new GameObject[13];
		StageBGPos = new Vector3[13];
		for(int i=0; i<13; i++)
		{
			// Each room's background must carry the tag "BG0" … "BG12"; index i becomes room i.
			GameObject bgobj = GameObject.FindGameObjectWithTag("BG"+i);
			stagebg_list.Add(new StageBg(bgobj));
		}

		// 中央の時が一番手前に来る(大きい)画面
		TempCenterPos = stagebg_list[0].Position;

		// フェード
		FeadCollider = GameObject.FindGameObjectWithTag("FeadCollider");				// フェードイン時のクリックできない判定
		FeadBG = GameObject.FindGameObjectWithTag("FeadBG").GetComponent<UISprite>();	// フェードイン時の暗くする背景

		// ツールバーの位置を設定に合わせる
		gameObject.GetComponent<UIAnchor>().pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos", 0);
	}

	/// <summary>
	/// The fade overlay starts hidden; FeadIn turns it on and FeadOut turns it off again.
	/// </summary>
	void Start()
	{
		FeadCollider.SetActive(false);
		FeadBG.SetActive(false);
	}

	#region スワイプにより画面移動
	// 現在の部屋をスワイプ先に合わせて移動させる
	public void StageArrow(string vectol)
	{
		// The target room defaults to 0, so any direction with no rule for the current room sends
		// the player to room 0. Each branch first reports the direction to GM_Base, then sets
		// StageState, because StageMove reads StageState as the destination.
		int PrevStageState = StageState;
		int NowStageState = 0;

		// 右スワイプなら現在の部屋から時計回りで1部屋進む
		if(vectol == "RightBtn")
		{
			// Going right from room 0 goes to room 1 and from room 11 to room 12, and from rooms 1
			// and 3 it goes to room 2. Only the move from room 0 swaps instantly through
			// StageMove; the others go through the fade.
			Singleton<GM_Base>.Instance.StageArrow(vectol);

			// 各操作種別毎にルールが必要
			if(PrevStageState == 0)
			{
				// Room 0 to room 1 goes without a fade through StageMove below.
				NowStageState = 1;
			}
			else if(PrevStageState == 1)
			{
				NowStageState = 2;

				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));

				return;
			}
			else if(PrevStageState == 3)
			{
				NowStageState = 2;

				// ステージ4では部屋3の左右操作が決まっている
				if(Application.loadedLevelName.Substring(2) == "4")
				{
					// In stage 4 before the game is cleared, the player stays in room 3 and GM_St4
					// handles the move. For example, scene "st4" gives Substring(2) == "4".
					// StageMove then re-centres room 3's own background.
					GM_St4 gim = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GM_St4>();
					if(!gim.GameClear)
					{
						NowStageState = 3;

						// 所定の場所に移動するようにする
						gim.StageArrowQ("R");
					}
					else
					{
						// クリアしたんでこれより先は無いよ
						Debug.Log("Clear");
					}
				}
				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));

				return;
			}
			else if(PrevStageState == 11)
			{
				NowStageState = 12;

				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));

				return;
			}

			// NowStageState == 13 == 0
			if(NowStageState == 13)
			{
				NowStageState = 0;
			}

			StageState = NowStageState;
			StageMove(PrevStageState);
		}
		// 左スワイプなら現在の部屋から反時計回りで1部屋戻る
		else if(vectol == "LeftBtn")
		{
			// Going left: 1→0 and 7→6 swap instantly; 2→1, 3→4 and 11→2 fade. Room 3 in stage 4
			// follows the same uncleared rule as the right swipe.
			Singleton<GM_Base>.Instance.StageArrow(vectol);

			// 各操作種別毎にルールが必要
			if(PrevStageState == 1)
			{
				NowStageState = 0;
			}
			else if(PrevStageState == 2)
			{
				NowStageState = 1;

				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));

				return;
			}
			else if(PrevStageState == 3)
			{
				NowStageState = 4;

				// ステージ4では部屋3の左右操作が決まっている
				if(Application.loadedLevelName.Substring(2) == "4")
				{
					GM_St4 gim = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GM_St4>();
					if(!gim.GameClear)
					{
						NowStageState = 3;

						// 所定の場所に移動するようにする
						gim.StageArrowQ("L");
					}
				}
				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));
				
				return;
			}
			else if(PrevStageState == 7)
			{
				NowStageState = 6;
			}
			else if(PrevStageState == 11)
			{
				NowStageState = 2;

				StageState = NowStageState;
				StartCoroutine(FeadIn(PrevStageState));

				return;
			}

			// NowStageState = -1
			if(NowStageState == -1)
			{
				NowStageState = 12;
			}

			StageState = NowStageState;
			StageMove(PrevStageState);
		}
		// 下スワイプなら一つ前の部屋に戻る
		else if(vectol == "BottomBtn")
		{
			// The down arrow steps back from a sub-room to its parent, for example 5, 6, 8, 9 and
			// 10 all return to 4 and 12 returns to 11. This move always fades.
			Singleton<GM_Base>.Instance.StageArrow(vectol);

			// 各操作種別毎にルールが必要
			if(PrevStageState == 3)
			{
				NowStageState = 2;
			}
			else if(PrevStageState == 4)
			{
				NowStageState = 3;
			}
			else if(PrevStageState == 5)
			{
				NowStageState = 4;
			}
			else if(PrevStageState == 6)
			{
				NowStageState = 4;
			}
			else if(PrevStageState == 7)
			{
				NowStageState = 6;
			}
			else if(PrevStageState == 8)
			{
				NowStageState = 4;
			}
			else if(PrevStageState == 9)
			{
				NowStageState = 4;
			}
			else if(PrevStageState == 10)
			{
				NowStageState = 4;
			}
			else if(PrevStageState == 12)
			{
				NowStageState = 11;
			}

			StageState = NowStageState;
			StartCoroutine(FeadIn(PrevStageState));
		}
		// ゴーボタンを押した時はそのボタンまで移動する
		else if(vectol.Length >= 5 && vectol.Substring(0,5) == "GoBtn")
		{
			Singleton<GM_Base>.Instance.StageArrow(vectol);

			// The room number is the text after "GoBtn"; for example "GoBtn11" goes to room 11.
			NowStageState = int.Parse(vectol.Substring(5));
			StageState = NowStageState;
			StartCoroutine(FeadIn(PrevStageState));
		}
	}

	// 現在の部屋をスワイプ先の座標に移動させる
	// StageState=現在変数PrevStageState=1つ前の部屋
	public void StageMove(int prevstage)
	{
		// Needs StageState already set to the destination; the room-name sprite becomes, for
		// example, "name4" for room 4.
		RoomName.spriteName = "name" + StageState;	// スワイプ先の部屋名にする
		
		// 左右下矢印(スワイプ矢印)を消す
		if(LeftBtn.activeSelf){ LeftBtn.SetActive(false);}
		if(RightBtn.activeSelf){ RightBtn.SetActive(false);}
		if(BottomBtn.activeSelf){ BottomBtn.SetActive(false);}

		// ゴー矢印を消す
		if(GoBtn1.activeSelf){ GoBtn1.SetActive(false);}
		if(GoBtn3.activeSelf){ GoBtn3.SetActive(false);}
		if(GoBtn5.activeSelf){ GoBtn5.SetActive(false);}
		if(GoBtn6.activeSelf){ GoBtn6.SetActive(false);}
		if(GoBtn8.activeSelf){ GoBtn8.SetActive(false);}
		if(GoBtn9.activeSelf){ GoBtn9.SetActive(false);}
		if(GoBtn10.activeSelf){ GoBtn10.SetActive(false);}
		if(GoBtn11.activeSelf){ GoBtn11.SetActive(false);}
		if(GoBtn12.activeSelf){ GoBtn12.SetActive(false);}

		// 出せる左右下矢印を出す
		StageArrowChange();

		// Swaps positions: the room being left moves to where the destination's background was,
		// and the destination moves to the centre captured in Awake from room 0. For example, from
		// 0 to 1, BG0 takes BG1's spot and BG1 goes to the centre.
		stagebg_list[prevstage].Position = stagebg_list[StageState].Position;
		stagebg_list[StageState].Position = TempCenterPos;
	}

	// 左右下矢印を出す
	public void StageArrowChange()
	{
		// Only turns buttons on, never off, so a caller must hide the arrows first, as StageMove,
		// GimmicDisp and TextDispInit do. Any room outside 0–12 shows no arrows.
		switch(StageState)
		{
			// 最初の部屋
			case 0:
				if(!RightBtn.activeSelf){ RightBtn.SetActive(true);}
				
				break;

			// 写真だけ見る部屋
			case 1:
				if(!RightBtn.activeSelf){ RightBtn.SetActive(true);}
				if(!LeftBtn.activeSelf){ LeftBtn.SetActive(true);}
				
				break;

			// マップ部屋
			case 2:
				if(!GoBtn1.activeSelf){ GoBtn1.SetActive(true);}
				if(!GoBtn3.activeSelf){ GoBtn3.SetActive(true);}
				if(!GoBtn11.activeSelf){ GoBtn11.SetActive(true);}
				
				break;

			// 色が変わる部屋
			case 3:
				if(!RightBtn.activeSelf){ RightBtn.SetActive(true);}
				if(!LeftBtn.activeSelf){ LeftBtn.SetActive(true);}
				
				break;

			// 冷蔵庫とか
			case 4:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				if(!GoBtn5.activeSelf){ GoBtn5.SetActive(true);}
				if(!GoBtn6.activeSelf){ GoBtn6.SetActive(true);}
				if(!GoBtn8.activeSelf){ GoBtn8.SetActive(true);}
				if(!GoBtn9.activeSelf){ GoBtn9.SetActive(true);}
				if(!GoBtn10.activeSelf){ GoBtn10.SetActive(true);}
				
				break;

			// 冷蔵庫
			case 5:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			// 蛇口
			case 6:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			// カードキー
			case 7:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			// チューリップ
			case 8:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			// フィルム
			case 9:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			// フォーク
			case 10:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			case 11:
				if(!GoBtn12.activeSelf){ GoBtn12.SetActive(true);}
				if(!LeftBtn.activeSelf){ LeftBtn.SetActive(true);}
				
				break;

			// 写真
			case 12:
				if(!BottomBtn.activeSelf){ BottomBtn.SetActive(true);}
				
				break;

			default:
				break;
		}
	}
	#endregion
	
	// フェードイン 暗くしてから部屋を移動する
	public IEnumerator FeadIn(int PrevStageState)
	{
		// フェードイン用の背景とクリックできない判定をアクティブにする
		FeadCollider.SetActive(true);
		// While the collider is active, input is blocked for the whole fade, including the
		// background swap.
		FeadBG.SetActive(true);

		// The alpha goes from 0 to 1 over interval seconds; for example 0.1 s into a 0.2 s fade
		// gives 0.5. The loop runs until diff passes interval, and Lerp clamps the last step to 1.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.2f;					// フェードイン時間

		// ゴースト最初の一インターバル=2秒のフェードイン
		if(PrevStageState == 1 && Application.loadedLevelName.Substring(2) == "3" && GameObject.FindGameObjectWithTag("GameManager").GetComponent<GM_St3>().GhostEndFlg)
		{
			// Only in stage 3, leaving room 1 after GM_St3 has set GhostEndFlg, does the fade last
			// 2 s instead of 0.2 s.
			interval = 2f;
		}

		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;

			float alpha = Mathf.Lerp(0f,1f,diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}

		// 画面(背景)移動と左右下矢印の調整
		StageMove(PrevStageState);

		// ゴースト画面一つ戻ってきた動き
		if(PrevStageState == 1 && Application.loadedLevelName.Substring(2) == "3" && GameObject.FindGameObjectWithTag("GameManager").GetComponent<GM_St3>().GhostEndFlg)
		{
			// In that ghost case FeadOut is not started, so the overlay and click-blocking
			// collider stay active after BigGhostDisp is sent.
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("BigGhostDisp");

			yield break;
		}

		StartCoroutine(FeadOut());
	}
	
	// フェードアウト
	public IEnumerator FeadOut()
	{
		// Waits one frame after FeadIn's swap before the 0.2 s brighten, mirroring FeadIn's curve
		// from 1 down to 0.
		yield return null;

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.2f;					// フェードアウト時間

		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp(1f,0f,diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}

		// フェードイン用の背景とクリックできない判定を無効にする
		FeadCollider.SetActive(false);
		FeadBG.SetActive(false);
	}

	// スワイプの矢印の当たり判定オン
	public void ArrowBtnColliderOn()
	{
		// These toggle only the colliders, so the arrows stay visible but ignore taps.
		LeftBtn.collider2D.enabled = true;
		RightBtn.collider2D.enabled = true;
		BottomBtn.collider2D.enabled = true;
	}

	// スワイプの矢印の当たり判定オフ
	public void ArrowBtnColliderOff()
	{
		LeftBtn.collider2D.enabled = false;
		RightBtn.collider2D.enabled = false;
		BottomBtn.collider2D.enabled = false;
	}

	// −の当たり判定オン
	public void UpCloseBtnColliderOn()
	{
		UpCloseBtn.collider2D.enabled = true;
	}

	// −の当たり判定オフ
	public void UpCloseBtnColliderOff()
	{
		UpCloseBtn.collider2D.enabled = false;
	}
	
	// −の当たり判定オン
	public void UpItemCloseBtnColliderOn()
	{
		UpItemCloseBtn.collider2D.enabled = true;
	}
	
	// −の当たり判定オフ
	public void UpItemCloseBtnColliderOff()
	{
		UpItemCloseBtn.collider2D.enabled = false;
	}

	
	#region ギミック画面表示
	/// <summary>
	/// Hides every arrow while a gimmick is shown. The up close button appears only when no
	/// dialogue is open, because TextDisp hides it and hands closing over to TextCloseBtn.
	/// </summary>
	public void GimmicDisp()
	{
		// 左右下矢印を消す
		if(LeftBtn.activeSelf){ LeftBtn.SetActive(false);}
		if(RightBtn.activeSelf){ RightBtn.SetActive(false);}
		if(BottomBtn.activeSelf){ BottomBtn.SetActive(false);}
		
		// ゴー矢印を消す
		if(GoBtn1.activeSelf){ GoBtn1.SetActive(false);}
		if(GoBtn3.activeSelf){ GoBtn3.SetActive(false);}
		if(GoBtn5.activeSelf){ GoBtn5.SetActive(false);}
		if(GoBtn6.activeSelf){ GoBtn6.SetActive(false);}
		if(GoBtn8.activeSelf){ GoBtn8.SetActive(false);}
		if(GoBtn9.activeSelf){ GoBtn9.SetActive(false);}
		if(GoBtn10.activeSelf){ GoBtn10.SetActive(false);}
		if(GoBtn11.activeSelf){ GoBtn11.SetActive(false);}
		if(GoBtn12.activeSelf){ GoBtn12.SetActive(false);}

		// 文章表示中でなければ戻るボタンを出す
		if(!Text.gameObject.activeSelf)
		{
			UpCloseBtn.SetActive(true);
		}
		else
		{
			UpCloseBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reverses GimmicDisp by hiding its close button and showing the current room's arrows again.
	/// </summary>
	public void GimmicUnDisp()
	{ 
		UpCloseBtn.SetActive(false);

		// 出せる左右下矢印を出す
		StageArrowChange();
	}
	
	// アイテム使う時のギミック画面表示
	public void GimmicItemDisp()
	{
		// 左右下矢印を消す
		if(LeftBtn.activeSelf){ LeftBtn.SetActive(false);}
		// Hides all arrows, then shows the item close button and closes any open dialogue, so the
		// item view and dialogue are never shown together.
		if(RightBtn.activeSelf){ RightBtn.SetActive(false);}
		if(BottomBtn.activeSelf){ BottomBtn.SetActive(false);}
		
		// ゴー矢印を消す
		if(GoBtn1.activeSelf){ GoBtn1.SetActive(false);}
		if(GoBtn3.activeSelf){ GoBtn3.SetActive(false);}
		if(GoBtn5.activeSelf){ GoBtn5.SetActive(false);}
		if(GoBtn6.activeSelf){ GoBtn6.SetActive(false);}
		if(GoBtn8.activeSelf){ GoBtn8.SetActive(false);}
		if(GoBtn9.activeSelf){ GoBtn9.SetActive(false);}
		if(GoBtn10.activeSelf){ GoBtn10.SetActive(false);}
		if(GoBtn11.activeSelf){ GoBtn11.SetActive(false);}
		if(GoBtn12.activeSelf){ GoBtn12.SetActive(false);}
		
		UpItemCloseBtn.SetActive(true);

		// 文章不用にする
		if(Text.gameObject.activeSelf)
		{
			Text.gameObject.SetActive(false);
			TextCloseBtn.SetActive(false);			
		}
	}
	
	/// <summary>
	/// Undoes GimmicItemDisp and restores the current room's arrows.
	/// </summary>
	public void GimmicItemUnDisp()
	{ 
		UpItemCloseBtn.SetActive(false);

		// 出せる左右下矢印を出す
		StageArrowChange();
	}
	#endregion

	#region 文章表示
	// 1文字ずつ文章スキップ可能にする為の文章ビーチライン表示
	// 会話で喋る人によってUILabelが違う為、そのUILabelにビーチラインをかけられるように処理を分ける様に
	public IEnumerator TextDispBeeline(string type, int TextNo)
	{
		// 一瞬Textが引っ掛かるので0.05f追加。Dispに設定するとTextDispBeelineに移り0.05fでビーチラインがスタートする
		yield return new WaitForSeconds (0.05f);
		
		// Num is the full line length; Length grows by one every 0.05 s and the label shows
		// Substring(0, Length). For example, a 10-character line finishes about 0.55 s after the
		// call, counting the initial wait.
		int Num = NGUI_text.Line(TextNo).Length;
		int Length = 0;

		// ビーチラインフラグ
		TextBeeline = true;

		// 文章種別
		TextType = type;

		// ビーチラインフラグONの間、1文字ずつ表示を繰り返す
		while(Length < Num && TextBeeline)
		{
			// 表示する文字数を増やす
			Length++;

			// システム
			if(type == "System")
			{
				SystemText.text = NGUI_text.Line(TextNo).Substring(0,Length);
			}

			// キャラ
			if(type == "Chara")
			{
				Text.text = NGUI_text.Line(TextNo).Substring(0,Length);
			}

			// 幽霊
			if(type == "Ghost")
			{
				GhostText.text = NGUI_text.Line(TextNo).Substring(0,Length);
			}

			// ビーチラインフラグが解除されたら終了
			if(!TextBeeline)
			{
				// When TextDispAll clears the flag, the loop stops here with TextType still set.
				// It returns before the final clear of TextType, so TextDispAll can still tell
				// which label to fill.
				yield break;
			}

			// 0.05f=50ms毎に文章を1文字ずつ表示する
			yield return new WaitForSeconds (0.05f); 
		} 	

		// 文章が最後まで表示されたので文章種別を空にする
		TextBeeline = false;

		// DispAllのTextType == string.Emptyがfalseの時に発動するので、DispAll扱いを特別におく
		TextType = string.Empty; 
	} 

	// 全文を表示する
	public void TextDispAll()
	{
		// Clearing the flag stops any running reveal at its next check. If TextType is already
		// empty, the reveal has finished and nothing is redrawn; otherwise the label matching
		// TextType gets the full line OldTextNo.
		TextBeeline = false;

		// 文章が全て表示されていない間は、スキップして全文表示する
		// 文章が最後まで表示されたらなにもしない
		if(TextType != string.Empty)
		{
			// 喋ったことのあるセリフがSystemなら全文表示、Charaなら全文表示、Ghostなら全文表示
			if(TextType == "System")
			{
				SystemText.text = NGUI_text.Line(OldTextNo);
			}
			
			if(TextType == "Chara")
			{
				Text.text = NGUI_text.Line(OldTextNo);
			}
			
			if(TextType == "Ghost")
			{
				GhostText.text = NGUI_text.Line(OldTextNo);
			}
		}

		TextType = string.Empty;
	}
	#endregion

	#region 文章表示
	// 文章表示の時は左右下矢印を消す
	public void TextDispInit()
	{
		// 左右下矢印を消す
		LeftBtn.SetActive(false);
		// Hides every arrow without checking its state, so it is the common reset run by all three
		// TextDisp overloads.
		RightBtn.SetActive(false);
		BottomBtn.SetActive(false);

		// ゴー矢印を消す
		GoBtn1.SetActive(false);
		GoBtn3.SetActive(false);
		GoBtn5.SetActive(false);
		GoBtn6.SetActive(false);
		GoBtn8.SetActive(false);
		GoBtn9.SetActive(false);
		GoBtn10.SetActive(false);
		GoBtn11.SetActive(false);
		GoBtn12.SetActive(false);

		// キャラウィンドウ個別消去
		int i;
		// NameWindow can be one longer than Chara; the extra last window belongs to the ghost,
		// which has no character image. The i < Chara.Length guard skips it.
		for(i=0; i<NameWindow.Length; i++)
		{
			// キャラウィンドウがアクティブになってたら
			if(NameWindow[i].gameObject.activeSelf)
			{
				NameWindow[i].SetActive(false);
			}
			if(i < Chara.Length && Chara[i].gameObject.activeSelf)
			{
				Chara[i].gameObject.SetActive(false);
			}
		}

		// 画面に文字を表示しちゃうからキャラクターの下のとこ空にする
		SystemText.text = NGUI_text.Line (0);
		GhostText.text = NGUI_text.Line (0);
		Text.text = NGUI_text.Line (0);

	}

	// システム文章表示
	public void TextDisp(int TextNo)
	{
		// A system line shows no character, so the init's hidden windows stay hidden.
		TextDispInit();

		// ビーチラインフラグ有り=文章ビーチライン表示中の場合
		if(TextBeeline)
		{
			// ビーチラインフラグ解除
			TextBeeline = false;
		}

		// 文章ビーチライン表示(システムの場合は名前に↑↓無し)
		StartCoroutine(TextDispBeeline("System", TextNo));
		
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);			
		
		if(UpCloseBtn.activeSelf){ UpCloseBtn.SetActive(false);}	
		if(UpItemCloseBtn.activeSelf){ UpItemCloseBtn.SetActive(false);}	

		// 過去の文章番号としてセットする
		OldTextNo = TextNo;
	}

	// キャラ一人の文章表示
	public void TextDisp(int TextNo, int CharaNo, string FaceNo)
	{
		// CharaNo selects the speaker. A value equal to Chara.Length means the ghost, which gets
		// only its name window and the ghost label; any other value also shows the character image
		// and a face sprite. For example, CharaNo 0 with FaceNo "2" gives "chara1_face2".
		TextDispInit();
		
		// ビーチラインフラグ有り=文章ビーチライン表示中の場合
		if(TextBeeline)
		{
			// ビーチラインフラグ解除
			TextBeeline = false;
		}

		// キャラウィンドウ
		NameWindow[CharaNo].SetActive(true);

		// CharaNo!=Chara.Length=キャラが幽霊以外
		if(CharaNo != Chara.Length)
		{
			// キャラ
			Chara[CharaNo].gameObject.SetActive(true);
			CharaFace[CharaNo].spriteName = "chara" + (CharaNo+1) + "_face" + FaceNo;			// キャラ枠+1でキャラ情報の番地

			// 色をWhite
			Chara[CharaNo].color = White;
			CharaFace[CharaNo].color = White;
			NameWindow[CharaNo].color = White;
			NameText[CharaNo].color = White;
			
			// ゴースト会話消去
			GhostText.text = NGUI_text.Line(0);

			// 文章ビーチライン表示
			StartCoroutine(TextDispBeeline("Chara", TextNo));
		}
		// CharaNo=Chara.Length=キャラが幽霊
		else
		{
			// 左右キャラ会話消去
			Text.text = NGUI_text.Line(0);

			// 文章ビーチライン表示
			StartCoroutine(TextDispBeeline("Ghost", TextNo));
		}
		
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);		
		
		if(UpCloseBtn.activeSelf){ UpCloseBtn.SetActive(false);}	
		if(UpItemCloseBtn.activeSelf){ UpItemCloseBtn.SetActive(false);}	
		
		// 過去の文章番号としてセットする
		OldTextNo = TextNo;
	}
	
	// キャラ二人の会話の文章表示
	public void TextDisp(int TextNo, string FaceNo1, string FaceNo2, string DispWicht)
	{
		// Both characters are shown, and DispWicht picks the bright side. A value other than
		// "Left" or "Right" leaves whatever colours they already had.
		TextDispInit();
		
		// ビーチラインフラグ有り=文章ビーチライン表示中の場合
		if(TextBeeline)
		{
			// ビーチラインフラグ解除
			TextBeeline = false;
		}

		// 文章ビーチライン表示
		StartCoroutine(TextDispBeeline("Chara", TextNo));
		
		NameWindow[0].gameObject.SetActive(true);
		NameWindow[1].gameObject.SetActive(true);
		
		Chara[0].gameObject.SetActive(true);
		Chara[1].gameObject.SetActive(true);
		
		CharaFace[0].spriteName = "chara1_face" + FaceNo1;
		CharaFace[1].spriteName = "chara2_face" + FaceNo2;

		// 喋る方を表示
		if(DispWicht == "Left")
		{
			// 色をwhite
			Chara[0].color = White;
			CharaFace[0].color = White;
			NameWindow[0].color = White;
			NameText[0].color = White;

			// 右側のキャラを暗くする
			Chara[1].color = Black;
			CharaFace[1].color = Black;
			NameWindow[1].color = Black;
			NameText[1].color = Black;

		}
		
		if(DispWicht == "Right")
		{
			// 左側のキャラを暗くする
			Chara[0].color = Black;
			CharaFace[0].color = Black;
			NameWindow[0].color = Black;
			NameText[0].color = Black;

			// 色をwhite
			Chara[1].color = White;
			CharaFace[1].color = White;
			NameWindow[1].color = White;
			NameText[1].color = White;
		}
		
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);		
		
		if(UpCloseBtn.activeSelf){ UpCloseBtn.SetActive(false);}	
		if(UpItemCloseBtn.activeSelf){ UpItemCloseBtn.SetActive(false);}	
		
		// 過去の文章番号としてセットする
		OldTextNo = TextNo;
	}

	// 文章を閉じて左右下矢印を戻す
	public void TextUnDisp()
	{
		// スワイプの矢印をもとに戻す
		StageArrowChange();
		
		// 文章表示を消す
		Text.gameObject.SetActive(false);
		// After closing, GM_Base is told which line was last shown, from OldTextNo set by the last
		// TextDisp call.
		TextCloseBtn.SetActive(false);		
		
		// 文章を消した
		Singleton<GM_Base>.Instance.TextUnDisp(OldTextNo);
	}
	#endregion

	#region StageBG Position管理
	/// <summary>
	/// Wraps one background object and caches its Transform, so Position reads and writes the world
	/// position without looking up transform each time.
	/// </summary>
	public class StageBg
	{	
		public GameObject obj;
		private Transform cachetransform;
		public StageBg(GameObject _obj)
		{
			obj = _obj;
			cachetransform = obj.transform;
		}
		public Vector3 Position
		{
			get
			{
				return cachetransform.position;
			}
			set
			{
				cachetransform.position = value;
			}
		}
		
	}
	#endregion
}
