/*
 * Drives the alpha passed to FeadOutBG.SetColor from 1 to 0 over one second, waits four seconds,
 * raises it back to 1 over one second, then loads the Title scene.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour 
{
	[SerializeField]
	private UISprite	FeadOutBG;

	private void Start()
	{
		StartCoroutine(FeadOut());
	}
	private IEnumerator FeadOut()
	{
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1.0f;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            // Mathf.Lerp clamps its fraction to 0..1, so the last frame, where dif exceeds
            // interbal, still sets alpha to exactly 0.
            float alpha = Mathf.Lerp(1, 0, dif / interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		StartCoroutine(FeadIn("Title"));
	}
	
	private IEnumerator FeadIn(string SeceneName)
	{
		yield return new WaitForSeconds(4.0f);
		FeadOutBG.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1.0f;
        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, dif / interbal);
			FeadOutBG.SetColor(alpha);
            yield return null;
        }
		Application.LoadLevel(SeceneName);
	}
}
