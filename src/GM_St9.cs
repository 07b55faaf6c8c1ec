/*
 * Runs one stage as a chain of numbered dialogue lines. Start binds tap handlers, puts the toolbar
 * in the book room state, hides the bottom button and gives the player a flashlight whose use slot
 * starts untappable. Each time a text closes, TextUnDisp gets its number and shows the next one,
 * starts a fade coroutine, or gives back the item slot and navigation, so the whole story order
 * lives in that method. First1Corridor and FirstBookRoom move from empty to "first" (and the
 * corridor flag to "end") so StageArrow plays each one-time scene once. A three-button keypad must
 * match AnswerInt, which leads through text 270 to the clearing fade.
 */
using UnityEngine;
using System.Collections;

public class GM_St9 : GM_Base
{
    [SerializeField]
    GameObject[] Item;
    [SerializeField]
    GameObject ToiletBG;
    bool GameOver;
    public bool GameClear;
    bool[] GhostDispFlg = new bool[2];
    /// <summary>
    /// Empty until the chain ending at text 250 runs, then "first"; StageArrow sets "end" when it
    /// starts the corridor scene, and the text 240 handler checks for empty.
    /// </summary>
    string First1Corridor = string.Empty;
    /// <summary>
    /// Set to "first" by the first GoBtn10 press in StageArrow, which blocks that scene from
    /// starting again.
    /// </summary>
    string FirstBookRoom = string.Empty;
    [SerializeField]
    GameObject[] Book;
    
    /// <summary>
    /// Current digit of each keypad button; TenkeyPush keeps each in 0..2 by wrapping at
    /// SolveInt.Length.
    /// </summary>
    int[] SolveInt = new int[3];
    [SerializeField]
    tk2dSprite[] Tenkey;
    /// <summary>
    /// Combination the keypad must show: from all zeros, pressing button 1 once and button 2 twice
    /// solves it.
    /// </summary>
    int[] AnswerInt = new int[] { 0, 1, 2 };
    
    public override void Awake()
    {
        base.Awake();

    }

