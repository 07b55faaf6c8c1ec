/*
 * Builds share links for Twitter and LINE from text fetched from a server, and for All passes the
 * text and the saved screenshot path to SocialConnector. OnSNS dispatches on the inspector-set
 * type. The download coroutine then calls SuccessFull, which reads type again to pick the URL
 * template and opens it in the browser. Facebook opens only its constant URL, with no download.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Social : MonoBehaviour
{
	public enum SNSType
	{
		Twitter,
		LINE,
		FaceBook,
		All
	}


	public SNSType type;


	public struct URL
	{
		public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE = @"http://line.me/R/msg/text/?{0}";
		public const string FaceBook = "";
	}


	void Start()
	{
		Init();
	}

	
	/// <summary>
	/// 初期化
	/// </summary>
	void Init()
	{

	}

	/// <summary>
	/// Posts the field value as "com". A response without error passes its body to SuccessFull, and
	/// errors are only logged.
	/// </summary>
	IEnumerator IGetText(string downloadurl,int field)
	{

		Debug.Log("field------>" + field);
		WWWForm form = new WWWForm();
		form.AddField("com",field);
		string texturl = PublicMethod.StringBuild(downloadurl,"?os=android");
		using(WWW www = new WWW(texturl,form))
		{
			yield return www;

			try
			{
				if(www.isDone && string.IsNullOrEmpty(www.error))
				{
					SuccessFull(www.text);
				}
				else
				{
					Debug.Log(www.error);
					yield break;
				}
			}

			catch(System.Exception ex)
			{
				Debug.LogError(ex.Message);
				yield break;
			}
		}
	}



	/// <summary>
	/// SNS
	/// </summary>
	public void OnSNS()
	{
		switch(type)
		{
			case SNSType.Twitter:
				Twitter();
				break;
			case SNSType.LINE:
				LINE();
			break;
			case SNSType.FaceBook:
			FaceBook();
				break;
			case SNSType.All:
			Share();
			break;
		}
	}

	void Twitter()
	{
		// Does not set type, because OnSNS has already matched it to Twitter before calling.
		StartCoroutine(IGetText("http://share-server.example/schoolhorror/twitter/str_a.php",0));
	}

	public void  Twitter(int field)
	{
		// Set before the request because SuccessFull switches on type when the response arrives.
		type = SNSType.Twitter;
		StartCoroutine(IGetText("http://share-server.example/schoolhorror/twitter/str_a.php",field));
	}

	void LINE()
	{
		StartCoroutine(IGetText("http://share-server.example/schoolhorror/line/str_a.php",0));
	}

	public void  LINE(int field)
	{
		type = SNSType.LINE;
		StartCoroutine(IGetText("http://share-server.example/schoolhorror/line/str_a.php",field));
	}

	void FaceBook()
	{
		if(!string.IsNullOrEmpty(URL.FaceBook))
			Application.OpenURL(URL.FaceBook);
	}

	void SuccessFull(string download_text)
	{
		string linkurl = string.Empty;
		switch(type)
		{
			case SNSType.Twitter:
				// EscapeURL encodes the text so it fits into the query string at the {0} slot.
				linkurl = string.Format(URL.Twitter,WWW.EscapeURL(download_text));
				break;
			case SNSType.LINE:
				linkurl = string.Format(URL.LINE,WWW.EscapeURL(download_text));
				break;
		}
		Application.OpenURL(linkurl);
	}
	/// <summary>
	/// 拡散！
	/// </summary>
	void Share()
	{
		StartCoroutine(IShareText());
	}

	IEnumerator IShareText()
	{
		WWWForm form = new WWWForm();
		form.AddField("com",0);
		string texturl = PublicMethod.StringBuild("http://share-server.example/schoolhorror/twitter/str.php","?os=android");
		using(WWW www = new WWW(texturl,form))
		{
			yield return www;
			try
			{
				if(www.isDone && string.IsNullOrEmpty(www.error))
				{
					Debug.Log("www.text----------->"+www.text);
					// An empty response body falls back to a fixed text, and the image is whatever
					// file ScreenShot last wrote at FilePath.
					SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "扩散！" :www.text, string.Empty, ScreenShot.FilePath);
				}
				else
				{
					Debug.Log(www.error);
					yield break;
				}
			}
			catch (System.Exception ex) 
			{
				Debug.LogException(ex);
				yield break;
			}
		}
	}
}
