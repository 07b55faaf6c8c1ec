/*
 * Runs one stage's puzzle flow. Start binds tap handlers by gimmick name, hides the souls and
 * items, and gives the starting item. TextUnDisp then chains the dialogue by answering each closed
 * text number with the next one, and it unlocks the rooms after text 291. Dummy buttons swap
 * colliders with toolB's real arrows, driven by StageArrow and the FirstRoomVisit markers, to
 * block exits until a room's soul is solved. Item puzzles use up items held by toolT and grant new
 * ones, and each soul opens a text field that SolveCheck compares against accepted date spellings.
 * Solving all three souls leads through SoulClearText, GameClear and GameClearText to ClearFead.
 */
using UnityEngine;
using System.Collections;

public class GM_St10 : GM_Base
{
    [SerializeField]
    GameObject RightDummyBtn;//0→1用
    [SerializeField]
    GameObject DummyBottomBtn;//1→5、9用
    [SerializeField]
    GameObject[] Item;//0ライター 1ハサミ 2手紙 3筆証書 4薬 5絵具
    /// <summary>
    /// Set when the key is picked up in ItemGet0 and cleared by the first RightDummyBtn tap in
    /// stage 11, so FirstRooftopVanish runs once per pickup.
    /// </summary>
    bool Firs2Stairs = false;//2Fから1Fに下りた時の言葉
    [SerializeField]
    GameObject[] Soul;//正解したら無くなるソウル
    [SerializeField]
    GameObject Inputtext;//入力テキスト
    [SerializeField]
    UIInput UIInputText;
    [SerializeField]
    UILabel InputLabel;
    [SerializeField]
    GameObject Hint;//ヒントを知っている場合
    [SerializeField]
    GameObject[] File;//個別 総合
    [SerializeField]
    GameObject[] MedicinePiece;//0：大 1:小 2～4：中
    /// <summary>
    /// All entries stay empty until text 291 closes and sets them to "start"; SolveCheck sets entry
    /// AnswerNo to "end". StageArrow engages dummy buttons only while an entry is "start": entry 0
    /// for GoBtn1, for RightBtn in stage 0 and for LeftBtn in stage 1, entry 1 for GoBtn5, and
    /// entry 2 for GoBtn9.
    /// </summary>
    string[] FirstRoomVisit = { string.Empty, string.Empty, string.Empty };//初回入室判定
    /// <summary>
    /// Indexed by the soul number from SoulTap. When all three are true, GoBtn11 starts
    /// SoulClearText; entry 1 also keeps CurtainBehaviour from re-enabling Item[3]'s collider.
    /// </summary>
    bool[] SoulClear = new bool[3];//ソウルクリア判定
    [SerializeField]
    GameObject[] Canvas;//キャンパス部屋の画像 0:プレイ中・左 1：プレイ後・左 2：右
    [SerializeField]
    SpriteRenderer[] CanvasUp;//画像部分拡大
    [SerializeField]
    SpriteRenderer Transparent;//透明の背景
    [SerializeField]
    GameObject[] Paint;
    [SerializeField]
    SpriteRenderer Green;
    bool GameOver = false;
    bool FirstSoulContact = false;//初めてソウルに触れたか
    bool SoulAllClear=false;//3つクリアしたか
    /// <summary>
    /// Set when text 318 closes; after that a RightDummyBtn tap in stage 11 runs GameClearText
    /// instead of the blocking text.
    /// </summary>
    public bool GameClear = false;//ルートが終了したらtrue

    /// <summary>
    /// Blocks repeated hint taps while text 292 is open; it is reset when 292 closes, so the hint
    /// can be shown again.
    /// </summary>
    bool hint292 = false;//ヒント状態

    int[] SolveInt = new int[3];
    int[] AnswerInt = { 0, 1, 2 };
    /// <summary>
    /// Index of the next free slot in SolveString, counting arrow taps from 0 up to 5; a wrong
    /// sequence resets it to 0.
    /// </summary>
    int SolveFileCnt = 0;
    string[] SolveString = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    /// <summary>
    /// Expected arrow sequence, compared position by position. FileArrowTap0 writes "L" and
    /// FileArrowTap1 writes "R", so the winning taps are Arrow1, Arrow0, Arrow0, Arrow1, Arrow0.
    /// </summary>
    string[] AnswerString = { "R", "L", "L", "R", "L" };

