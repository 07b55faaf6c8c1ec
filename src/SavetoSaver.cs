/*
 * Records a stage clear. It raises the highest cleared stage in PlayerPrefs and marks this stage
 * cleared. It then posts the stored hash, the OS code and the stage number to the game server as a
 * form.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Text;
using System.Collections.Generic;

public class SavetoSaver : MonoBehaviour {
	
	string StageNo;
	
	// Use this for initialization
	void Start () 
	{
		StageNo = Application.loadedLevelName.Substring(2);
	}

	public void StageSave()
	{
		// 段階式解放(ステージをなんか進めたら解放)は、大きい数字を現在セーブの数字に入れる
		int ClearNo = PlayerPrefs.GetInt("ClearStageNo", 0);
		int LoadStageNo = int.Parse(StageNo); 
		// Only raises the value: with 3 stored, clearing stage 5 saves 5, but clearing stage 2
		// leaves 3.
		if(LoadStageNo > ClearNo)
		{
			PlayerPrefs.SetInt("ClearStageNo", LoadStageNo);
		}

		// 表示したらクリアにする
		PlayerPrefs.SetString("ClearStage_" + StageNo, "clear");

		StartCoroutine(logToServer());
	}

	IEnumerator logToServer() {
		WWWForm form = new WWWForm();
		form.AddField("hash",PlayerPrefs.GetString("hash"),Encoding.UTF8);
		form.AddField("os",1);
	    form.AddField("clearstage",StageNo);
		
		string url = PublicMethod.StringBuild("http://game-server.example/schoolhorror/", "clear_update.php");
		using (WWW www = new WWW(url, form))
		{
			// The coroutine waits here until the server request completes.
			yield return www;
			
			try{
			}
			catch (Exception e) {
	            Debug.LogWarning("错误 : \r" + e.Message);
	        }
		}
	}
}
