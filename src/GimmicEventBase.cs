/*
 * Base tap target. ButtonDown plays an optional scale tween and runs the assigned DownEvent. If an
 * UpObj is set, it also hides the gimmick group, shows UpObj and tells the stage manager and UI.
 * ButtonUp only runs UpEvent.
 */
using UnityEngine;

public class GimmicEventBase : MonoBehaviour 
{
    public System.Action DownEvent { get; set; }
    public System.Action UpEvent { get; set; }

    GimmicGroup gimmic;

    [SerializeField]
    GameObject UpObj;
    
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        // The group is found by tag in Start, so ButtonDown must not open UpObj before Start has
        // run.
        gimmic = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
    }

    public virtual void ButtonDown()
    {
        ButtonTweenScale sc = this.gameObject.GetComponent<ButtonTweenScale>();

        if (sc != null)
        {
            sc.StarUp();
        }
        
        if (DownEvent != null)
        {
            DownEvent();
            // UpObj opens only when a DownEvent is assigned, so an object without a handler never
            // zooms.
            if (UpObj != null)
            {
                gimmic.GimmicUnDisp();
                UpObj.SetActive(true);
                Singleton<GM_Base>.Instance.GimmicItemDisp(UpObj.name);
                Singleton<NGUIManager>.Instance.GimmicDisp();
            }
            
        }
    }
    public virtual void ButtonUp()
    {
        if (UpEvent != null)
        {
            UpEvent();
            
        }
    }
}
