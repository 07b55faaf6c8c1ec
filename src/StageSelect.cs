/*
 * Runs the stage-select scene's transitions. On load it plays the title music, shows the banner
 * and fades a cover sprite from opaque to clear. Choosing a stage fades the sprite back to opaque
 * and then loads the named scene. ScreenFlg is set on the first choice and never cleared here, so
 * only the first selection starts a transition.
 */
using UnityEngine;
using System.Collections;

//リファクタリング済み
//ステージ選択時演出
public class StageSelect : MonoBehaviour {

    //ステージ移動時の演出
    bool ScreenFlg = false; //移動中に操作できないように

    /// <summary>
    /// Fead is switched on for both fades and off only when the opening fade ends, so it stays on
    /// through the exit fade until the scene loads.
    /// </summary>
    [SerializeField]
    GameObject Fead;    //背景
    /// <summary>
    /// The opening fade runs 0.35 s and the exit fade 0.15 s. Each loop ends on a frame just past
    /// its limit, where the clamped Lerp gives exactly 0 or 1. For example, the alpha is 0.5 at
    /// 0.075 s into the exit fade.
    /// </summary>
    [SerializeField]
    UISprite FeadOutBG; //フェードアウト

    [SerializeField]
		UIAnchor Toolbar_B;//バナー計算用

    void Awake () {
			// Sets the toolbar anchor's y offset to 100 plus the saved toolpos, which defaults to
			// 0.
			Toolbar_B.pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos");
    }

    // Use this for initialization
    void Start()
    {
        //BGM
        AudioController.Play("OP");

        //広告のバナーを表示
        if (Singleton<AdManager>.Instance != null)
            Singleton<AdManager>.Instance.BannerShow("下方图标\r");

        //フェードアウト開始
        StartCoroutine(FeadOut());
    }


    //ステージセレクト受付用
    public void SelectSecene(string SeceneName)
    {
        //ボタン連打防止
        if (!ScreenFlg)
        {
            //押した時の音を出す
            AudioController.Play("按键\r");

            //移動中に操作無効
            ScreenFlg = true;

            //指定したシーンに飛ぶ
            StartCoroutine(FeadIn(SeceneName));
        }
    }

    //フェードイン
    IEnumerator FeadIn(string SeceneName)
    {
        //フェード用背景をオンにする
        Fead.SetActive(true);

        //時間を計算開始
        float starttime = Time.timeSinceLevelLoad;
        //差を結果
        float dif = Time.timeSinceLevelLoad - starttime;
        //フェードアウト時間
        float interbal = 0.15f;
        //フェードアウト中
        while (dif <= interbal)
        {
            //差を結果
            dif = Time.timeSinceLevelLoad - starttime;
            //背景をα値を操作して表示する
            float alpha = Mathf.Lerp(0, 1, dif / interbal);
            //静的メソッドでαを切り替え
            FeadOutBG.SetColor(alpha);
            //演出遅延なし
            yield return null;
        }
        //指定シーンに飛ぶ
        Application.LoadLevel(SeceneName);
    }


    //フェードアウト
    IEnumerator FeadOut()
    {
        //フェード用背景をオンにする
        Fead.SetActive(true);

        //時間を計算開始
        float starttime = Time.timeSinceLevelLoad;
        //差を結果
        float dif = Time.timeSinceLevelLoad - starttime;
        //フェードアウト時間
        float interbal = 0.35f;
        //フェードアウト中
        while (dif <= interbal)
        {
            //差を結果
            dif = Time.timeSinceLevelLoad - starttime;
            //背景をα値を操作して表示する
            float alpha = Mathf.Lerp(1, 0, dif / interbal);
            //静的メソッドでαを切り替え
            FeadOutBG.SetColor(alpha);
            //演出遅延なし
            yield return null;
        }

        //フェード用背景をオフにする
        Fead.SetActive(false);
    }


    //バックグラウンド後
    void OnApplicationPause(bool Pause)
    {
        // Pause is false when the app resumes, so the interstitial shows on return, not when the
        // app goes to the background.
        if (!Pause && Singleton < AdManager>.Instance != null)
            Singleton<AdManager>.Instance.InterstitialShow();
    }
}
