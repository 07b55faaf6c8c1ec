/*
 * Central UI controller, reached through Singleton<NGUIManager>.Instance. It opens and closes
 * gimmick and item close-ups, text, menu and hint panels, and keeps ad banners, the UpCollider
 * blocker and sound effects in step with them. gimmic_up_flg and gimmic_item_up_flg record which
 * close-up is open. TextUnDisp and the menu methods read these flags to decide what to close or
 * which banner to swap. Scene moves fade FeadBG in over 0.4 seconds before the new scene loads.
 */
using UnityEngine;
using System.Collections;

public class NGUIManager : Singleton<NGUIManager>
{
    [SerializeField]
    private GameObject GM;
    [SerializeField]
    private GimmicGroup gimmic_group;
    [SerializeField]
    private GimmicItemGroup gimmic_item_group;
    [SerializeField]
    private NGUI_Info info;
    [SerializeField]
    private NGUI_Toolbar_T toolT;
    [SerializeField]
    private NGUI_Toolbar_B toolB;

    [SerializeField]
    private GameObject Rectangle;
    [SerializeField]
    private GameObject Fead;
    [SerializeField]
    private UISprite FeadBG;

    private GameObject UpCollider;

    private string adEnable = string.Empty;

    public bool gimmic_up_flg = false;
    public bool gimmic_item_up_flg = false;
    
	void Awake()
    {
        // Awake finds its collaborators by tag and overwrites any serialized values, so every one
        // of these tags must exist in the scene or Awake throws.
        GM = GameObject.FindGameObjectWithTag("GameManager");
        gimmic_group = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
        gimmic_item_group = GameObject.FindGameObjectWithTag("GimmicItemGroup").GetComponent<GimmicItemGroup>();
        UpCollider = GameObject.FindGameObjectWithTag("UpCollider");
        // UpCollider starts hidden and is shown while a close-up or text panel is open.
        UpCollider.SetActive(false);
        // Rectangle and interstitial ad calls run only while this preference is "adon", which is
        // also the value used when the key is unset.
        adEnable = PlayerPrefs.GetString("adEnable", "adon");
	}
    
