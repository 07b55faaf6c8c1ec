using UnityEngine;
using System.Collections;

using System;
using System.Text;

/// <summary>
/// Sends the login log to the game server. The server's reply becomes the player's "hash", which
/// every later log sends, when none is stored yet.
/// </summary>
public class DataTransmission : MonoBehaviour {

	public IEnumerator logToServer() {
		WWWForm form = new WWWForm();
		form.AddField("hash",PlayerPrefs.GetString("hash"),Encoding.UTF8);
		form.AddField("os",1);

		string url = PublicMethod.StringBuild("http://game-server.example/schoolhorror/", "login_update.php");
		using (WWW www = new WWW(url, form))
		{
			yield return www;

			try{
				// 初回ログイン時だけ返ってきたハッシュを保存
				if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text) && PlayerPrefs.GetString("hash") == string.Empty)
				{
					PlayerPrefs.SetString("hash", www.text.Trim());
				}
			}
			catch (Exception e) {
				Debug.LogWarning("错误 : \r" + e.Message);
			}
		}
	}
}
