/*
 * Shows the ending screen that matches the saved "TitleBG" result and shows two banner ads. The
 * screen fades in over half a second, and the popups appear only after that fade ends. The "true"
 * ending opens the review popup directly. The "bad" ending first opens PopUp, and closing PopUp
 * leads to the review popup. Both routes are skipped once "ReviewFin" is saved. The share buttons
 * open a tweet or LINE link, and SceneChange fades to black before loading a scene.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour {

	private bool ScreenFlg = false;
	/// <summary>
	/// Empty means the review has not been done yet. The value is read from prefs only once, in
	/// Start.
	/// </summary>
	private string reviewfin = string.Empty;
	private string resulttype = string.Empty; //ゲームの結果 true or bad
	[SerializeField] private GameObject True;
	[SerializeField] private GameObject Bad;
	[SerializeField] private UISprite FeadOutBG;
	[SerializeField] private GameObject ReviewPopUp;
	[SerializeField] private GameObject PopUp;

	void Start () {
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow ("上方图标\r");
			Singleton<AdManager>.Instance.BannerShow ("下方图标\r");
		}

		reviewfin = PlayerPrefs.GetString ("ReviewFin");

		// The ending GM_St11 saved under "TitleBG". A missing key counts as "bad". Any value other
		// than "true" or "bad" shows neither ending.
		resulttype = PlayerPrefs.GetString ("TitleBG", "bad");
		if (resulttype == "true") {
			True.SetActive (true);
		} else if (resulttype == "bad") {
			Bad.SetActive (true);
		}

		StartCoroutine(FeadOut());
	}
		
	//フェードイン
	IEnumerator FeadIn(string SeceneName) {
		// The overlay starts as fully transparent black, so the alpha ramp darkens the screen from
		// nothing.
		FeadOutBG.color = new Color (0, 0, 0, 0);
		FeadOutBG.SetActive(true);
		float starttime   = Time.timeSinceLevelLoad;		//開始時間を保存
		float dif = Time.timeSinceLevelLoad - starttime;	//開始時間との差分をとる
		float interbal = 0.5F;							//0.5秒かけて
		while (dif <= interbal) {							//フェード時間が経過するまで繰り返す
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f,1f,dif / interbal);	//徐々に透明度を変化
			FeadOutBG.SetColor(alpha);
			yield return null; //1フレームごとに色変換
		}
		Application.LoadLevel (SeceneName);
	}
	//フェードアウト
	IEnumerator FeadOut() {
		// The start time is taken one frame after Start rather than during it.
		yield return null; //1フレーム分をスキップ
		float starttime   = Time.timeSinceLevelLoad;		//開始時間を保存
		float dif = Time.timeSinceLevelLoad - starttime;	//開始時間との差分をとる
		float interbal = 0.5F;								//0.5秒かけて
		while (dif <= interbal) {							//フェード時間が経過するまで繰り返す
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f,0f,dif / interbal);	//徐々に透明度を変化
			FeadOutBG.SetColor(alpha);
			yield return null; //1フレームごとに色変換
		}
		// The popup chosen depends on the ending. Any other resulttype shows no popup.
		if(resulttype == "true"){
			if (reviewfin == string.Empty) {	//レビュー後は動作させない
				ReviewPopUpDisp ();
			}
		}else if(resulttype == "bad"){
			PopupDisp ();
		}
		FeadOutBG.SetActive (false);
		yield return null; //1フレーム分をスキップ
	}

	//ポップアップ表示
	public void PopupDisp (){
		PopUp.SetActive (true);
	}
	//ポップアップ非表示
	public void PopupUnDisp (){
		AudioController.Play("按键\r");	
		PopUp.SetActive (false);

		// This makes the bad-ending route end at the review popup too, unless a review was already
		// recorded.
		if (reviewfin == string.Empty) {	//レビュー後は動作させない
			ReviewPopUpDisp ();
		}
	}

	//ポップアップ表示
	public void ReviewPopUpDisp (){
		ReviewPopUp.SetActive (true);
	}
	//ポップアップ非表示
	public void ReviewPopUpUnDisp (){
		AudioController.Play("按键\r");
		ReviewPopUp.SetActive (false);
	}

	//シーン遷移
	public void SceneChange(string scene_name){
		StartCoroutine(FeadIn (scene_name));
	}

	//レビュー画面
	public void ReviewPush (){
		AudioController.Play("按键\r");
		// Saving "Fin" makes later loads of this scene read a non-empty reviewfin, which skips
		// both review popup paths.
		PlayerPrefs.SetString ("ReviewFin","Fin");
		string reviewurl = PlayerPrefs.GetString ("reviewurl");
		Application.OpenURL (reviewurl);
	}
	//twitter
	public void BtnTweetPush () {
		AudioController.Play("按键\r");
		StartCoroutine (Tweet ());
	}
	//サーバサイドからツイート文を取得する
	private IEnumerator Tweet () {
		var getMessageUrl = "http://tweets.example/schoolhorror/twitter/str_a.php";
		var form = new WWWForm ();
		// The server receives a fixed com value of 1 and the saved score, and it answers with the
		// tweet text.
		form.AddField ("com",1);
		form.AddField ("point", PlayerPrefs.GetInt("MyScore"));
		using(WWW www = new WWW(getMessageUrl,form)) {
			yield return www;
			// Without the server's text there is nothing to tweet.
			if(!string.IsNullOrEmpty(www.error))
				yield break;

			string format = "https://twitter.com/intent/tweet?&text={0}";
			// The server text is URL-escaped so that spaces and symbols survive as the text query
			// parameter.
			string url = string.Format(format, WWW.EscapeURL (www.text));
			Application.OpenURL(url);
		}
	}
	//LINE
	public void BtnLinePush (){
		AudioController.Play("按键\r");	
		// If "lineurl" was never saved, the message holds only the fixed title text.
		string text = "『恐怖逃脱游戏 逃离幽灵栖息的校园』→\r\r\r" + PlayerPrefs.GetString("lineurl",string.Empty);
		string url = "http://line.me/R/msg/text/?"+WWW.EscapeURL (text);
		Application.OpenURL(url);
	}

	/// <summary>
	/// When the app resumes from pause, an interstitial ad is shown if the ad manager exists.
	/// </summary>
	void OnApplicationPause(bool Pause){
		if (!Pause) {
			if (Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.InterstitialShow ();
			}
		}
	}
}
