/*
 * Holds the battle scene's building root and cameras, so callers can switch every listed camera
 * together and clear the spawned buildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleScene : MonoBehaviour {

	public GameObject Obj_BattleBuildings;		//소환되어 나오는 건물들.
	public NewBattleMaster _NewBattleMaster;
	
	public List<Camera> List_BattleSceneCamera = new List<Camera>();	//BattleScene 에서 On/Off 해줘야 할 카메라들.
	public Camera battleResultCamera;
	
	public void CameraEnable(bool enable)
	{
		for(int i=0;i<List_BattleSceneCamera.Count;i++)
		{
			List_BattleSceneCamera[(i)].enabled = enable;
		}
	}
	
	public void DestroyBuilding()
	{
		// Destroy takes effect at frame end, so childCount stays fixed and every child is removed.
		for(int i=0;i<Obj_BattleBuildings.transform.childCount; i++)
		{
			Destroy(Obj_BattleBuildings.transform.GetChild(i).gameObject);
		}
	}
}
