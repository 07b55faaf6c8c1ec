using UnityEngine;
using System.Collections;

public class Ghost : MonoBehaviour {

	private bool ScreenFlg = false;
	private int ScrollCnt = 0;
	/// <summary>
	/// Unlock flags indexed by entry, not by stage order: stage 6 unlocks index 1, stage 7 index 0,
	/// stage 8 index 2, and index 3 needs the "true" ending. With ClearStageNo 7, entries 0 and 1
	/// are unlocked.
	/// </summary>
	private bool[] Disp = new bool[4];
	[SerializeField] private GameObject Fead;
	[SerializeField] private UISprite FeadOutBG;
	[SerializeField] private GameObject[] GhostObj;
	[SerializeField] private GameObject[] DummyObj;
	[SerializeField] private GameObject RightBtn;
	[SerializeField] private GameObject LeftBtn;
	[SerializeField] private UILabel  DummyName3;

	void Start () {
		AudioController.Play("OP");

		int ClearStageNo = PlayerPrefs.GetInt("ClearStageNo");
		if(ClearStageNo >= 6){
			Disp[1] = true;
		}
		if(ClearStageNo >= 7){
			Disp[0] = true;
		}
		if(ClearStageNo >= 8){
			Disp[2] = true;
		}

		if(PlayerPrefs.GetString("TitleBG") == "true"){
			Disp[3] = true;
		}else if(PlayerPrefs.GetString("TitleBG") == "bad"){
			DummyName3.text = "④木田由美";
		}

		// Only entry 0 is set here because ScrollCnt starts at 0. The other entries are switched
		// when the player scrolls to them.
		if(Disp[0]){
			GhostObj[0].SetActive(true);
			DummyObj[0].SetActive(false);
		}

		StartCoroutine(FeadOut());
	}

	//矢印ボタンを押した
	public void ArrowBtnPush(string name){
		AudioController.Play("按键\r");
		if(name == "RightBtn"){
			ScrollCnt++;
			// The right arrow hides on the last index. With four entries it disappears when
			// ScrollCnt reaches 3.
			if(ScrollCnt == GhostObj.Length - 1){
				RightBtn.SetActive(false);
			}
			if(!LeftBtn.activeSelf){
				LeftBtn.SetActive(true);
			}
		}else if(name == "LeftBtn"){
			ScrollCnt--;
			if(ScrollCnt == 0){
				LeftBtn.SetActive(false);
			}
			if(!RightBtn.activeSelf){
				RightBtn.SetActive(true);
			}
		}

		// Every pair is hidden first so that exactly one object, the ghost or its dummy, stays
		// visible for the current index.
		for(int i=0; i<GhostObj.Length;i++){
			GhostObj[i].SetActive(false);
			DummyObj[i].SetActive(false);
		}
		if(Disp[ScrollCnt]){
			GhostObj[ScrollCnt].SetActive(true);
		}else{
			DummyObj[ScrollCnt].SetActive(true);
		}
	}

	//遷移先に合わせたフェードの呼び出し
	public void SelectSecene(string SeceneName) {
		if(!ScreenFlg){
			AudioController.Play("按键\r");
			ScreenFlg = true;
			// The opening fade-out may still run; it would fight this fade and then hide it.
			StopAllCoroutines();
			StartCoroutine(FeadIn(SeceneName));
		}
	}
	//フェードイン
	IEnumerator FeadIn(string SeceneName) {
		Fead.SetActive(true);
		float starttime   = Time.timeSinceLevelLoad;		//開始時間を保存
		float dif = Time.timeSinceLevelLoad - starttime;	//開始時間との差分をとる
		float interbal = 0.25F;							//0.25秒かけて
		// The loop runs one frame past the interval, so the last frame has dif above 0.25. Lerp
		// clamps that to full opacity before the scene loads.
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
		Fead.SetActive(true);
		float starttime   = Time.timeSinceLevelLoad;		//開始時間を保存
		float dif = Time.timeSinceLevelLoad - starttime;	//開始時間との差分をとる
		float interbal = 0.35F;								//0.35秒かけて
		while (dif <= interbal) {							//フェード時間が経過するまで繰り返す
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f,0f,dif / interbal);	//徐々に透明度を変化
			FeadOutBG.SetColor(alpha);
			yield return null; //1フレームごとに色変換
		}
		// The fade overlay is turned off once it is fully transparent.
		Fead.SetActive(false);
	}

	void OnApplicationPause(bool Pause){
		if (!Pause) {
			if (Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.InterstitialShow ();
			}
		}
	}

}
