/*
 * Fetches a settings XML from a fixed server URL when the component wakes and copies each
 * setting's text into PlayerPrefs, where other code reads it by key. Awake creates the document
 * and calls LoadingXml, which skips the fetch if the last attempt, stamped in PlayerPrefs under
 * getSettingXmlTime, falls inside the updateRag window. Any exception while loading or reading
 * nodes sends control to LoadFaild, which writes fallback values.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

using UnityEngine;

public class LoadXml : MonoBehaviour
{
	private string XMLFilePath;
	private string adEnable = "";
	private string bannermode = "";
	private string bigbannermode = "";
	private string wallmode = "";
	private int actadRate;
	private int interstitialmenurate;
	private int toolpos;
	private XmlDocument doc;
	private XmlNodeList nodeListtext;
	/// <summary>
	/// Negative minute offset that sets the refresh window: with -1 a fetch happens only once at
	/// least one minute has passed since the saved stamp.
	/// </summary>
	public int updateRag = -1;

	void Awake()
	{
		doc = new XmlDocument();
		doc.XmlResolver = null;
		LoadingXml();
	}
	
	void LoadingXml()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("http://game-config.example/schoolhorror/");

		sb.Append("init_and.php");
		sb.Append("?version=");
		sb.Append("100");
		XMLFilePath = sb.ToString();
		Debug.Log("XMLFilePath------------>" + XMLFilePath);
		
		Debug.Log("LoadXml:" + XMLFilePath);
		Debug.Log("LoadXml:before_15min=" + DateTime.Now.AddMinutes(-1).ToString());
		Debug.Log("LoadXml:before_15min=" + DateTime.Now.ToString());
		Debug.Log("LoadXml:prefsdate=" + DateTime.Parse(PlayerPrefs.GetString( "getSettingXmlTime","01/01/2000 00:00:00")));
		Debug.Log("compeaaaaaaaaaa=" + DateTime.Compare(DateTime.Now.AddMinutes(updateRag), DateTime.Parse(PlayerPrefs.GetString( "getSettingXmlTime","01/01/2000 00:00:00") )));
		
		// Example with updateRag -1: stamp 12:00:30, now 12:01:00, now minus one minute is
		// 12:00:00, earlier than the stamp, so Compare is negative and the fetch is skipped; at
		// 12:01:31 it proceeds. With no stamp stored, the default string parses to a much earlier
		// time, so the fetch runs.
		if(DateTime.Compare(DateTime.Now.AddMinutes(updateRag),DateTime.Parse(PlayerPrefs.GetString( "getSettingXmlTime","01/01/2000 00:00:00"))) < 0){
			// 前回の更新から一定時間経っていない場合は、XMLの更新をしない
			Debug.Log(" LoadXml:dont update");
			return;
		}
		Debug.Log("LoadXml:start update");
		// Stamped before loading, so a failed fetch also starts the throttle window.
		PlayerPrefs.SetString( "getSettingXmlTime",DateTime.Now.ToString());
		// サーバからXMLを取得
		try {
			// Load fetches and parses synchronously, so Awake waits until the server responds or
			// the load throws.
			doc.Load(XMLFilePath);

			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/adenable");
			Debug.Log("adEnable=" + nodeListtext[0].InnerText);
			if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString( "adEnable", nodeListtext[0].InnerText);	
			}

			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/bannermode");
			Debug.Log("bannermode=" + nodeListtext[0].InnerText);
			if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString( "bannermode", nodeListtext[0].InnerText);	
			}
			
			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/bigbannermode");
			Debug.Log("bigbannermode=" + nodeListtext[0].InnerText);
			if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString( "bigbannermode", nodeListtext[0].InnerText);	
			}	
		
			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/wallmode");
			Debug.Log("wallmode=" + nodeListtext[0].InnerText);
			if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString( "wallmode", nodeListtext[0].InnerText);	
			}		

			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/adcropswallurl");
			Debug.Log("adcropswallurl=" + nodeListtext[0].InnerText);
			if(nodeListtext[0].InnerText != null){
				PlayerPrefs.SetString( "adcropswallurl", nodeListtext[0].InnerText);	
			}

			// テキスト情報を取得
			// actad広告のパッケージ名
			nodeListtext = doc.SelectNodes("settings/actadpackage");
			Debug.Log("actadPackage=" + nodeListtext[0].InnerText);
			PlayerPrefs.SetString( "actadPackage", nodeListtext[0].InnerText);
			
			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/actadrate");
			Debug.Log("actadRate=" + nodeListtext[0].InnerText);
			// TryParse guards the integer keys: non-numeric text leaves the previously stored
			// actadRate untouched, and the same holds for toolpos below.
			if (int.TryParse(nodeListtext[0].InnerText, out actadRate)){
				PlayerPrefs.SetInt( "actadRate", actadRate);
			}			
			
			nodeListtext = doc.SelectNodes("settings/interstitialmode");
			PlayerPrefs.SetString( "interstitialmode", nodeListtext[0].InnerText);	
			Debug.Log("interstitialmode=" + PlayerPrefs.GetString("interstitialmode", "goodad"));

			nodeListtext = doc.SelectNodes("settings/reviewurl");
			PlayerPrefs.SetString( "reviewurl", nodeListtext[0].InnerText);	
			Debug.Log("reviewurl=" + PlayerPrefs.GetString("reviewurl", "reviewurl->Err"));
			
			// テキスト情報を取得
			nodeListtext = doc.SelectNodes("settings/toolpos");
			Debug.Log("toolpos=" + nodeListtext[0].InnerText);
			if (int.TryParse(nodeListtext[0].InnerText, out toolpos)){
				PlayerPrefs.SetInt( "toolpos", toolpos);
			}		
			
		} catch (IOException ie) {
			LoadFaild();
		} catch (Exception e) {
			LoadFaild();
		}
		
	}
	
	/// <summary>
	/// Writes fixed fallback settings after a failed fetch; most are overwritten every time, while
	/// reviewurl is set only when no value exists yet, so a previously fetched review link
	/// survives.
	/// </summary>
	void LoadFaild()
	{
		Debug.LogError("LoadXML Error");
		PlayerPrefs.SetInt("actadRate",0);
		PlayerPrefs.SetString("adEnable", "adon");
		PlayerPrefs.SetString("BannerMode", "nend");
		PlayerPrefs.SetString("WallMode", "adcrops");
		PlayerPrefs.SetString("BigBannerMode", "nend");
		PlayerPrefs.SetString("actadPackage","com.app.supp.aaaaaaa");
		PlayerPrefs.SetString("IconadMode", "nend");
		
		PlayerPrefs.SetInt("interinterval", 5);
		PlayerPrefs.SetString("Interstitialmode", "imobile");
		string reviewURL = string.Empty;
		
		reviewURL = "https://play.google.com/store/apps/developer?id=ExampleDeveloper";
		if(!PlayerPrefs.HasKey("reviewurl")){
			PlayerPrefs.SetString("reviewurl",reviewURL);		
		}
		PlayerPrefs.SetFloat("close_delay_time",1.2f);
		PlayerPrefs.SetInt("tweetcoin",0);
		
		PlayerPrefs.SetString("BannerPos", "footer");
		PlayerPrefs.SetInt("actadratemenu",5);
		
	}
}
