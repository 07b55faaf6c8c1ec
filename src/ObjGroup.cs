/*
 * Collects the GimmicEventBase components on this object's children and grandchildren, each level
 * sorted by name. Each parent comes before its own children, and a duplicate is kept once.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

// 01 HierarchyのGimmicをLoadしてガバっとまとめる
public class ObjGroup : MonoBehaviour {
	private List<GimmicEventBase> gimmic_group = new List<GimmicEventBase>();	// ギミックグループ

	/// <summary>
	/// Returns the live list itself, so changes made by callers affect the group.
	/// </summary>
	public List<GimmicEventBase> eventlist { get { return gimmic_group; } }

	void Awake()
	{
		foreach(Transform obj in this.transform.Cast<Transform>().OrderBy(t => t.name))
		{
			GimmicEventBase evt = obj.GetComponent<GimmicEventBase>();
			if(evt != null && !gimmic_group.Contains(evt))
			{
				gimmic_group.Add(evt);
			}
			
			foreach(Transform obj_child in obj.Cast<Transform>().OrderBy(t => t.name))
			{
				evt = obj_child.GetComponent<GimmicEventBase>();
				if(evt != null && !gimmic_group.Contains(evt))
				{
					gimmic_group.Add(evt);
				}
			}
		}
	}
}