    /// <summary>
    /// Last trimmed answer from OnAnswerInput; SolveCheck clears it after every check.
    /// </summary>
    string InputString = string.Empty;
    /// <summary>
    /// One row per soul, indexed by AnswerNo; the input must equal one spelling exactly. For
    /// example, soul 1 accepts "9/13" and "09/13", and "9/13 " also passes because OnAnswerInput
    /// trims the trailing space.
    /// </summary>
    string[][] AnswerInputString = { new string[] { "11月18日", "11/18", "1118" },
    new string[] { "9月13日", "09月13日", "9/13", "09/13", "913", "0913" },
    new string[] { "11月26日", "11/26", "1126" } };
    /// <summary>
    /// Soul number stored by SoulTap; it picks the AnswerInputString row and the soul and room that
    /// SolveCheck clears.
    /// </summary>
    int AnswerNo = 0;

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Start()
    {
        base.Start();

        //ギミック通常イベント追加　ステージ
        stage_group.GetGimmicEvent("ExitDoor").DownEvent = ExitDoorTap;
        stage_group.GetGimmicEvent("Hint").DownEvent = HintTap;

        //ギミック通常イベント追加　アイテム
        gimmic_item_group.GetGimmicEvent("LetterBundle").DownEvent = LetterBundleTap;
        gimmic_item_group.GetGimmicEvent("Arrow0").DownEvent = FileArrowTap0;
        gimmic_item_group.GetGimmicEvent("Arrow1").DownEvent = FileArrowTap1;
        gimmic_item_group.GetGimmicEvent("MedicinePiece0").DownEvent = MedicinePieceTap0;
        gimmic_item_group.GetGimmicEvent("MedicinePiece1").DownEvent = MedicinePieceTap1;
        gimmic_item_group.GetGimmicEvent("MedicinePiece2").DownEvent = MedicinePieceTap2;
        gimmic_item_group.GetGimmicEvent("MedicinePiece3").DownEvent = MedicinePieceTap3;
        gimmic_item_group.GetGimmicEvent("MedicinePiece4").DownEvent = MedicinePieceTap4;
        stage_group.GetGimmicEvent("Canvas0").DownEvent = CanvasTap0;
        stage_group.GetGimmicEvent("Canvas1").DownEvent = CanvasTap1;
        gimmic_group.GetGimmicEvent("CanvasUp0").DownEvent = CanvasUpTap;
        stage_group.GetGimmicEvent("Paint").DownEvent = PaintTap;
        gimmic_group.GetGimmicEvent("Paint0").DownEvent = PaintGet;
        gimmic_item_group.GetGimmicEvent("Palette").DownEvent = PaletteTap;

        //ギミック通常イベント追加　おまけ
        stage_group.GetGimmicEvent("Soul0").DownEvent = SoulTap0;
        stage_group.GetGimmicEvent("Soul1").DownEvent = SoulTap1;
        stage_group.GetGimmicEvent("Soul2").DownEvent = SoulTap2;
        stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
        stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
        stage_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;
        stage_group.GetGimmicEvent("Item4").DownEvent = ItemGet4;
        stage_group.GetGimmicEvent("Item5").DownEvent = ItemGet5;

        //キャラ表示はXスクリプトで呼び出しているのでここでは行いません

        //場所を1Fにしておく
        toolB.StageState = 10;
        toolB.StageMove(0);

        //共通モジュールを切る
        toolB.BottomBtn.SetActive(false);

        // Souls and items start hidden and reappear only when text 291 closes, so until then the
        // only pickup is Item[0], which gives itembox_key.
        for (int i = 0; i < Soul.Length; i++)
        {
            Soul[i].SetActive(false);
        }
        for (int i = 0; i < Item.Length; i++)
        {
            Item[i].SetActive(false);
        }

        //最初に取れるもの
        Item[0].SetActive(true);

        //絵具無しの状態に
        Paint[2].SetActive(false);

        //キャンパス初めて部屋を消す
        Canvas[0].SetActive(false);
        Canvas[1].SetActive(false);

        //アイテム「懐中電灯」を取得し、左にカーソルを入れる
        toolT.FirstItemGet("itembox_flashlight");
        toolT.UseItemBox[0].collider2D.enabled = false;
    }
    /// <summary>
    /// カットインからゲームに入る場合
    /// </summary>
    public override void CutinAnimeEnd()
    {
        // Starts the entry dialogue at 277; TextUnDisp carries it on through 282.
        Singleton<NGUIManager>.Instance.TextDisp(277, 0, "15");
    }
    /// <summary>
    /// 元テキストNoからテキストを表示する
    /// </summary>
    public override void TextUnDisp(int OldTextNo)
    {
        // Text 0 is the prompt SoulTap shows together with the answer field, so closing it also
        // hides the field.
        if (OldTextNo == 0)
        {
            if (Inputtext.activeSelf)
            {
                Inputtext.SetActive(false);
            }
        }
        // Each branch reacts to the number of the text just closed. Chained numbers show the next
        // line, so 277–282, 284–291, 315–318 and 319–323 play in order as the player closes each
        // text.
        if (OldTextNo == 277)
        {
            Singleton<NGUIManager>.Instance.TextDisp(278, "15", "1", "Right");
        }
        if (OldTextNo == 278)
        {
            Singleton<NGUIManager>.Instance.TextDisp(279, "15", "11", "Right");
        }
        if (OldTextNo == 279)
        {
            Singleton<NGUIManager>.Instance.TextDisp(280, "15", "1", "Left");
        }
        if (OldTextNo == 280)
        {
            Singleton<NGUIManager>.Instance.TextDisp(281, "15", "3", "Right");
        }
        if (OldTextNo == 281)
        {
            Singleton<NGUIManager>.Instance.TextDisp(282, "15", "1", "Left");
        }
        if (OldTextNo == 282)
        {
            // End of the opening dialogue: the first item box slot becomes selectable again.
            toolT.UseItemBox[0].collider2D.enabled = true;
        }
        if (OldTextNo == 284)
        {
            Singleton<NGUIManager>.Instance.TextDisp(285, "15", "9", "Left");
        }
        if (OldTextNo == 285)
        {
            Singleton<NGUIManager>.Instance.TextDisp(286, "15", "2", "Right");
        }
        if (OldTextNo == 286)
        {
            Singleton<NGUIManager>.Instance.TextDisp(287, "15", "2", "Left");
        }
        if (OldTextNo == 287)
        {
            Singleton<NGUIManager>.Instance.TextDisp(288, "15", "3", "Right");
        }
        if (OldTextNo == 288)
        {
            Singleton<NGUIManager>.Instance.TextDisp(289, "15", "7", "Right");
        }
        if (OldTextNo == 289)
        {
            Singleton<NGUIManager>.Instance.TextDisp(290, "15", "10", "Right");
        }
        if (OldTextNo == 290)
        {
            Singleton<NGUIManager>.Instance.TextDisp(291, "15", "10", "Left");
        }
        if (OldTextNo == 291)
        {
            // End of the dialogue that follows using the key: the flashlight is removed and every
            // soul and item is shown except Item[0], which was already taken. Paint and Canvas[0]
            // appear, Canvas[2] is hidden, and all three rooms are marked "start", so StageArrow
            // starts blocking exits.
            toolT.UseItemBox[0].collider2D.enabled = true;

            //いらないアイテムを消す
            toolT.ItemDelete("itembox_flashlight");

            for (int i = 0; i < Soul.Length; i++)
            {
                Soul[i].SetActive(true);
            }
            for (int i = 0; i < Item.Length; i++)
            {
                Item[i].SetActive(true);
            }

            //ライターを消す
            Item[0].SetActive(false);

            //絵具出す
            Paint[2].SetActive(true);

            //キャンパス初めて部屋を消す
            Canvas[0].SetActive(true);
            Canvas[2].SetActive(false);

            //初回入室設定（ライターの下み）
            FirstRoomVisit[0] = "start";
            FirstRoomVisit[1] = "start";
            FirstRoomVisit[2] = "start";
        }
        if (OldTextNo == 292)
        {   //ヒントをクリック
            // Sends "ButtonDown" to the Hint object, shows hint text 293 and resets hint292 so the
            // whiteboard can be tapped again.
            Hint.SendMessage("ButtonDown");
            //ヒント文へ
            Singleton<NGUIManager>.Instance.TextDisp(293, TextManager.TYPE_LABEL.Talk, "1");
            toolB.Chara[1].gameObject.SetActive(false);
            hint292 = false;
        }
        if (OldTextNo == 302)
        {
            // After the text for the solved file, the closed file item is displayed again and 303
            // follows.
            Singleton<NGUIManager>.Instance.GimmicItemDisp("itembox_file_close");
            Singleton<NGUIManager>.Instance.TextDisp(303, TextManager.TYPE_LABEL.Talk, "1");
            toolB.Chara[1].gameObject.SetActive(false);
        }
        if (OldTextNo == 312)
        {
            // Texts 312–314 are the per-soul success texts from SolveCheck. SolveCheck sets
            // SoulAllClear before that text is closed, so on the third solve the flag is already
            // true here and 383 follows.
            if (SoulAllClear)
            {
                //全部クリアしたらの言葉
                Singleton<NGUIManager>.Instance.TextDisp(383, TextManager.TYPE_LABEL.Talk, "1");
            }
        }
        if (OldTextNo == 313)
        {
            if (SoulAllClear)
            {
                //全部クリアしたらの言葉
                Singleton<NGUIManager>.Instance.TextDisp(383, TextManager.TYPE_LABEL.Talk, "1");
            }
        }
        if (OldTextNo == 314)
        {
            if (SoulAllClear)
            {
                //全部クリアしたらの言葉
                Singleton<NGUIManager>.Instance.TextDisp(383, TextManager.TYPE_LABEL.Talk, "1");
            }
        }
        if (OldTextNo == 315)
        {
            Singleton<NGUIManager>.Instance.TextDisp(316, "15", "7", "Left");
        }
        if (OldTextNo == 316)
        {
            Singleton<NGUIManager>.Instance.TextDisp(317, "15", "7", "Left");
        }
        if (OldTextNo == 317)
        {
            Singleton<NGUIManager>.Instance.TextDisp(318, "15", "11", "Right");
        }
        if (OldTextNo == 318)
        {
            // After 318, left is locked, the right dummy takes taps, and GameClear makes the next
            // RightDummyBtn tap in stage 11 run GameClearText.
            toolB.LeftBtn.collider2D.enabled = false;
            RightDummyBtn.collider2D.enabled = true;//左へ進まなくする
            GameClear = true;
        }
        if (OldTextNo == 319)
        {
            Singleton<NGUIManager>.Instance.TextDisp(320, "15", "7", "Left");
        }
        if (OldTextNo == 320)
        {
            Singleton<NGUIManager>.Instance.TextDisp(321, "15", "11", "Right");
        }
        if (OldTextNo == 321)
        {
            Singleton<NGUIManager>.Instance.TextDisp(322, "16", "11", "Left");
        }
        if (OldTextNo == 322)
        {
            Singleton<NGUIManager>.Instance.TextDisp(323, "16", "5", "Right");
        }
        if (OldTextNo == 323)
        {
            //左に進まず、矢印も消しフェードアウト
            toolB.LeftBtn.SetActive(false);
            toolB.GoBtn12.SetActive(false);
            StartCoroutine(ClearFead());
        }
    }

