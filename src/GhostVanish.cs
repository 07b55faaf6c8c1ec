/*
 * Fades a ghost mesh and one child mesh out and then removes the ghost. VanishAnime waits 0.5
 * seconds, lowers both alphas from 0.7 to 0 over 3 seconds, sends GhostEnd to the object tagged
 * GameManager and deactivates itself. Vanish is private, so Unity messages such as SendMessage can
 * start it.
 */
using UnityEngine;
using System.Collections;

public class GhostVanish : MonoBehaviour {

    MeshRenderer Ghost;
    MeshRenderer Smile;

    // Use this for initialization
    void Start ()
    {
        Ghost = this.gameObject.GetComponent<MeshRenderer>();
        // GetComponentsInChildren also returns the object's own renderer, so it is skipped. If
        // there is no child mesh, Smile falls back to Ghost so the fade needs no null check.
        foreach (MeshRenderer renderer in Ghost.GetComponentsInChildren<MeshRenderer>())
        {
            if (renderer != Ghost)
            {
                Smile = renderer;
                break;
            }
        }
        if (Smile == null)
            Smile = Ghost;
    }
    void Vanish()
    {
        StartCoroutine(VanishAnime());
    }

    public IEnumerator VanishAnime()
    {
        yield return new WaitForSeconds(0.5f);
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 3.0f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.7f, 0.0f, diff / interval);
            Ghost.material.color = new Color(1, 1, 1, alpha);
            Smile.material.color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        yield return null;
        GameObject.FindGameObjectWithTag("GameManager").SendMessage("GhostEnd");
        Ghost.gameObject.SetActive(false);
    }
}
