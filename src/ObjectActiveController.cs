/*
 * Switches on the GameObjects in ObjectList one at a time, TimeInterval seconds apart, and stops
 * after the last one. Enabling the component restarts the sequence from the first entry, and
 * AllDisable switches every listed object off again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectActiveController : MonoBehaviour {
	
	public List<GameObject> ObjectList = new List<GameObject>();
	
	private float Seconds = 0; // 시간재는 초 변수
	public float TimeInterval = 1;
	
	public bool IsStart = false; // 시작 체크
	public int TotalObjCount = 0; // 오브젝트 카운트
	
	public int NowObjNumber = 0; // 현재 실행되는 오브젝트
	
	// Use this for initialization
	void Start () {
		
		IsStart = false;	
		NowObjNumber = 0;
		TotalObjCount = 0;
		TotalObjCount = ObjectList.Count;
		IsStart = true;
		
	}
	
	void OnEnable()
	{
		IsStart = false;	
		NowObjNumber = 0;
		TotalObjCount = 0;
		TotalObjCount = ObjectList.Count;
		IsStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!IsStart)	return;
		
		// Time accumulates until it reaches TimeInterval, so even the first object waits one
		// interval; the timer then restarts from zero.
		if(Seconds >= TimeInterval)
		{
			IsStart = false;
			Seconds = 0;
			ActiveObject(NowObjNumber);
			
			// With three objects, indices 0, 1 and 2 are activated in turn. After index 2 the
			// index returns to 0, but IsStart stays false until OnEnable runs again.
			if(NowObjNumber + 1 < TotalObjCount)
			{
				NowObjNumber ++;
				IsStart = true;
			}
			else
			{
				NowObjNumber = 0;
			}
			
		}
		else
		{
			Seconds += Time.deltaTime;
		}
	}
	
	void ActiveObject(int ObjectNumber)
	{
		// A null entry is skipped but still uses up its time slot.
		if(ObjectList[ObjectNumber] != null)
		{
			ObjectList[ObjectNumber].SetActive(true);
		}
	}
	
	public void AllDisable()
	{
		foreach( GameObject Obj in ObjectList )
		{
			if(Obj != null)
			{
				Obj.SetActive(false);
			}
		}
	}
}