    //1Fに行った時に鍵を使うと最上階が消えてしまう
    IEnumerator FirstRooftopVanish()
    {
        // Waits 0.2 s before showing 284. The key is removed and the first slot stays locked until
        // text 291 closes.
        yield return new WaitForSeconds(0.2f);
        Singleton<NGUIManager>.Instance.TextDisp(284, TextManager.TYPE_LABEL.Talk, "9");
        toolT.ItemDelete("itembox_key");
        toolT.UseItemBox[0].collider2D.enabled = false;
    }

    /// <summary>
    /// Each On/Off pair swaps which of two buttons receives taps: On enables the dummy collider and
    /// disables the real one, Off does the reverse. Both objects stay active.
    /// </summary>
    void GoBtn12DummyBtnOn()
    {
        RightDummyBtn.collider2D.enabled = true;
        toolB.GoBtn12.collider2D.enabled = false;
    }
    void GoBtn12DummyBtnOff()
    {
        RightDummyBtn.collider2D.enabled = false;
        toolB.GoBtn12.collider2D.enabled = true;
    }

    void RightDummyBtnOn()
    {
        RightDummyBtn.collider2D.enabled = true;
        toolB.RightBtn.collider2D.enabled = false;
    }
    void RightDummyBtnOff()
    {
        RightDummyBtn.collider2D.enabled = false;
        toolB.RightBtn.collider2D.enabled = true;
    }
    void DummyBttomBtnOn()
    {
        DummyBottomBtn.collider2D.enabled = true;
        toolB.BottomBtn.collider2D.enabled = false;
    }
    void DummyBttomBtnOff()
    {
        DummyBottomBtn.collider2D.enabled = false;
        toolB.BottomBtn.collider2D.enabled = true;
    }

