/*
 * Plays the stage title cut-in at the start of a stage scene and then hands control to the game.
 * Start sets the chapter label from the scene number and starts a coroutine. The coroutine fades
 * the label in, holds it, and fades it and the collider sprite out. It then enables input,
 * notifies the game manager and destroys the cut-in objects.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Cutin : MonoBehaviour 
{
    [SerializeField]
    private GameObject Cutin;
    [SerializeField]
    private UILabel Label;
    [SerializeField]
    private UISprite Collider;
    private GameObject CutinCollider;
    private InputEventTrigger InputObj;
    private int NowStage;

    string[] StageName = new string[]{ "第一章", "第二章", "第三章","第四章", "第五章", "第六章", 
                                           "第七章", "第八章", "第九章","第十章", "最终章",};

    void Awake()
    {
        InputObj = GameObject.FindGameObjectWithTag("Input").GetComponent<InputEventTrigger>();
        CutinCollider = GameObject.FindGameObjectWithTag("CutinCollider");
    }
    
    void Start ()
    {
        AudioController.Play("序章\r\r\r\r");
        // Only scenes named "st" plus a number set the label, so "st3" picks StageName[2]; a
        // number outside 1 to 11 throws on the array index.
        if( Application.loadedLevelName.Substring( 0, 2 ) == "st" )
        {
            NowStage = int.Parse(Application.loadedLevelName.Substring( 2 ));
            Label.text = StageName[ NowStage - 1 ];
        }
        StartCoroutine( CutinAnimeStart() );
    }

    
    private IEnumerator CutinAnimeStart()
    {
        // The collider sprite starts fully opaque and fades out together with the label at the
        // end.
        Collider.SetColor(1);
        yield return null;
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);//だんだん近づく
            Label.color = new Color(1.0f, 1.0f, 1.0f, alpha);
            yield return null;
        }
        // The full timeline is a 0.5 s fade-in, a 1 s hold (interval * 2) and a 0.5 s fade-out.
        yield return new WaitForSeconds(interval * 2);
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);//だんだん近づく
            Label.color = new Color(1.0f, 1.0f, 1.0f, alpha);
            Collider.SetColor(alpha);
            yield return null;
        }
        // Input starts only here. The game manager is told both through GM_Base.Instance and by a
        // SendMessage to the tagged object, and only then is the cut-in destroyed.
        InputObj.InitEnd();
        GM_Base.Instance.CutinAnimeEnd();
        GameObject.FindGameObjectWithTag("GameManager").SendMessage("CutinAnimeEnd");
        Destroy(Cutin.gameObject);
        Destroy(CutinCollider.gameObject);
    }
}
