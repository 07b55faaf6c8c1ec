/*
 * Drives the title scene. Start picks a background from the saved clear result, shows the banner,
 * waits for a log upload and the opening fade, and then either stops or opens a dialog. Each Go
 * method plays a tap sound, and the first one to run sets ScreenFlg and fades FeadOutBG to opaque
 * before loading its scene. FeadOut hides FeadOutBG at its end, and FeadIn shows it again before
 * fading.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {
    //ステージ移動時の演出
    bool ScreenFlg = false; //移動中に操作できないように
    [SerializeField]
    UISprite FeadOutBG; //フェードアウト

    //アクションマンプラグイン
    [SerializeField]
    ActPackage actpackage;

    InstallCheckPlugin ic;
    string url;

    //発行打った回答
    public AppliQuestionnaire answer;

    //背景変更演出の記録用
    string AllClear = string.Empty;

    //背景の変更
    [SerializeField]
    GameObject[] BG;

    /// <summary>
    /// TitleBG selects the background: an empty value shows BG[0], "bad" shows BG[1], "true" shows
    /// BG[2], and any other value shows none of them. The log upload and the fade run one after the
    /// other, because each is awaited.
    /// </summary>
    IEnumerator Start()
    {
		AudioController.Play ("OP");


        //背景の切替え
        //変更情報取得
        string BgChange = PlayerPrefs.GetString("TitleBG",string.Empty);
        //アクマ変更演出クリア記録取得
        string AllClear = PlayerPrefs.GetString("AllClear", string.Empty);
        //キーがない場合は初回クリア
        if (BgChange == string.Empty)
            BG[0].SetActive(true);
        //BADクリア
        if (BgChange == "bad")
            BG[1].SetActive(true);
        //TRUEクリア
        if (BgChange == "true")
            BG[2].SetActive(true);

        //広告のバナーを表示
        if (Singleton<AdManager>.Instance != null)
            Singleton<AdManager>.Instance.BannerShow("下方图标\r");
			
		//データ送信を待つ
		yield return StartCoroutine(Singleton<DataTransmission>.Instance.logToServer());
        //フェードアウト開始
        yield return StartCoroutine(FeadOut());

        //クリアしていて、演出を見ていない時はアンケートを出さない
        if (BgChange != string.Empty && AllClear == string.Empty)
        {
            //演出を見たき記録を残す
            if (BgChange == "true")
                PlayerPrefs.SetString("AllClear", "AllClear");
            // Reached when a result is saved but AllClear is not. This code writes AllClear only
            // for a "true" result, so after a "bad" result this early exit is taken on each
            // launch.
            yield break;
        }

        //もしアクションマンプラグインで認証されれていて未認証の場合は認証完了画面を出力
        if (actpackage.EnableDisplay() && !actpackage.ViewStat)
        {
            // Shown when the plugin reports it can display and has not been viewed yet, and in
            // that case the questionnaire is skipped.
            actpackage.Display();
        }else{
            AnswerCheck();
        }

    }

    //アンケートアンサー
    public void AnswerCheck()
    {
        // Start reaches this only when no clear result is pending and the plugin screen is not
        // shown.
        answer.IsActive = true;
    }

    //ステージセレクト受付用
    public void GoStage()
    {
        //押した時の音を出す
		AudioController.Play ("按键\r");

        //移動中に操作無効
        if (!ScreenFlg)
        {
            // The sound above plays on every tap, but only the first tap starts the fade, because
            // ScreenFlg is not reset before the scene changes.
            ScreenFlg = true;

            //指定したシーンに飛ぶ
            StartCoroutine(FeadIn("st1"));
        }

		//シーン「st1」へ移動

    }
    //ステージ選択受付用
    public void GoStageSelect()
    {
        //押した時の音を出す
		AudioController.Play ("按键\r");

        //移動中に操作無効
        if (!ScreenFlg)
        {
            ScreenFlg = true;

            //指定したシーンに飛ぶ
            StartCoroutine(FeadIn("StageSelect"));
        }

    }

    /// <summary>
    /// Follows the same pattern as GoStage and GoStageSelect, loading the Ghost scene. Each exit
    /// fade lasts 0.25 s, the same as the opening fade.
    /// </summary>
    public void GoGhost()
    {
        //押した時の音を出す
        AudioController.Play("按键\r");

        //移動中に操作無効
        if (!ScreenFlg)
        {
            ScreenFlg = true;

            //指定したシーンに飛ぶ
            StartCoroutine(FeadIn("Ghost"));
        }
    }

    //フェードイン
    IEnumerator FeadIn(string SeceneName)
    {
        //非表示解除
        FeadOutBG.SetActive(true);

        //時間を計算開始
        float starttime = Time.timeSinceLevelLoad;
        //差を結果
        float dif = Time.timeSinceLevelLoad - starttime;
        //フェードアウト時間
        float interbal = 0.25f;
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
        //時間を計算開始
        float starttime = Time.timeSinceLevelLoad;
        //差を結果
        float dif = Time.timeSinceLevelLoad - starttime;
        //フェードアウト時間
        float interbal = 0.25f;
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
        //表示を消す
        FeadOutBG.SetActive(false);

        // Waits one more frame after hiding the sprite, so Start resumes a frame later.
        yield return null;
    }

}