    //ソウルに触れた時、言葉が出て矢印を消す　動きは狭まりソウルに触れたらドンという動きはなし
    IEnumerator SoulContact()
    {
        // The flag is set before the waits, so a second arrow press during the delay cannot start
        // another SoulContact, because StageArrow checks it first.
        FirstSoulContact = true;
        yield return new WaitForSeconds(0.25f);
        // Hides the left, right and bottom arrows, then after another 0.2 s shows text 311.
        toolB.LeftBtn.SetActive(false);
        toolB.RightBtn.SetActive(false);
        toolB.BottomBtn.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Singleton<NGUIManager>.Instance.TextDisp(311, TextManager.TYPE_LABEL.Talk, "13");
        yield break;
    }
    //全部解いたらクリア
    IEnumerator SoulClearText()
    {
        // Turns off the right dummy collider, hides the arrows, starts the ending chain with 315
        // and disables every item box collider for the rest of the stage.
        RightDummyBtn.collider2D.enabled = false;
        yield return new WaitForSeconds(0.21f);
        toolB.LeftBtn.SetActive(false);
        toolB.GoBtn12.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Singleton<NGUIManager>.Instance.TextDisp(315, TextManager.TYPE_LABEL.Talk, "7");
        //どうせ最後なので注釈は消さない

        //アイテムにカーソルを入れられなくする
        for (int i = 0; i < toolT.UseItemBox.Length; i++)
        {
            toolT.UseItemBox[i].collider2D.enabled = false;
        }

        yield break;
    }

    IEnumerator GameClearText()
    {
        AudioController.Play("关门\r\r\r");
        // Checks every slot name and calls ItemDelete by name for each slot holding a soul item.
        for (int i = 0; i < toolT.SpriteName.Length; i++)
        {
            if (toolT.SpriteName[i] == "itembox_soul")
            {
                toolT.ItemDelete("itembox_soul");
            }
        }
        RightDummyBtn.collider2D.enabled = false;

        yield return new WaitForSeconds(0.25f);
        Singleton<NGUIManager>.Instance.TextDisp(319, TextManager.TYPE_LABEL.Talk, "7");
        yield break;
    }

