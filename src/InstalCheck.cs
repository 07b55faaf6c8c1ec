/*
 * Runs a member check and then loads a page into a web view. Awake creates the WebViewObject and
 * logs messages sent back from page scripts. Start waits for MemberCheck and then loads the access
 * URL and makes the view visible; it skips all of this when インストールチェック is false. MemberCheck
 * encrypts the stored hash and OS with Crypt.Encrypt and posts them in field "d". On a request
 * error or exception it calls Error, which hides the view.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class InstalCheck : MonoBehaviour
{
	private void Awake()
	{
		this.w = gameObject.AddComponent<WebViewObject>();
		this.w.Init(delegate(string msg)
		{
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
	}

    private IEnumerator Start()
    {
        if (!インストールチェック)
        {
            yield break;
        }

        // Start waits for MemberCheck to finish before building the URL; the check's result is not
        // returned to this method.
        yield return StartCoroutine("MemberCheck");

        StringBuilder url = new StringBuilder();
        url.Append("http://game-server.example/schoolhorror/access_a.php");
        url.Append("?aid=");
        url.Append("YOUR_AID");

        Debug.Log("安装URL = \r\r\r\r" + url.ToString());

        if (w != null)
        {
            w.LoadURLWithData(url.ToString().TrimEnd(',', '\n', ' '));
            w.SetMargins(Screen.width, 1, 1, Screen.height);
            w.SetVisibility(true);
        }

        yield return null;
    }

    private IEnumerator MemberCheck()
    {
        StringBuilder data = new StringBuilder();
        data.Append("hash=");
        data.Append(PlayerPrefs.GetString("hash"));
        data.Append("&os=");
        data.Append("android");
        string newdata = Crypt.Encrypt(data.ToString());

       WWWForm form = new  WWWForm();
       form.AddField("d", newdata);

        using (WWW www = new WWW("http://game-server.example/schoolhorror/adview.php", form))
        {
            yield return www;

            try
            {
                // A request counts as successful only when it has finished and its error text is
                // empty; anything else goes to Error.
                if (www.isDone
                    && string.IsNullOrEmpty(
                        www.error))
                {
                    Debug.Log("MemberCheck->SuccessFul:" + www.text);
                }
                else
                {
                    Debug.LogError("MemberCheck->Failed:" + www.error);
                    this.Error();
                    yield break;
                }
            }
            catch (Exception e1)
            {
                Debug.LogException(e1);
                this.Error();
                yield break;
            }
        }
    }

    private void Error() { 
        Debug.LogError("MemberCheck->Error");
        w.SetVisibility(false);
    }
	private void OnDestroy()
	{
		// Hides the view when this component is destroyed, so the page does not stay on screen.
		this.w.SetVisibility(false);
	}
	private WebViewObject w;
	private static Action<string> hd;
	/// <summary>
	/// This field is public, so it can be set for each instance; when it is false, Start exits
	/// before sending any request.
	/// </summary>
	public bool インストールチェック = true;
}
