/*
 * Runs a game-over screen. Start plays a sound, shows a banner ad if an AdManager instance exists,
 * and starts a timed coroutine. The coroutine fades out a cover sprite, reveals the blood objects
 * one by one, shows the logo, animates the hands and fades in the buttons, then enables the button
 * colliders. A button press calls SelectSecene, which hides the banner, fades the cover back in
 * and loads the named scene. ScreenFlg lets only one transition start.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour
{
    //シーン遷移中フラグ
    private bool ScreenFlg = false;
    [SerializeField]
    private UISprite FeadOutBG;
    [SerializeField]
    private GameObject Obj;
    [SerializeField]
    private GameObject Logo;
    [SerializeField]
    private GameObject[] Blooad;
    [SerializeField]
    private UI2DSprite[] Hand;
    [SerializeField]
    private UI2DSprite[] Bottons;
    [SerializeField]
    private UIAnchor Toolbar_B;

    private void Awake()
    {
        // Lifts the toolbar 100 pixels plus the saved "toolpos" offset, which defaults to 0.
        Toolbar_B.pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos", 0);
    }
    void Start()
    {
        AudioController.Play("GAMEOVER");
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("下方图标\r");
        }
        StartCoroutine(GameOverAnime());
    }

    /// <summary>
    /// ゲームオーバーアニメーション
    /// </summary>
    IEnumerator GameOverAnime()
    {
        yield return null;
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.35f;
        // Alpha goes from 1 to 0 over 0.35 s; at dif 0.175 it is 0.5. Lerp clamps t, so the last
        // pass sets 0.
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, dif / interbal);
            FeadOutBG.SetColor(alpha);
            yield return null;
        }
        FeadOutBG.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        int cnt = 0;
        // Turns on one Blooad entry every 0.2 s, so three entries take about 0.6 s.
        while (cnt < Blooad.Length)
        {
            Blooad[cnt].SetActive(true);
            cnt++;
            yield return new WaitForSeconds(0.2f);
        }

        Logo.SetActive(true);
        Obj.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        starttime = Time.timeSinceLevelLoad;
        dif = Time.timeSinceLevelLoad - starttime;
        interbal = 2.0f;
        // Only y changes to -80; x and z keep the hand's starting values.
        Vector3 Handpos = Hand[0].transform.localPosition;
        Handpos.y = -80;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            // Scaling t by 2.4 makes the fill reach 1 at dif ≈ 0.83 s of the 2 s; after that Lerp
            // stays clamped at 1.
            float fillamont = Mathf.Lerp(0.4f, 1f, dif / interbal * 2.4f);
            Hand[0].transform.localPosition = Vector3.Lerp(Hand[0].transform.localPosition, Handpos, dif / interbal);
            Hand[1].fillAmount = fillamont;
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        starttime = Time.timeSinceLevelLoad;
        dif = Time.timeSinceLevelLoad - starttime;
        interbal = 0.5f;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1f, dif / interbal);
            for (int i = 0; i < Bottons.Length; i++)
            {
                Bottons[i].color = new Color(1f, 1f, 1f, alpha);
            }
            yield return null;
        }

		// A missing "adEnable" key counts as "adon".
		if(PlayerPrefs.GetString("adEnable","adon") == "adon" && Singleton<AdManager>.Instance != null){
            Singleton<AdManager>.Instance.InterstitialShow();
        }
        // The buttons become clickable only here, after every animation and the optional
        // interstitial.
        for (int i = 0; i < Bottons.Length; i++)
        {
            Bottons[i].collider2D.enabled = true;
        }
    }

    /// <summary>
    /// シーン遷移
    /// </summary>
    /// <param name="SeceneName">Secene名</param>
    public void SelectSecene(string SeceneName)
    {
        if (!ScreenFlg)
        {
            AudioController.Play("按键\r");
            ScreenFlg = true;
            StartCoroutine(FeadIn(SeceneName));
        }
    }

    /// <summary>
    /// 画面フェードイン 次のSeceneを呼びます
    /// </summary>
    IEnumerator FeadIn(string SeceneName)
    {
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide("下方图标\r");
        }

        FeadOutBG.SetActive(true);
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.35f;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, dif / interbal);
            FeadOutBG.SetColor(alpha);
            yield return null;
        }
        // Runs only once the cover is fully opaque.
        Application.LoadLevel(SeceneName);
    }
}