    /// <summary>
    /// 矢印ボタンが押されたら行う。共通で持つのではなく部屋ごとで別に持つ
    /// </summary>
    public override void StageArrow(string vectol)
    {
        // The base class handles the move first; this code then reacts to the button name together
        // with the current StageState.
        base.StageArrow(vectol);
        if (vectol == "LeftBtn")
        {
            // Going left from stage 11 puts GoBtn12 back in place of the dummy.
            if (toolB.StageState == 11)
            {
                GoBtn12DummyBtnOff();
            }
            if (toolB.StageState == 1 && FirstRoomVisit[0] == "start")
            {
                RightDummyBtnOff();
            }
        }
        // Entering through GoBtn1 while room 0 is still "start" blocks the right exit. Any first
        // entry into a soul room, through GoBtn1, GoBtn5 or GoBtn9, starts SoulContact, and only
        // once.
        if (vectol == "GoBtn1" && FirstRoomVisit[0] == "start")
        {
            RightDummyBtnOn();
            if (!FirstSoulContact)
            {
                StartCoroutine(SoulContact());
            }

        }
        if (vectol == "RightBtn" && toolB.StageState == 0 && FirstRoomVisit[0] == "start")
        {
            RightDummyBtnOn();
        }

        if (vectol == "GoBtn5" && FirstRoomVisit[1] == "start")
        {
            DummyBttomBtnOn();
            if (!FirstSoulContact)
            {
                StartCoroutine(SoulContact());
            }
        }
        if (vectol == "GoBtn9" && FirstRoomVisit[2] == "start")
        {
            DummyBttomBtnOn();
            if (!FirstSoulContact)
            {
                StartCoroutine(SoulContact());
            }
        }

        // GoBtn11 always puts the dummy over GoBtn12. When all three souls are solved,
        // SoulClearText then turns the dummy collider off again.
        if (vectol == "GoBtn11")
        {
            GoBtn12DummyBtnOn();
            if (SoulClear[0] && SoulClear[1] && SoulClear[2])
            {
                StartCoroutine(SoulClearText());
            }
        }
        //先へ進めない部屋　線は時機に合わせて伸びる
        if (vectol == "RightDummyBtn")//0→1
        {
            // A RightDummyBtn tap in stage 11 has three outcomes: after GameClear it runs
            // GameClearText; on the first tap after taking the key it locks both exits, runs
            // FirstRooftopVanish and clears the flag; otherwise it shows 297.
            if (toolB.StageState == 11)
            {
                if (GameClear)
                {
                    StartCoroutine(GameClearText());
                }
                else if (Firs2Stairs)//2Fから下りて一回目の場合
                {
                    //左も右も行けなくする
                    toolB.LeftBtn.SetActive(false);
                    toolB.GoBtn12.SetActive(false);

                    StartCoroutine(FirstRooftopVanish());

                    Firs2Stairs = false;
                }
                else
                {
                    Singleton<NGUIManager>.Instance.TextDisp(297, TextManager.TYPE_LABEL.Talk, "12");
                }
            }
            if (toolB.StageState == 1)
            {//ライターを取るまで進まない
                Singleton<NGUIManager>.Instance.TextDisp(310, TextManager.TYPE_LABEL.Talk, "7");
            }
        }

        if (vectol == "DummyBottomBtn")//1→5,1→9
        {
            Singleton<NGUIManager>.Instance.TextDisp(310, TextManager.TYPE_LABEL.Talk, "7");
        }
    }

    /// <summary>
    /// cカーテンの2つのアニメーション切り替え J5
    /// </summary>
    public override void CurtainBehaviour(bool flg)
    {
        AudioController.Play("窗帘\r\r");
        // Opening shows Item[3] but re-enables its collider only while soul 1 is unsolved, so once
        // SolveCheck has disabled it, reopening the curtain leaves it untappable. Closing hides it
        // and disables it.
        if (flg == true)
        {
            //カーテン右
            Curtain_Open.SetActive(true);
            //カーテン左
            Curtain_Open1.SetActive(true);
            //カーテン中
            Curtain_Close.SetActive(false);
            //ギミック有効
            if (!SoulClear[1])
            {
                Item[3].collider2D.enabled = true;
            }
            Item[3].GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            //カーテン右
            Curtain_Open.SetActive(false);
            //カーテン左
            Curtain_Open1.SetActive(false);
            //カーテン中
            Curtain_Close.SetActive(true);
            //ギミック無効
            Item[3].collider2D.enabled = false;
            Item[3].GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// 2F⇒1F⇒2Fするとリフレッシュされる
    /// 最上階から最下階に遷移が既に無くなってる
    /// </summary>
    IEnumerator EntransGhostWait()
    {
        // Hides the bottom arrow, waits half a second, then shows text 247.
        toolB.BottomBtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Singleton<NGUIManager>.Instance.TextDisp(247, 0, "4");
        yield break;
    }

    //出口扉
    void ExitDoorTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(240, TextManager.TYPE_LABEL.Talk, "9");
    }

    //ホワイトボードタップ
    void HintTap()
    {
        // Shows 292 once; further taps do nothing until 292 closes and resets hint292.
        if (!hint292)
        {
            Singleton<NGUIManager>.Instance.TextDisp(292);
            hint292 = true;
        }
    }

    //手紙タップ
    void LetterBundleTap()
    {
        bool scissors_up = false;
        // Scans every slot for one that is both selected (ItemPushFlg) and named
        // itembox_scissors_up. Only then are the scissors and the first letter swapped for the
        // second letter.
        for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "itembox_scissors_up")
            {
                scissors_up = true;
                scissors_up = true;//なぜか2つないとだめでした。戻さない1回目を「戻す」しているから？
            }
        }

