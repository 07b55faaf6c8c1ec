/*
 * Manages the item box, where each slot pairs a frame sprite in UseItemBox with an item icon in
 * ItemBox. An icon that is enabled means the slot holds an item, and SpriteName plus the two flag
 * arrays track the slot by the same index. Tapping a slot cycles it through use, detail view and
 * reset, and each step is reported to GM_Base and NGUIManager. Items fill the first empty slot and
 * are removed by sprite name. Awake also passes the stage number to the hint view.
 */
using UnityEngine;

// ItemBoxを動かす
public class NGUI_Toolbar_T : MonoBehaviour {
		
	// アイテムボックスに入っているアイテムスプライト情報
	public UISprite[] UseItemBox;
	/// <summary>
	/// Must be index-aligned with UseItemBox and at least as long, since the flag and name arrays
	/// are sized from UseItemBox.
	/// </summary>
	public UISprite[] ItemBox;
	public string[] SpriteName;
	/// <summary>
	/// A slot's use cycle is first tap sets ItemPushFlg, second tap sets ItemUpFlg, and third tap
	/// clears both.
	/// </summary>
	public bool[] ItemPushFlg;	// タップしたフラグ=ギミックに使われるフラグ=点滅フラグ
	public bool[] ItemUpFlg;	// もう一回タップしたフラグ=ギミック画面表示フラグ
	
	// 更新用
	string OldUseItemNo = string.Empty;

	Camera ui_camera;

	[SerializeField]
	GameObject Hint;

	[SerializeField]
	AdWebViewHint hintview;

	private void Awake()
	{
		// ベクトル変換に必要
		ui_camera = GameObject.FindGameObjectWithTag ("NGUICamera").GetComponent<Camera> ();
		
		// アイテムスプライト確認用
		SpriteName = new string[UseItemBox.Length];
		
		// アイテム使用フラグ
		ItemPushFlg = new bool[UseItemBox.Length];
		ItemUpFlg = new bool[UseItemBox.Length];
		
		// The stage number comes from the scene name after "st"; for example "st12" gives 12. Any
		// other scene uses 1.
		if(Application.loadedLevelName.Substring(0,2) == "st")
		{
			int stagenum = int.Parse(Application.loadedLevelName.Substring(2)); 
			hintview.HintShow(stagenum, hintview.transform, this.ui_camera);
		}
		else
		{
			hintview.HintShow(1, hintview.transform, this.ui_camera);
		}

		// Box情報をクリアしておく
		for(int i=0; i<SpriteName.Length; i++)
		{
			SpriteName[i] = string.Empty;
		}
	}

	// アイテムボックス 使う
	public void UseItem (int No)
	{
		// アイテムボックスが使用可能でない場合
		if(!ItemBox[No].enabled)
		{
			// 使えないからスルー
			return;
		}
		
		// 別のボックスが使われた場合図鑑表示を元に戻す
		if(OldUseItemNo == string.Empty)
		{
			// OldUseItemNo holds the last tapped slot as text. Tapping a different slot resets
			// every slot's frame and flags first, so only one slot is ever mid-cycle.
			OldUseItemNo = No.ToString();
		}
		else if(OldUseItemNo != No.ToString())
		{
			for(int i=0; i<UseItemBox.Length; i++)
			{
				UseItemBox[i].spriteName = "item_box_off";
				ItemPushFlg[i] = false;
				ItemUpFlg[i] = false;
			}
			
			OldUseItemNo = No.ToString();
		}

		AudioController.Play("道具箱\r\r\r\r\r");

		// 入っているアイテム情報を取り出し
		SpriteName[No] = ItemBox[No].spriteName;

		// 模様ON
		if(!ItemPushFlg[No])
		{
			// onアイコンにする
			UseItemBox[No].spriteName = "item_box_on";
			
			// 使われたフラグON
			ItemPushFlg[No] = true;
			
			// アイテム使用開始
			Singleton<GM_Base>.Instance.GimmicItemUse(ItemBox[No].spriteName);
			
			return;
		}
		// 図鑑ON
		else if(!ItemUpFlg[No])
		{
			// onアイコンにする
			UseItemBox[No].spriteName = "item_box_on";
			
			// 使われたフラグON
			ItemUpFlg[No] = true;
			
			// 図鑑表示
			Singleton<NGUIManager>.Instance.GimmicItemDisp(ItemBox[No].spriteName);
			// The second tap opens the item detail view in both managers; the third tap ends use
			// through GimmicItemUnUse.
			Singleton<GM_Base>.Instance.GimmicItemDisp(ItemBox[No].spriteName);
			
			return;
		}
		// 初期化
		else
		{
			// offアイコンにする
			UseItemBox[No].spriteName = "item_box_off";
			
			// 使われたフラグOFF
			ItemPushFlg[No] = false;
			ItemUpFlg[No] = false;
			
			// アイテム使用終了
			Singleton<GM_Base>.Instance.GimmicItemUnUse(ItemBox[No].spriteName);
		}
	}

