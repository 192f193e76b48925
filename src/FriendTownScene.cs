/*
 * Holds the friend-town UI, building root and cameras, so callers can switch every listed camera
 * at once and remove every building under the root.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendTownScene : MonoBehaviour {

	public GameObject Obj_FriendTownUI;			//FriendTown의 UI들.
	public GameObject Obj_FriendTownBuildings;		//친구 건물들.
	public FriendTownMaster _FriendTownMaster;
	
	public List<Camera> List_FriendTownSceneCamera = new List<Camera>();	//FriendTown 에서 On/Off 해줘야 할 카메라들.
	
	public void CameraEnable(bool enable)
	{
		for(int i=0;i<List_FriendTownSceneCamera.Count;i++)
		{
			List_FriendTownSceneCamera[(i)].enabled = enable;
		}
	}
	
	public void DestroyBuilding()
	{
		// Children are destroyed at frame end, so the count holds through the loop.
		for(int i=0;i<Obj_FriendTownBuildings.transform.childCount; i++)
		{
			Destroy(Obj_FriendTownBuildings.transform.GetChild(i).gameObject);
		}
	}
}
