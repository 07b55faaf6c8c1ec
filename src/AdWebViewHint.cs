/*
 * Shows a stage hint page in a native web view placed below a given UI point, and swaps the ad
 * banner for it. HintShow works out the top margin and starts HintView, which builds the web view
 * and loads the page for that stage. SetVisibilityOn and SetVisibilityOff then switch the view,
 * the HintCollider blocker and the banner together, so they need HintView to have run first.
 * Showing the hint also posts a log entry to the server.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewHint : MonoBehaviour {

    //バナーURL
    string UrlMenu;
    WebViewObject webViewObjectHint;

    //WEBの高さの位置調整用
    int height;

    //UI表示かを受け取る
    NGUIManager UI;

    //当たり判定をWebViewの外側にもてせておく用
    [SerializeField]
    GameObject HintCollider;

    // Use this for initialization
    void Start()
    {
        // Caches the NGUIManager whose gimmic flags later pick which of two labels is passed to
        // the AdManager banner calls.
        UI = GameObject.Find("UI Root").GetComponent<NGUIManager>();

        //当たり判定をWebViewの外側にもてせておく用
        HintCollider = GameObject.FindGameObjectWithTag("HintCollider");
        // The tagged object replaces any value set in the inspector, and it stays hidden until the
        // hint view is made visible.
        HintCollider.SetActive(false);
    }

    public void HintShow(int StNo,Transform pos = null,Camera adcame = null)
    {
        // Unity screen y counts up from the bottom, so subtracting it from Screen.height gives the
        // distance from the top edge. For example, Screen.height 1920 and a point at y 1400 give a
        // 520 pixel top margin. Without both arguments the view starts at the top edge.
        if (pos!=null&&adcame!=null)
        {
            //高さ計算
            height = Screen.height - (int)adcame.WorldToScreenPoint(pos.position).y - 0;
        }
        else
        {
            height = 0;
        }


        // The coroutine is started by name, so the stage number travels as its single argument.
        StartCoroutine("HintView",StNo);
    }

    public IEnumerator HintView(int StageNo)
    {
        UrlMenu     = "http://hint-server.example/game/hint_android.php?os=1&10145&" + "stage="+ StageNo +"&review=ReviewOK";
        // Each call makes a new GameObject and points webViewObjectHint at it, so later visibility
        // calls act on the newest view.
        webViewObjectHint = (new GameObject("webViewObjectHint")).AddComponent<WebViewObject>();
        // Messages sent from the page's JavaScript are only written to the log.
        webViewObjectHint.Init((msg) => {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        });

        //広告ボード表示
        webViewObjectHint.LoadURLWithData(UrlMenu);


        //余白とりあえず
        webViewObjectHint.SetMargins(0, height, 0, 0);
        yield return 0;
    }


    public void SetVisibilityOn()
    {
        //広告のバナーを非表示
        if (Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI!=null)
            if (UI.gimmic_up_flg || UI.gimmic_item_up_flg)
                Singleton<AdManager>.Instance.BannerHide("特写镜头图标\r\r");
            else
                Singleton<AdManager>.Instance.BannerHide("下方图标\r");

        //データ送信を待つ
        StartCoroutine(logToServer());
		HintCollider.SetActive(true);
		webViewObjectHint.SetVisibility(true);
 
    }


	public void SetVisibilityOff()
	{
        //広告のバナーを再表示
        if (Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI!=null)
            if (UI.gimmic_up_flg || UI.gimmic_item_up_flg)
                Singleton<AdManager>.Instance.BannerShow("特写镜头图标\r\r");
            else
                Singleton<AdManager>.Instance.BannerShow("下方图标\r");

        HintCollider.SetActive(false);
        webViewObjectHint.SetVisibility(false);
	}

    IEnumerator logToServer()
    {
        //ログ送信
        WWWForm form = new WWWForm();
        // Sends the stored hash, or an empty string if none was saved, with os 1 as a POST form;
        // the coroutine resumes when the request finishes.
        form.AddField("hash", PlayerPrefs.GetString("hash"), System.Text.Encoding.UTF8);
        form.AddField("os", 1);
        string url = PublicMethod.StringBuild("http://hint-server.example/game/","hint_update.php");
        using (WWW www = new WWW(url, form))
        {
            yield return www;
            try
            {
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("错误 : \r" + e.Message);
            }
        }
    }
}