	// アイテムボックスに入ったアイテム情報からギミック使用フラグoff
	public void GimmicItemUnDisp(string ItemBoxName)
	{
		// アイテムボックス名と使うアイテム名が一致した場合
		for(int i=0; i<ItemBox.Length; i++)
		{
			// 確認するアイテムBox有効、且つ使ったギミックがあるアイテムBox名の場合
			if(ItemBox[i].enabled && ItemBox[i].spriteName == ItemBoxName)
			{
				// offアイコンにする
				UseItemBox[i].spriteName = "item_box_off";
				
				// 使われたフラグOFF
				ItemPushFlg[i] = false;
				// Only the first enabled slot with that item name is reset.
				ItemUpFlg[i] = false;
				
				break;
			}
		}
	}

	// アイテムボックスに入ったアイテム情報をアイテムボックスに表示
	public void FirstItemGet(string GetItemName)
	{
		// Fills the first empty slot, unlike ItemGet without sound or detail popup; with no empty
		// slot the item is dropped silently.
		for(int i=0; i<ItemBox.Length; i++)
		{
			// 背景のみのアイテムBoxを探す
			if(!ItemBox[i].enabled)
			{
				// アイテムをゲットしてアイテムBoxに表示させる
				ItemBox[i].spriteName = GetItemName;
				
				// Box情報の同調
				SpriteName[i] = GetItemName;

				// アイテムBoxを有効(表示する)
				ItemBox[i].enabled = true;
				
				// 大きさを等倍で出す
				ItemBox[i].MakePixelPerfect();

				break;
			}
		}
	}
	
	// アイテムボックスに入ったアイテム情報をアイテムボックスに表示
	public void ItemGet(string GetItemName)
	{
		AudioController.Play("获得道具\r\r\r");

		// Same slot search as FirstItemGet, plus the pickup sound and the item detail popup.
		for(int i=0; i<ItemBox.Length; i++)
		{
			// 背景のみのアイテムBoxを探す
			if(!ItemBox[i].enabled)
			{
				// アイテムをゲットしてアイテムBoxに表示させる
				ItemBox[i].spriteName = GetItemName;
				
				// Box情報の同調
				SpriteName[i] = GetItemName;

				// アイテムBoxを有効(表示する)
				ItemBox[i].enabled = true;
				
				// 大きさを等倍で出す
				ItemBox[i].MakePixelPerfect();
				
				// ゲットしたアイテム情報表示
				Singleton<NGUIManager>.Instance.GimmicItemDisp(GetItemName);

				break;
			}
		}
	}

	// アイテムボックスに入ったアイテムを削除
	public void ItemDelete(string UseItemName)
	{
		// No break, so every slot holding that name is cleared and reset, whether or not it was
		// enabled.
		for(int i=0; i<ItemBox.Length; i++)
		{
			// アイテム名で判断
			if(ItemBox[i].spriteName == UseItemName)
			{
				// 使ったアイテムはなくなる
				SpriteName[i] = string.Empty;

				// アイテムBoxを無効(表示しない)にして最初の状態にする
				ItemBox[i].enabled = false;

				// 使われたフラグOFF
				ItemPushFlg[i] = false;
				ItemUpFlg[i] = false;

				// onアイコン解除
				UseItemBox[i].spriteName = "item_box_off";
			}
		}
	}

	/// <summary>
	/// Shows or hides the hint object and switches the web view's visibility along with it.
	/// </summary>
	public void HintDisp()
	{
		Hint.SetActive (true);
		hintview.SetVisibilityOn ();
	}
	
	public void HintUnDisp()
	{
		Hint.SetActive (false);
		hintview.SetVisibilityOff ();
	}
}
