/*
 * Manages the close-up gimmick objects that sit under this transform. Awake gathers ObjGroup
 * components from children and grandchildren in name order for GetGimmicEvent. Start caches every
 * direct child in GimmicObj and hides it. NGUIManager drives the close cycle by calling
 * RedisplayCheck before GimmicUnDisp, and Redisplay calls back into NGUIManager.GimmicDisp after
 * it reactivates an object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GimmicGroup : MonoBehaviour
{
    private string StageName = System.String.Empty;

    private List<ObjGroup> obj_group = new List<ObjGroup>();

    public List<ObjGroup> eventlist { get { return obj_group; } }


    private GameObject GameManager;
    public GameObject[] GimmicObj;
    private string GimmicUpName = string.Empty;

    void Awake()
    {
        // Sorting by name makes the list order, and so the first match GetGimmicEvent returns on a
        // name clash, independent of hierarchy order; only two levels below this transform are
        // searched.
        foreach (Transform floor_trans in transform.Cast<Transform>().OrderBy(t => t.name))
        {
            ObjGroup obj_event = floor_trans.GetComponent<ObjGroup>();
            if (obj_event != null)
            {
                // The Contains check keeps a component from being listed twice.
                if(!obj_group.Contains(obj_event)) obj_group.Add(obj_event);
            }
            foreach (Transform event_trans in floor_trans.Cast<Transform>().OrderBy(t => t.name))
            {
                obj_event = event_trans.GetComponent<ObjGroup>();
                if (obj_event != null)
                {
                    if (!obj_group.Contains(obj_event)) obj_group.Add(obj_event);
                }
            }
        }
    }

	// Use this for initialization
	void Start () 
    {
        // The array is sized from childCount at Start, so children added later are not held here;
        // every cached child starts hidden.
        GimmicObj = new GameObject[transform.childCount];
        for(int i = 0; i < GimmicObj.Length; i++ )
        {
            GimmicObj[i] = transform.GetChild(i).gameObject;
            GimmicObj[i].SetActive(false);
        }
        // Drops the first two characters of the scene name, so a scene named "st15" gives "15"; a
        // name shorter than two characters makes Substring throw.
        StageName = Application.loadedLevelName.Substring(2);
        GameManager = GameObject.Find("GameManager");
	}

    public bool RedisplayCheck()
    {
        //ギミック拡大で別のギミックが重なっていた時
        for(int i=0; i< GimmicObj.Length; i++)
        {
            // When several objects are active, the last one in child order is the name kept.
            if(GimmicObj[i].activeSelf)
            {
                GimmicUpName = GimmicObj[i].name;
            }
        }
        return false;
    }

    public void Redisplay()
    {
        //一つのギミックが重なっている時の再表示
        for (int i = 0; i < GimmicObj.Length; i++)
        {
            if (GimmicObj[i].name == GimmicUpName)
            {
                GimmicObj[i].SetActive(true);
                // Clearing the name means a later Redisplay shows nothing until RedisplayCheck
                // records a name again.
                GimmicUpName = string.Empty;
            }
        }
        NGUIManager.Instance.GimmicDisp();
    }
	
    public void GimmicUnDisp()
    {
        for(int i=0; i < GimmicObj.Length; i++ )
        {
            if( GimmicObj[i].activeSelf )
            {
                // For a Tenkey close-up in the listed stages, or Trush in stage 20, GameManager
                // receives a GimmicUnDisp message before the object is hidden.
                if (GimmicObj[i].name == "Tenkey")
                {
                    if (StageName == "15" || StageName == "17" || StageName == "21" || StageName == "22"||StageName=="25")
                    {
                        GameManager.SendMessage("GimmicUnDisp");
                    }
                }
                if (GimmicObj[i].name == "Trush" && StageName == "20")
                {
                    GameManager.SendMessage("GimmicUnDisp");
                }
                GimmicObj[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns the first event whose name matches in ObjGroup order, or null when none does.
    /// </summary>
    public GimmicEventBase GetGimmicEvent(string name)
    {
        for (int i = 0; i < obj_group.Count; i++)
        {
            for (int j = 0; j < obj_group[i].eventlist.Count; j++)
            {
                if (obj_group[i].eventlist[j].name == name) return obj_group[i].eventlist[j];
            }
        }
        return null;
    }
}
