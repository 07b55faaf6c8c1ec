/*
 * Holds the item close-up objects under this transform and shows them one at a time by name. Awake
 * collects ObjGroup components from two child levels in name order for GetGimmicEvent, and Start
 * caches and hides every direct child. GimmicItemDisp first hides whatever item is open, which
 * reports each hidden name to NGUIManager, and then activates the requested one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GimmicItemGroup : MonoBehaviour
{
    private string StageName = System.String.Empty;
    //リストにオブジェクト(イベント取得物)を全て保存したい
    private List<ObjGroup> obj_group = new List<ObjGroup>();

    public List<ObjGroup> eventlist { get { return obj_group; } }

    private GameObject GameManager;
    public GameObject[] GimmicObj;
    private string GimmicUpName = string.Empty;

    void Awake()
    {
        foreach (Transform floor_trans in transform.Cast<Transform>().OrderBy(t => t.name))
        {
            ObjGroup obj_event = floor_trans.GetComponent<ObjGroup>();
            if (obj_event != null)
            {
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
        GimmicObj = new GameObject[transform.childCount];
        for(int i = 0; i < GimmicObj.Length; i++ )
        {
            GimmicObj[i] = transform.GetChild(i).gameObject;
            GimmicObj[i].SetActive(false);
        }
        StageName = Application.loadedLevelName.Substring(2);
        // GameManager is looked up only in stage 19, the one stage where GimmicItemDisp sends it a
        // message.
        if (StageName == "19")
        {
            GameManager = GameObject.Find("GameManager");
        }
	}

    public void GimmicItemDisp(string ItemBoxName)
    {
        // Hiding first reports every open item to NGUIManager.GimmicItemName before the new one
        // opens, so at most one item stays active.
        GimmicItemUnDisp();
        for (int i = 0; i < GimmicObj.Length; i++)
        {
            // Matching is by exact GameObject name, and break stops at the first match, so with
            // duplicate names only the first child is shown.
            if( (!GimmicObj[i].activeSelf)&&(ItemBoxName == GimmicObj[i].name) )
            {
                if (GimmicObj[i].name == "item_box_book_02" && StageName == "19")
                {
                    GameManager.SendMessage("GimmicItemDisp");
                }
                GimmicObj[i].SetActive(true);
                break;
            }
        }
    }
	
    public void GimmicItemUnDisp()
    {
        for(int i=0; i < GimmicObj.Length; i++ )
        {
            if( GimmicObj[i].activeSelf )
            {
                GimmicObj[i].SetActive(false);
                // The toolbar is notified with the object's name after that object has been
                // hidden.
                NGUIManager.Instance.GimmicItemName(GimmicObj[i].name);
            }
        }
    }
    
    /// <summary>
    /// Returns the first event with the given name, searching the groups in the order Awake added
    /// them, or null when none matches.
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
