/*
 * Links questionnaire buttons to the base class handlers and sends the collected answers.
 * OnTransmission builds a string with DataCreate and starts ITransmission as a coroutine.
 * ITransmission turns the flag lists into a single sex and age index, posts them with the stored
 * hash, and then calls TransmissionEnd.
 */
using System;
using System.Collections;
using System.Text;
using UIQuestionnaire;
using UnityEngine;
using UnityEngine.UI;

public class AppliQuestionnaire : QuestionnaireBase
{
	public void OnAnswer()
	{
		AnswerButton();
	}

	public void OnNoAnswer()
	{
		NoAnswerButton();
	}

	public void OnLaterAnswer()
	{
		LaterAnswerButton();
	}

	public void OnTransmission()
	{
		string data = DataCreate();
		Debug.Log("Data--->" + data);
		// The coroutine is started by name, so this string must match the method name
		// ITransmission.
		StartCoroutine("ITransmission", data);
	}

	public void OnClose()
	{
		// Closing is handled the same way as choosing to answer later.
		LaterAnswerButton();
	}

    private IEnumerator ITransmission(string data)
    {
		yield return null;
		Debug.Log("Data--->" + data);
		// Expects "sexflags&ageflags", each a comma list of "0" or "1".
		string[] _data = data.Split('&');
		string[] _sex = _data[0].Split(',');
		string[] _age = _data[1].Split(',');
		int sex = 0;
		int age = 0;
		// The index is one-based and the last "1" wins: "0,1,0" gives 2, and a list with no "1"
		// leaves 0.
		for (int i = 0; i < _sex.Length; i++)
		{
			if (_sex[i] == "1")
			{
				sex = i + 1;
			}
		}
		for (int i = 0; i < _age.Length; i++)
		{
			if (_age[i] == "1")
			{
				age = i + 1;
			}
		}
		Debug.Log("sex == " + sex);
		Debug.Log("age == " + age);
		WWWForm form = new WWWForm();
		form.AddField("hash", PlayerPrefs.GetString("hash"), Encoding.UTF8);
		form.AddField("os", 1);
		form.AddField("sex", sex);
		form.AddField("age", age);
		string url = PublicMethod.StringBuild("http://game-server.example/schoolhorror/", "clear_update.php");
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			try
			{
			}
			catch (Exception e)
			{
				Debug.LogWarning("错误 : \r" + e.Message);
			}
		}
		// TransmissionEnd runs after the request finishes, whether or not it returned an error.
		TransmissionEnd();
    }
}