	// Use this for initialization
	public override void Start ()
    {
        base.Start();
        stage_group.GetGimmicEvent("ExitDoor").DownEvent = ExitDoorTap;
        stage_group.GetGimmicEvent("Book").DownEvent = BookTap;
        stage_group.GetGimmicEvent("Box").DownEvent = BoxTap;
        stage_group.GetGimmicEvent("Card").DownEvent = CardTap;

        gimmic_group.GetGimmicEvent("Tenkey0").DownEvent = TenkeyPush0;
        gimmic_group.GetGimmicEvent("Tenkey1").DownEvent = TenkeyPush1;
        gimmic_group.GetGimmicEvent("Tenkey2").DownEvent = TenkeyPush2;
        
        // Starts in the book room with the bottom button hidden, so the player cannot move away
        // until later steps bring controls back.
        toolB.StageState = (int)TOOLB_ENUM.TB_BOOKROOM;
        toolB.StageMove(0);
        toolB.BottomBtn.SetActive(false);
        
        Curtain_Close.SetActive(false);
        Curtain_Open.SetActive(true);
        Curtain_Open1.SetActive(true);

        toolT.FirstItemGet("itembox_flashlight");
        // The flashlight slot stays untappable during the opening chain; closing text 239 enables
        // it again.
        toolT.UseItemBox[0].collider2D.enabled = false;
        
    }
    /// <summary>
    /// When the cut-in finishes, the opening chain 236 to 239 starts.
    /// </summary>
    public override void CutinAnimeEnd()
    {
        Singleton<NGUIManager>.Instance.TextDisp(236, (int)TALK_ENUM.TALK_Light1, 2);
    }
    /// <summary>
    /// Each branch tests a different number, so at most one runs per call; a chain continues only
    /// because each TextDisp call later comes back here with its own number.
    /// </summary>
    public override void TextUnDisp(int OldTextNo)
    {
        if (OldTextNo == 236)
        {
            Singleton<NGUIManager>.Instance.TextDisp(237, (int)TALK_ENUM.TALK_Light1, 2);
        }
        if (OldTextNo == 237)
        {
            Singleton<NGUIManager>.Instance.TextDisp(238, 13, 2,NGUIManager.AJUST_DIRECTION.Left);
        }

        if (OldTextNo == 238)
        {
            Singleton<NGUIManager>.Instance.TextDisp(239, 13, 1, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 239)
        {
            toolT.UseItemBox[0].collider2D.enabled = true;
        }
        
        // Text 240 comes from ExitDoorTap. On the first tap First1Corridor is still empty, so the
        // slot stays off and the longer chain 241 to 250 plays; later taps only hand the slot
        // back.
        if (OldTextNo == 240)
        {
            if (First1Corridor == string.Empty)
            {
                toolT.UseItemBox[0].collider2D.enabled = false;
                Singleton<NGUIManager>.Instance.TextDisp(241, 2, 9, NGUIManager.AJUST_DIRECTION.Left);
            }
            else
            { 
                toolT.UseItemBox[0].collider2D.enabled = true;
            }
        }
        if (OldTextNo == 241)
        {
            Singleton<NGUIManager>.Instance.TextDisp(242, 2, 2, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 242)
        {
            Singleton<NGUIManager>.Instance.TextDisp(243, 2, 3, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 243)
        {
            Singleton<NGUIManager>.Instance.TextDisp(244, 10, 3, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 244)
        {
            Singleton<NGUIManager>.Instance.TextDisp(245, 8, 3, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 245)
        {
            Singleton<NGUIManager>.Instance.TextDisp(246, 8, 13, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 246)
        {
            Singleton<NGUIManager>.Instance.TextDisp(247, 11, 13, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 247)
        {
            Singleton<NGUIManager>.Instance.TextDisp(248, 11, 7, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 248)
        {
            Singleton<NGUIManager>.Instance.TextDisp(249, 13, 7, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 249)
        {
            Singleton<NGUIManager>.Instance.TextDisp(250, 11, 7, NGUIManager.AJUST_DIRECTION.Right);
        }
        // End of the first exit-door chain; the empty check leaves any value already set alone.
        if (OldTextNo == 250)
        {
            toolT.UseItemBox[0].collider2D.enabled = true;
            if(First1Corridor == string.Empty)
                First1Corridor = "first";
        }

        if (OldTextNo == 251)
        {
            Singleton<NGUIManager>.Instance.TextDisp(252, 10, 5, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 252)
        {
            Singleton<NGUIManager>.Instance.TextDisp(253, 10, 11, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 253)
        {
            Singleton<NGUIManager>.Instance.TextDisp(254, 10, 11, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 254)
        {
            // Text 255 alone uses the small font; closing it restores the regular size before text
            // 256.
            toolB.Text.fontSize = (int)FONT_SIZE.FONT_SMALL;
            Singleton<NGUIManager>.Instance.TextDisp(255, 14, 11, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 255)
        {
            toolB.Text.fontSize = (int)FONT_SIZE.FONT_REGULAR;
            Singleton<NGUIManager>.Instance.TextDisp(256, 14, 11, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 256)
        {
            Singleton<NGUIManager>.Instance.TextDisp(257, 11, 11, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 257)
        {
            Singleton<NGUIManager>.Instance.TextDisp(258, 11, 10, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 258)
        {
            Singleton<NGUIManager>.Instance.TextDisp(259, (int)TALK_ENUM.TALK_MainProto, 1);
        }
        if (OldTextNo == 259)
        {
            // Fades to the toilet background; ToiletScene then shows text 260, and 261 leads to
            // ToiletScene(1), which hides it again and shows 262.
            StartCoroutine(ToiletScene(0));
        }

        if (OldTextNo == 260)
        {
            Singleton<NGUIManager>.Instance.TextDisp(261, (int)TALK_ENUM.TALK_MainProto, 1);
            toolB.Chara[0].gameObject.SetActive(false);
        }
        if (OldTextNo == 261)
        {
            StartCoroutine(ToiletScene(1));
        }

        if (OldTextNo == 262)
        {
            Singleton<NGUIManager>.Instance.TextDisp(263, 10, 11, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 263)
        {
            Singleton<NGUIManager>.Instance.TextDisp(264, 10, 11, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 264)
        {
            Singleton<NGUIManager>.Instance.TextDisp(265, 10, 3, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 265)
        {
            Singleton<NGUIManager>.Instance.TextDisp(266, 1, 3, NGUIManager.AJUST_DIRECTION.Left);
        }
        // After 266 closes, GoBtn10 gets its collider back and a fully opaque white tint; pressing
        // it runs FirstBookRoomVanish once through StageArrow.
        if (OldTextNo == 266)
        {
            //本の間に入れるように
            toolT.UseItemBox[0].collider2D.enabled = true;
            toolB.GoBtn10.collider2D.enabled = true;
            toolB.GoBtn10.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

        }

        
        if (OldTextNo == 267)
        {
            Singleton<NGUIManager>.Instance.TextDisp(268, 2, 3, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 268)
        {
            Singleton<NGUIManager>.Instance.TextDisp(269, 10, 3, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 269)
        {
            toolT.UseItemBox[0].collider2D.enabled = true;
        }
        if (OldTextNo == 270)
        {
            // Text 270 comes from TenkeyClear; sending ButtonDown to Book[0] runs that method on
            // its components, such as a GimmicEventBase tap with its DownEvent and zoom view.
            Book[0].SendMessage("ButtonDown");
            Singleton<NGUIManager>.Instance.TextDisp(271, (int)TALK_ENUM.TALK_MainProto 
                , 2);
            toolB.Chara[0].gameObject.SetActive(false);
            toolT.UseItemBox[0].collider2D.enabled = false;
        }
        if (OldTextNo == 271)
        {
            Singleton<NGUIManager>.Instance.TextDisp(272, 2, 10, NGUIManager.AJUST_DIRECTION.Right);
        }
        if (OldTextNo == 272)
        {
            Singleton<NGUIManager>.Instance.TextDisp(273, 15, 10, NGUIManager.AJUST_DIRECTION.Left);
        }
        if (OldTextNo == 273)
        {
            // Last line of the clear chain: navigation is hidden and ClearFead takes over.
            toolB.BottomBtn.SetActive(false);
            StartCoroutine(ClearFead());
        }
    }

    IEnumerator DoorOpen()
    {
        toolB.BottomBtn.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        AudioController.Play("关门\r\r\r");
        yield return new WaitForSeconds(0.3f);

        Singleton<NGUIManager>.Instance.TextDisp(212, 11, 4, NGUIManager.AJUST_DIRECTION.Left);
    }

    IEnumerator GhostDispwait()
    {
        yield return null;
        Singleton<NGUIManager>.Instance.TextDisp(157, 11,11, NGUIManager.AJUST_DIRECTION.Left);
    }

    IEnumerator GhostDispwait2()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<NGUIManager>.Instance.TextDisp(172, (int)TALK_ENUM.TALK_Light1, 11);
    }

    /// <summary>
    /// Plays after the first bottom press in the corridor: hides all navigation buttons and the
    /// item slot, then opens text 251, whose chain ends in ToiletScene(0).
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

        toolT.UseItemBox[0].collider2D.enabled = false;
        Singleton<NGUIManager>.Instance.TextDisp(251, (int)TALK_ENUM.TALK_Light1, 5);
    }

    /// <summary>
    /// Plays on the first GoBtn10 press; its chain 267 to 269 ends by giving the item slot back.
    /// </summary>
    IEnumerator FirstBookRoomVanish()
    {
        yield return new WaitForSeconds(0.25f);
        toolB.BottomBtn.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Singleton<NGUIManager>.Instance.TextDisp(267, (int)TALK_ENUM.TALK_MainProto, 2);
        toolT.UseItemBox[0].collider2D.enabled = false;
    }

    IEnumerator FirstArtRoomVanish()
    {
        yield return new WaitForSeconds(0.21f);
        toolB.BottomBtn.SetActive(false);
        toolT.UseItemBox[0].collider2D.enabled = false;
        yield return new WaitForSeconds(0.2f);
        Singleton<NGUIManager>.Instance.TextDisp(197, (int)TALK_ENUM.TALK_Light1, 5);
    }

    /// <summary>
    /// The base class handles the move first; then one-time scenes are checked.
    /// </summary>
    public override void StageArrow(string vectol)
    {
        base.StageArrow(vectol);
        if (vectol == "BottomBtn")
        {
            // Fires only after the exit-door chain has set "first"; switching to "end" before
            // starting the coroutine keeps a second press from replaying it.
            if (toolB.StageState == (int)TOOLB_ENUM.TB_1CORRIDOR && First1Corridor == "first")
                {
                First1Corridor = "end";
                StartCoroutine(First1CorridorVanish());
                
            }
            
        }
        if (vectol == "GoBtn10")
        {
            if (FirstBookRoom == string.Empty)
            {
                FirstBookRoom = "first";
                StartCoroutine(FirstBookRoomVanish());
            }
        }
    }

    /// <summary>
    /// Covers the screen by fading FeadBG alpha 0 to 1 over 2 seconds, swaps ToiletBG while
    /// covered, then fades 1 to 0 over 2 seconds. FeadCollider blocks taps the whole time. diff is
    /// updated before the Lerp, so the last frame has diff / interval a little over 1, which
    /// Mathf.Lerp clamps. Each fade therefore ends exactly at full or zero alpha. At diff 1.0 the
    /// alpha is 0.5.
    /// </summary>
    IEnumerator ToiletScene(int no)
    {
        toolB.BottomBtn.SetActive(false);
        toolB.GoBtn5.SetActive(false);
        toolB.GoBtn6.SetActive(false);
        toolB.GoBtn8.SetActive(false);
        toolB.GoBtn9.SetActive(false);
        toolB.GoBtn10.SetActive(false);
        FeadCollider.SetActive(true);
        FeadBG.SetActive(true);
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 2.0f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            FeadBG.SetColor(alpha);
            yield return null;
        }
        if (no == 0)
        {
            ToiletBG.SetActive(true);
        }
        if (no == 1)
        {
            ToiletBG.SetActive(false);
        }
        yield return null;

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            FeadBG.SetColor(alpha);
            yield return null;
        }
        FeadCollider.SetActive(false);
        FeadBG.SetActive(false);
        yield return null;
        // no 0 continues with text 260 and no 1 with 262, so this coroutine is a link in the
        // TextUnDisp chain.
        if (no == 0)
        {
            Singleton<NGUIManager>.Instance.TextDisp(260,
                (int)TALK_ENUM.TALK_MainProto, 1);
            toolB.Chara[0].gameObject.SetActive(false);
        }
        if (no == 1)
        {
            Singleton<NGUIManager>.Instance.TextDisp(262,(int)TALK_ENUM.TALK_Light1, 11);
        }
    }

	IEnumerator EntransGhostWait()
	{
        toolB.BottomBtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Singleton<NGUIManager>.Instance.TextDisp(247, (int)TALK_ENUM.TALK_MainProto, 4);
	}

    /// <summary>
    /// Only opens text 240; TextUnDisp picks the first-visit or repeat path when it closes.
    /// </summary>
    void ExitDoorTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(240, (int)TALK_ENUM.TALK_Light1, 9);
    }

    void BookTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(276, (int)TALK_ENUM.TALK_MainProto, 1);
        toolB.Chara[0].gameObject.SetActive(false);
    }
    void BoxTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(275, (int)TALK_ENUM.TALK_MainProto, 1);
        toolB.Chara[0].gameObject.SetActive(false);
    }
    void CardTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(274, (int)TALK_ENUM.TALK_MainProto, 1);
        toolB.Chara[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// After a half-second pause, Book[1] is replaced by Book[2] and text 270 starts the clear
    /// chain.
    /// </summary>
    IEnumerator TenkeyClear()
    {
        yield return new WaitForSeconds(0.5f);
        Book[1].SetActive(false);
        Book[2].SetActive(true);
        Singleton<NGUIManager>.Instance.TextDisp(270, 
            (int)TALK_ENUM.TALK_Light1,11);
        toolB.Chara[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps one digit forward and wraps at 3, so 2 goes to 0. The sprite named "st9_btn_" plus the
    /// digit must exist. Then CheckSum counts the places where SolveInt matches AnswerInt. Example:
    /// {0,1,1} and pressing button 2 gives {0,1,2}, CheckSum 3, and the puzzle clears.
    /// </summary>
    void TenkeyPush(int no)
    {
        SolveInt[no]++;
        if (SolveInt[no] == SolveInt.Length)
            SolveInt[no] = 0;
        Tenkey[no].SetSprite("st9_btn_" + SolveInt[no]);

        int CheckSum = 0;
        for (int i = 0; i < SolveInt.Length; i++)
        {
            if (SolveInt[i] == AnswerInt[i])
                CheckSum++;
        }

        if (CheckSum == AnswerInt.Length)
        {
            //clear
            toolB.UpCloseBtn.SetActive(false);
            AudioController.Play("打开书");
            StartCoroutine(TenkeyClear());
        }
        else
        {
            AudioController.Play("天气\r\r");
        }

    }

    /// <summary>
    /// DownEvent takes no arguments, so each button needs its own wrapper to pass its index.
    /// </summary>
    void TenkeyPush0()
    {
        TenkeyPush(0);
    }
    void TenkeyPush1()
    {
        TenkeyPush(1);
    }
    void TenkeyPush2()
    {
        TenkeyPush(2);
    }

    /// <summary>
    /// This stage does nothing special when an item is used or a zoomed gimmick opens.
    /// </summary>
    public override void GimmicItemUse(string ItemBoxName)
    {
    }

    public override void GimmicItemDisp(string Name)
    {
    }
}
