/*
 * Sends a usage-count record as a GET query to the URL set on the singleton instance.
 * DataTransmission stores the kind of record and the send switch in static fields, then starts
 * DataCreate on the instance. DataCreate builds the query and shows the device activity indicator.
 * When the switch is する, it waits on Transmission, which makes the request and logs the outcome.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public enum DataType {
	ログインカウント,
	ステージ別クリアカウント,
	ステージ別プレイカウント,
	武器所持ユーザーカウント,
}

public class AppliDataTransmission : Singleton<AppliDataTransmission> {
	[Header("アプリ情報データ送信")]
	[SerializeField]
	string header1;

	public enum TransmissionType {
		する,
		しない,
	}
	
	/// <summary>
	/// These are static so the static entry point can set them before the instance coroutine reads
	/// them. DataCreate reads them before its first yield, so each call's values are used straight
	/// away.
	/// </summary>
	static DataType				データの種類 = DataType.ログインカウント;
	static TransmissionType	データ送信;
	
	public string URL;
	
	string data_url;
    
	void Awake() {
		データ送信 = TransmissionType.する;
	}
    
	/// <summary>
	/// Datas the transmission.
	/// 外部使用
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='transmission'>
	/// Transmission.
	/// </param>
	public static void DataTransmission(DataType type, bool transmission) {
		データの種類 = type;
		データ送信 = transmission ? TransmissionType.する : TransmissionType.しない;
		Singleton<AppliDataTransmission>.Instance._DataTransmission();
	}
	
	/// <summary>
	/// _s the data transmission.
	/// </summary>
	void _DataTransmission() {
		// Coroutines started by name are looked up at run time, so renaming DataCreate or
		// Transmission breaks these calls without a compile error.
		StartCoroutine("DataCreate");
	}
	
	/// <summary>
	/// Datas the create.
	/// URL 生成
	/// </summary>
	public IEnumerator DataCreate() {
		StringBuilder data = new StringBuilder();
		data.Append("?mode=");
		if(データの種類 == DataType.ログインカウント) {
			data.Append("login");
		} else if(データの種類 == DataType.ステージ別クリアカウント) {
			data.Append("goal");
		} else if(データの種類 == DataType.ステージ別プレイカウント) {
			data.Append("play");
		} else if(データの種類 == DataType.武器所持ユーザーカウント) {
			data.Append("weapon");
		}
		data.Append("&");
		data.Append("key=");
		string date = DateTime.Today.ToString("yyyyMMdd");
		// A login record's key is today's date as yyyyMMdd. A stage clear record gives
		// "?mode=goal&key=Goal", then the stored stage value, then "&count=1", appended to URL.
		if(データの種類 == DataType.ログインカウント) {
			data.Append(date);
		} else if(データの種類 == DataType.ステージ別クリアカウント) {
			data.Append("Goal");
			data.Append(Session.GetString("游戏舞台\r\r\r"));
		} else if(データの種類 == DataType.ステージ別プレイカウント) {
			data.Append(Session.GetString("游戏舞台\r\r\r"));
		} else if(データの種類 == DataType.武器所持ユーザーカウント) {
			data.Append(Session.GetString("购买武器"));
		}
		data.Append("&");
		data.Append("count=");
		if(データの種類 == DataType.ログインカウント) {
            data.Append(1);
		} else if(データの種類 == DataType.ステージ別クリアカウント) {
            data.Append(1);
		} else if(データの種類 == DataType.ステージ別プレイカウント) {
            data.Append(1);
		} else if(データの種類 == DataType.武器所持ユーザーカウント) {
            data.Append(1);
		}
		
		data_url = string.Empty;
		data_url = URL + data.ToString();
		// The indicator is started even when sending is switched to しない; in that case it is
		// stopped right away.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		if(データ送信 == TransmissionType.する) {
			Debug.Log(data_url);
			yield return StartCoroutine("Transmission");
		}
		Handheld.StopActivityIndicator();
		yield return null;
	}
    
	/// <summary>
	/// Transmission this instance.
	/// データ送信
	/// </summary>
	IEnumerator Transmission() {
        Debug.Log("DataTransmission::Transmission");
		using(WWW www = new WWW(data_url)) {
			yield return www;
			// An empty error means the request succeeded; the response text is only logged either
			// way.
			if (string.IsNullOrEmpty(www.error)) {
				// 送信成功
				Debug.Log("成功 : " + www.text);
			} else {
				// 送信エラー
				Debug.LogWarning("错误 : \r" + www.error);
			}
		}
	}
}