    //ギミック表示
    public void GimmicDisp()
    {
        AudioController.Play("特写镜头\r");
        // The flag marks a gimmick close-up as open for TextUnDisp and for the menu's banner
        // choice.
        gimmic_up_flg = true;
        toolB.GimmicDisp();
        UpCollider.SetActive(true);
        // Each AdManager call is guarded by a null check so the UI still works without an
        // AdManager; the bottom banner is swapped for the close-up banner here and swapped back in
        // the UnDisp methods.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide("下方图标\r");
            Singleton<AdManager>.Instance.BannerShow("特写镜头图标\r\r");
        }
    }

    public void GimmicUnDisp()
    {
        AudioController.Play("按键\r");
        gimmic_up_flg = false;
        UpCollider.SetActive(false);
        toolB.GimmicUnDisp();
        // RedisplayCheck runs before GimmicUnDisp because it reads which gimmick object is still
        // active, and GimmicUnDisp deactivates them all.
        bool re_disp_flg = gimmic_group.RedisplayCheck();
        gimmic_group.GimmicUnDisp();
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("下方图标\r");
            Singleton<AdManager>.Instance.BannerHide("特写镜头图标\r\r");
        }
        if (re_disp_flg)
        {
            gimmic_group.Redisplay();
            UpCollider.SetActive(true);
        }
    }

    //アイテム取得
    public void GimmicItemDisp(string ItemBoxName)
    {
            AudioController.Play("特写镜头\r");
            gimmic_item_up_flg = true;
            // Opening an item close-up first closes any gimmick close-up, both its objects and its
            // toolbar state, so only the item flag remains set.
            gimmic_up_flg = false;
            gimmic_group.GimmicUnDisp();
            gimmic_item_group.GimmicItemDisp(ItemBoxName);
            toolB.GimmicUnDisp();
            toolB.GimmicItemDisp();
            UpCollider.SetActive(true);
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerHide("下方图标\r");
                Singleton<AdManager>.Instance.BannerShow("特写镜头图标\r\r");
            }
    }

    public void GimmicItemUnDisp()
    {
        AudioController.Play("按键\r");
        gimmic_item_up_flg = false;
        gimmic_item_group.GimmicItemUnDisp();
        toolB.GimmicItemUnDisp();
        UpCollider.SetActive(false);
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("下方图标\r");
            Singleton<AdManager>.Instance.BannerHide("特写镜头图标\r\r");
        }
    }

    //テキスト表示
    public void TextDisp(int TextNo)
    {
        toolB.TextDisp(TextNo);
        UpCollider.SetActive(true);
    }
    public void TextDisp(int TextNo, int CharaNo, string FaceNo)
    {
        toolB.TextDisp(TextNo, CharaNo, FaceNo);
        UpCollider.SetActive(true);
    }
    public void TextDisp(int TextNo,string FaceNo1,string FaceNo2, string DispWicht)
    {
        toolB.TextDisp(TextNo, FaceNo1, FaceNo2, DispWicht);
        UpCollider.SetActive(true);
    }
    public enum AJUST_DIRECTION { Left, Right }
    /// <summary>
    /// These overloads turn numbers or enums into strings and forward them: TextDisp(3, 2, 5) calls
    /// TextDisp(3, 2, "5"), and AJUST_DIRECTION.Left is passed as "Left".
    /// </summary>
    public void TextDisp(int TextNo, int CharaNo, int FaceNo) { TextDisp(TextNo, CharaNo, FaceNo.ToString()); }
    public void TextDisp(int TextNo, int FaceNo1, int FaceNo2, AJUST_DIRECTION DispWicht) { TextDisp(TextNo, FaceNo1.ToString(), FaceNo2.ToString(), DispWicht.ToString()); }
    public void TextDisp(int TextNo, TextManager.TYPE_LABEL Type, string FaceNo) { TextDisp(TextNo, (int)Type, FaceNo); }
    public void TextUnDisp()
    {
        AudioController.Play("按键\r");           
        // While toolB.TextBeeline is true, a tap reveals all remaining text instead of closing;
        // only a later tap closes the text and any open close-up.
        if (toolB.TextBeeline)
        {
            toolB.TextDispAll();
        }
        else
        {
            UpCollider.SetActive(false);
            // Both flags are checked, so whichever close-up is open closes together with its text.
            if (gimmic_up_flg)
            {
                GimmicUnDisp();
            }
            if (gimmic_item_up_flg)
            {
                GimmicItemUnDisp();
            }
            toolB.TextUnDisp();
        }
    }

    //メニュー表示
    public void MenuDisp()
    {
        AudioController.Play("按键\r");
        info.MenuDisp();   
        if (Singleton<AdManager>.Instance != null)
        {
            // The banner hidden for the menu is the one showing in the current view: the close-up
            // banner when either flag is set, otherwise the bottom banner; MenuUnDisp restores the
            // same one.
            if (gimmic_up_flg || gimmic_item_up_flg)
            {
                Singleton<AdManager>.Instance.BannerHide("特写镜头图标\r\r");
            }
            else
            {
                Singleton<AdManager>.Instance.BannerHide("下方图标\r");
            }
        }
    }
    public void MenuUnDisp()
    {
        AudioController.Play("按键\r");
        info.MenuUnDisp();
        if (Singleton<AdManager>.Instance != null)
        {
            if (gimmic_up_flg || gimmic_item_up_flg)
            {
                Singleton<AdManager>.Instance.BannerShow("特写镜头图标\r\r");
            }
            else
            {
                Singleton<AdManager>.Instance.BannerShow("下方图标\r");
            }
        }
    }
    //シーン移動
    public void StageArrow(string vectol)
    {
        AudioController.Play("按键\r");
        toolB.StageArrow(vectol);
    }

    //アイテム取得
    public void ItemGet(string GetItemName)
    {
        AudioController.Play("获得道具\r\r\r");
        toolT.ItemGet(GetItemName);
    }
    public void ItemDelete(string UseItemName)
    {
        toolT.ItemDelete(UseItemName);
    }

    public void GimmicItemName(string ItemBoxName)
    {
        toolT.GimmicItemUnDisp(ItemBoxName);
    }
    public void UseItem(string ItemBoxName)
    {
        // The slot number is the last character of the name, so "item_box_book_02" gives 2; a name
        // that does not end in a digit makes int.Parse throw.
        toolT.UseItem(int.Parse(ItemBoxName.Substring(ItemBoxName.Length-1)));
    }
    //ヒント表示
    public void HintDisp()
    {
        AudioController.Play("按键\r");
        if (Singleton<AdManager>.Instance != null && adEnable == "adon" )
        {
            Singleton<AdManager>.Instance.RectangleHide("菜单\r\r");
        }

        toolT.HintDisp();
    }

    public void HintUnDisp()
    {
        AudioController.Play("按键\r");
        if (Singleton<AdManager>.Instance != null && adEnable == "adon" )
        {
            Singleton<AdManager>.Instance.RectangleShow("菜单\r\r");
        }

        toolT.HintUnDisp();
    }

    public void RectangleDisp() { Rectangle.SetActive(true); }
    public void RectangleUnDisp() { Rectangle.SetActive(false); }
    
    //アプリ
    public void MoreAppBtnPush()
    {
        AudioController.Play("按键\r");
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.MoreAppShow();
        }
    }
    //不具合報告
    public void BtnReportPush()
    {
        AudioController.Play("按键\r");
        string to = "support@studio.example";
        string subject = "恐怖逃脱游戏 逃离幽灵栖息的校园：不良报告\r\r\r\r";
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        subject += "ver" + "100";
        Application.OpenURL("mailto:" + to + "?subject=" + subject);
    }
    //ナマエを出そう
    public void BtnAsobiPush()
    {
        AudioController.Play("按键\r");
        Application.OpenURL("http://apps.studio.example/more");
    }

    //ゲーム終了
    public void ReviewPush()
    {
        AudioController.Play("按键\r");
        // Marks the review as done before opening the URL stored under reviewurl.
        PlayerPrefs.SetString("ReviewFin", "Fin");
        string URL = PlayerPrefs.GetString("reviewurl");
        Application.OpenURL(URL);
    }
    public void SceneHome()
    {
        AudioController.Play("按键\r");
        Application.LoadLevel("Title");
    }

    //シーン移動
    public void SceneRetry()
    {
        AudioController.Play("按键\r");
        // Scene names are "st" plus a stage number, so in "st15" the parsed number is 15; retry
        // loads "st15" and SceneNext loads "st16". A scene name without a numeric tail makes
        // int.Parse throw.
        int st = int.Parse(Application.loadedLevelName.Substring(2));
        var scene_name = "st" + st;
        SceneChange(scene_name);
    }
    public void SceneNext()
    {
        AudioController.Play("按键\r");
        int st = int.Parse(Application.loadedLevelName.Substring(2));
        st++;
        var scene_name = "st" + st;
        SceneChange(scene_name);

    }


    //シーンチェンジ
    public void SceneChange(string scene_name)
    {
        // Fead is activated before the coroutine starts so the overlay is present while its alpha
        // rises.
        Fead.SetActive(true);
        StartCoroutine(FeadInAnime(scene_name));
    }

    //コルーチン
    private IEnumerator FeadInAnime( string scene_name )
    {
        // diff starts at 0 and alpha is diff / 0.4 clamped by Lerp, so 0.2 s in gives 0.5. The
        // loop ends only after more than 0.4 s, so its last frame sets alpha 1, and one more frame
        // passes before the load.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.4f;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);//だんだん近づく
            FeadBG.SetColor(alpha);
            yield return null;
        }
        yield return null;
        Application.LoadLevel(scene_name);
    }
    
    void OnApplicationPause(bool Pause)
    {
        // When the app resumes (Pause is false), an interstitial is shown if ads are enabled.
        if (!Pause)
        {
            if (Singleton<AdManager>.Instance != null && adEnable == "adon")
            {
                Singleton<AdManager>.Instance.InterstitialShow();
            }
        }
    }
}
