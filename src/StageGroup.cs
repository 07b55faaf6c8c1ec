/*
 * Collects the ObjGroup components on the object's children and grandchildren, then looks up
 * gimmick events among them by name. Awake fills obj_group, so lookups only find anything once it
 * has run.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class StageGroup : MonoBehaviour {
	List<ObjGroup> obj_group = new List<ObjGroup>();
	public List<ObjGroup> eventlist { get { return obj_group; } }

	Dictionary<string,GimmicEventBase> _eventlist = new Dictionary<string,GimmicEventBase>();//アクションが紐づけられたObjGroupを一括管理
	public Dictionary<string,GimmicEventBase> EventList{ get { return _eventlist; } }	//アクションが紐づけられたObjGroupを一括管理(プロパティ）
	
	void Awake(){
		
		// Children are visited in name order, and each child's own children follow right after it,
		// also in name order, so the list keeps that order. Contains keeps each ObjGroup in the
		// list once.
		foreach (var T in (from Transform t in transform orderby t.name select t)) {//対象のインデックスのものを検索
			ObjGroup o =(T).GetComponent<ObjGroup>();
			if (o!=null&&!obj_group.Contains(o)) {
				obj_group.Add(o);//探索オブジェクト群に登録
			}
			
			foreach (var T2 in (from Transform t in T orderby t.name select t)) {//対象のインデックスのものを検索
				ObjGroup o2 =(T2).GetComponent<ObjGroup>();
				if (o2!=null&&!obj_group.Contains(o2)) {
					obj_group.Add(o2);
				}
			}
			
		}
	}
	
	public GimmicEventBase GetGimmicEvent(string name){

		// Scans groups in list order and each group's events in turn, returning the first event
		// whose name matches, or null if none does.
		for (int i=0;i<obj_group.Count;i++) {
			
			for (int j=0;j<obj_group[i].eventlist.Count;j++) {
				
				if (obj_group[i].eventlist[j].name==name) {
					return obj_group[i].eventlist[j];
				}
				
			}
		}
		
		return null;
	}
	
	public GimmicEventBase _GetGimmicEvent(string name) {
		// The dictionary indexer throws KeyNotFoundException for an absent name instead of
		// returning null.
		return _eventlist[name];
	}
}
