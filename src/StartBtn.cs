using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// WaitForSeconds uses scaled time, so a zero timeScale delays loading "1st".
	/// </summary>
	IEnumerator StartGame()
	{

		yield return new WaitForSeconds(1f);
		

		//シーンチェンジ
		Application.LoadLevel("1st");
	}


}