        if (scissors_up)
        {
            AudioController.Play("剪刀剪\r\r");
            toolT.ItemDelete("itembox_scissors_up");
            toolT.ItemDelete("itembox_letter_up1");
            toolT.ItemGet("itembox_letter_up2");
            Singleton<NGUIManager>.Instance.TextDisp(296);
        }
    }

    //投薬リストタップ
    void MedicinePieceTap(int no)
    {
        // Hides the tapped piece; the wrappers below map each piece gimmick to indices 0–4.
        MedicinePiece[no].SetActive(false);
    }

    void MedicinePieceTap0()
    {
        MedicinePieceTap(0);
    }
    void MedicinePieceTap1()
    {
        MedicinePieceTap(1);
    }
    void MedicinePieceTap2()
    {
        MedicinePieceTap(2);
    }
    void MedicinePieceTap3()
    {
        MedicinePieceTap(3);
    }
    void MedicinePieceTap4()
    {
        MedicinePieceTap(4);
    }

    void FileArrowTap(string vectol)
    {
        AudioController.Play("天气\r\r");
        // Records one tap per call and evaluates only when all five are filled, so a wrong first
        // tap goes unnoticed until the fifth. For example, R,L,L,R,L gives Ans 5, equal to
        // SolveFileCnt, which counts as success; R,L,R,R,L gives Ans 4, which clears every slot
        // and shows 301.
        SolveString[SolveFileCnt] = vectol;
        SolveFileCnt++;
        if (SolveFileCnt == SolveString.Length)
        {
            int Ans = 0;
            for (int i = 0; i < SolveString.Length; i++)
            {
                if (SolveString[i] == AnswerString[i])
                {
                    Ans++;
                }
            }
            // On success File[0] is swapped for File[1], text 302 is shown and the medicine item
            // is removed.
            if (SolveFileCnt == Ans)
            {
                File[0].SetActive(false);
                File[1].SetActive(true);
                Singleton<NGUIManager>.Instance.TextDisp(302, TextManager.TYPE_LABEL.Talk, "1");
                toolB.Chara[1].gameObject.SetActive(false);

                //毒物は不要になったのでアイテム消去
                toolT.ItemDelete("itembox_medicine");
            }
            else
            {
                SolveFileCnt = 0;
                for (int i = 0; i < SolveString.Length; i++)
                {
                    SolveString[i] = string.Empty;
                }
                Singleton<NGUIManager>.Instance.TextDisp(301, TextManager.TYPE_LABEL.Talk, "1");
                toolB.Chara[1].gameObject.SetActive(false);
            }
        }
    }
    void FileArrowTap0()
    {
        FileArrowTap("L");
    }
    void FileArrowTap1()
    {
        FileArrowTap("R");
    }

    void PaletteTap()
    {
        bool olive = false;
        // Runs the same selected-slot scan as the letter, here for the olive paint; the paint is
        // removed before the fade starts.
        for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "itembox_paint_olive")
            {
                olive = true;
            }
        }

        if (olive)
        {
            toolT.ItemDelete("itembox_paint_olive");
            StartCoroutine(PaletteAnime());
        }
    }
    IEnumerator PaletteAnime()
    {
        // Hides the close button and fades Green in over 1 s, with alpha equal to
        // elapsed/interval. At 0.5 s alpha is 0.5, and Lerp clamps the final frame past 1 s to
        // exactly 1. The palette then becomes the palette_on_up item and text 307 is shown.
        toolB.UpItemCloseBtn.SetActive(false);
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 1;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            Green.color = new Color(1, 1, 1, alpha);
            yield return null;
        }

        toolT.ItemDelete("itembox_palette_up");
        toolT.ItemGet("itembox_palette_on_up");
        Singleton<NGUIManager>.Instance.TextDisp(307);
    }

    /// <summary>
    /// 左の絵が出現
    /// </summary>
    void CanvasTap0()
    {
        Singleton<NGUIManager>.Instance.TextDisp(308, TextManager.TYPE_LABEL.Talk, "1");
        toolB.Chara[1].gameObject.SetActive(false);
    }
    void CanvasTap1()
    {
        Singleton<NGUIManager>.Instance.TextDisp(309, TextManager.TYPE_LABEL.Talk, "1");
        toolB.Chara[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// 画像が拡大される仕掛け
    /// </summary>
    void CanvasUpTap()
    {
        bool canvasUP = false;
        // Zooming works only while palette_on_up is the selected item; that item is used up when
        // the animation starts.
        for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "itembox_palette_on_up")
            {
                canvasUP = true;
            }
        }

        if (canvasUP)
        {
            toolT.ItemDelete("itembox_palette_on_up");
            StartCoroutine(CnavasAnime());
        }

    }
    IEnumerator CnavasAnime()
    {
        // Hides both close buttons and turns off CanvasUp[0]'s collider so it cannot be tapped
        // again mid-animation.
        toolB.UpItemCloseBtn.SetActive(false);
        toolB.TextCloseBtn.SetActive(false);
        CanvasUp[0].collider2D.enabled = false;
        // First phase fades Transparent from alpha 1 to 0 over 2 s.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 2;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            Transparent.color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        yield return null;
        // Second phase cross-fades over 2 s: CanvasUp[0] goes out while CanvasUp[1] comes in, so
        // at 1 s both are at 0.5. After that the room image switches from Canvas[0] to Canvas[1].
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            float alpha1 = Mathf.Lerp(0, 1, diff / interval);
            CanvasUp[0].color = new Color(1, 1, 1, alpha);
            CanvasUp[1].color = new Color(1, 1, 1, alpha1);
            yield return null;
        }
        CanvasUp[0].gameObject.SetActive(false);

        //画像差し替え
        Canvas[0].SetActive(false);
        Canvas[1].SetActive(true);

        Singleton<NGUIManager>.Instance.TextDisp(309, TextManager.TYPE_LABEL.Talk, "1");
        toolB.Chara[1].gameObject.SetActive(false);
    }


    //絵画タップ
    void PaintTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(306, TextManager.TYPE_LABEL.Talk, "1");
        toolB.Chara[1].gameObject.SetActive(false);
    }

    //アイテムが手に入るかどうか
    bool ItemGetFlg()
    {
        // Returns true when any slot name is empty. Every pickup below checks it; with no free
        // slot they show 129 and leave the item in place.
        bool EmptySlot = false;
        for (int j = 0; j < toolT.SpriteName.Length; j++)
        {
            if (toolT.SpriteName[j] == string.Empty)
            {
                EmptySlot = true;//取れる
            }
        }
        return EmptySlot;
    }
    //ライターとり
    void ItemGet0()
    {
        if (ItemGetFlg())
        {
            Item[0].SetActive(false);
            toolT.ItemGet("itembox_key");
            AudioController.Play("获得钥匙");
            Singleton<NGUIManager>.Instance.TextDisp(283);
            // Arms the one-time FirstRooftopVanish step that runs on the next RightDummyBtn tap in
            // stage 11.
            Firs2Stairs = true;

        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    //はさみとり
    void ItemGet1()
    {
        if (ItemGetFlg())
        {
            Item[1].SetActive(false);
            toolT.ItemGet("itembox_scissors_up");
            Singleton<NGUIManager>.Instance.TextDisp(294);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    //手紙とり
    void ItemGet2()
    {
        if (ItemGetFlg())
        {
            Item[2].SetActive(false);
            toolT.ItemGet("itembox_letter_up1");
            Singleton<NGUIManager>.Instance.TextDisp(295);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    //筆証書とり
    void ItemGet3()
    {
        if (ItemGetFlg())
        {
            Item[3].SetActive(false);
            toolT.ItemGet("itembox_file_close");
            Singleton<NGUIManager>.Instance.TextDisp(299);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    //薬とり
    void ItemGet4()
    {
        if (ItemGetFlg())
        {
            Item[4].SetActive(false);
            toolT.ItemGet("itembox_medicine");
            Singleton<NGUIManager>.Instance.TextDisp(300);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    //絵具とり
    void ItemGet5()
    {
        if (ItemGetFlg())
        {
            Item[5].SetActive(false);
            toolT.ItemGet("itembox_palette_up");
            Singleton<NGUIManager>.Instance.TextDisp(304);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    void PaintGet()
    {
        if (ItemGetFlg())
        {
            // Swaps Paint[0] for Paint[1] as the olive paint enters the inventory.
            Paint[0].SetActive(false);
            Paint[1].SetActive(true);
            toolT.ItemGet("itembox_paint_olive");//アイテム取得
            Singleton<NGUIManager>.Instance.TextDisp(305);
        }
        else
        {
            Singleton<NGUIManager>.Instance.TextDisp(129);
        }
    }

    /// <summary>
    /// 操作するアイテムがジミィックアイテムだったらfalse
    /// </summary>
    public override void GimmicItemUse(string ItemBoxName)
    {

    }

    public override void GimmicItemDisp(string Name)
    {
        //筆証書タップで入力しっぱなしになるから
        if (Name == "itembox_file_close")
        {
            if (File[1].activeSelf)
            {
                Singleton<NGUIManager>.Instance.TextDisp(303, TextManager.TYPE_LABEL.Talk, "1");
                toolB.Chara[1].gameObject.SetActive(false);
            }
        }

        if (Inputtext.activeSelf)
        {
            Inputtext.SetActive(false);
        }
    }

    void SoulTap(int no)
    {
        // Stores the soul index, then shows prompt 0 with the answer field; closing that prompt
        // hides the field through TextUnDisp.
        AnswerNo = no;
        Singleton<NGUIManager>.Instance.TextDisp(0);
        Inputtext.SetActive(true);
    }
    void SoulTap0()
    {
        SoulTap(0);
    }
    void SoulTap1()
    {
        SoulTap(1);
    }
    void SoulTap2()
    {
        SoulTap(2);
    }

    /// <summary>
    /// 謎を入れる欄
    /// </summary>
    public void OnAnswerInput(string text)
    {
        // Trims only trailing newlines, spaces and full-width spaces, so " 1118" with a leading
        // space still fails to match.
        InputString = text.TrimEnd('\n', ' ', '　');
    }

    /// <summary>
    /// 謎を検証する　ヒントがあると場合でも、毎回更新必要？
    /// </summary>
    public void SolveCheck()
    {
        AudioController.Play("按键\r");
        bool OK = false;
        // String == is an exact ordinal match; the loop keeps going after a hit, which does not
        // change the result.
        for (int i = 0; i < AnswerInputString[AnswerNo].Length; i++)
        {
            if (AnswerInputString[AnswerNo][i] == InputString)
            {
                OK = true;
            }
        }
        if (OK)
        {
            Soul[AnswerNo].SetActive(false);
            Inputtext.SetActive(false);
            SoulClear[AnswerNo] = true;
            // Marking the room "end" stops StageArrow from engaging that room's dummy button
            // again.
            FirstRoomVisit[AnswerNo] = "end";
            // Counts every solved soul, including earlier ones; a count of 3 sets SoulAllClear
            // after the per-room text is shown.
            int SoulCleat3 = 0;
            for (int i = 0; i < SoulClear.Length; i++)
            {
                if (SoulClear[i])
                {
                    SoulCleat3++;//ソウルの攻略数
                }
            }

            // Each branch disables the room's pickups, removes its puzzle items, reopens its
            // blocked exit, gives a soul item and shows the room's text, which TextUnDisp may
            // follow with 383.
            if (AnswerNo == 0)
            {
                //手紙の無い部屋
                Item[1].collider2D.enabled = false;
                Item[2].collider2D.enabled = false;
                toolT.ItemDelete("itembox_scissors_up");
                toolT.ItemDelete("itembox_letter_up1");
                toolT.ItemDelete("itembox_letter_up2");
                RightDummyBtnOff();//先へ進む
                toolT.ItemGet("itembox_soul");
                Singleton<NGUIManager>.Instance.TextDisp(312, TextManager.TYPE_LABEL.Talk, "1");
            }
            if (AnswerNo == 1)
            {
                //大量の薬の部屋
                Item[3].collider2D.enabled = false;
                Item[4].collider2D.enabled = false;
                toolT.ItemDelete("itembox_medicine");
                toolT.ItemDelete("itembox_file_close");
                DummyBttomBtnOff();//先へ進む
                toolT.ItemGet("itembox_soul");
                Singleton<NGUIManager>.Instance.TextDisp(313, TextManager.TYPE_LABEL.Talk, "1");
            }
            if (AnswerNo == 2)
            {
                //絵の部屋
                Item[5].collider2D.enabled = false;
                Paint[0].collider2D.enabled = false;
                toolT.ItemDelete("itembox_palette_up");
                toolT.ItemDelete("itembox_paint_olive");
                toolT.ItemDelete("itembox_palette_on_up");
                DummyBttomBtnOff();//先へ進む
                toolT.ItemGet("itembox_soul");
                Singleton<NGUIManager>.Instance.TextDisp(314, TextManager.TYPE_LABEL.Talk, "1");
            }
            toolB.Chara[1].gameObject.SetActive(false);

            if (SoulCleat3 == 3)
            {
                SoulAllClear = true;
            }
        }
        // The stored answer, the input value and its label are cleared whether the answer was
        // right or wrong.
        InputString = string.Empty;
        UIInputText.value = string.Empty;
        InputLabel.text = string.Empty;
    }
}
