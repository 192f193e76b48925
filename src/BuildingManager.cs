/*
 * Loads building prefabs from the BuildingResource table, creates building objects for play and
 * for UI previews, and returns them to a pool or destroys them. GetPrefabByIndex resolves a table
 * index to a prefab, loading it by path and caching it only when BundleResources.UseDictionary is
 * set. When ObjectManager.Instance.UseBuildingPool is on, UnloadBuilding parks inactive objects in
 * BuildingInstances and InstantiateBuilding reuses one whose name equals the prefab name. For that
 * reason every created object is renamed to its prefab name.
 */
using UnityEngine;
using System.Collections.Generic;

//건물 생성을 맡는 클래스다.
//getresource에서 가져오는 방법으로 바뀌면서 더이상 건물의 자원을 가지고 있지는 않다. 생성만 한다.
[System.Serializable]
public class BuildingManager
{
	public static BuildingManager Instance { get { return ObjectManager.Instance.mBuildingManager; } }

	public int UnitArrangableSize = 3; // 길이는 타일 y * 2

	/// <summary>
	/// Prefab cache keyed by table BuildingIndex; ConfigurePrefab fills it only when
	/// BundleResources.UseDictionary is true.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, GameObject> BuildingPrefabs_Map = new Dictionary<int, GameObject>(); // index로 찾는다.
	/// <summary>
	/// The same prefabs keyed by the load path ConfigurePrefab builds, filled under the same
	/// condition.
	/// </summary>
	public Dictionary<string, GameObject> BuildingPrefabs_MapByString = new Dictionary<string, GameObject>();
	public List<GameObject> BuildingConstructModeBySize = new List<GameObject>(); // 건물 배치시에 타일 땅을 틀수준으로 표시
	/// <summary>
	/// Read at index iSize * 2 by InstantiateBuildingDisableRenderers.
	/// </summary>
	public List<GameObject> BuildingDisableAreaRenderers = new List<GameObject>();

	/// <summary>
	/// Inactive pooled building objects waiting for reuse; InstantiateBuilding matches them to
	/// prefabs by object name.
	/// </summary>
	[HideInInspector]
	public List<GameObject> BuildingInstances = new List<GameObject>();




	public void Start2()
	{
	}

	/// <summary>
	/// Loads every row of BuildingResource.list. ConfigurePrefab uses Dictionary.Add, which throws
	/// on an existing key, so this works only while the caches hold none of these entries.
	/// </summary>
	void ConfigurePrefabs()
	{
		foreach (TBL.WD_Building.BuildingResource.Values content in TBL.WD_Building.BuildingResource.list)
		{
			ConfigurePrefab(content.BuildingIndex);
		}
	}

	public GameObject InstantiateBuildingDisableRenderers(int iSize)
	{
		// Size 1 reads element 2 and size 3 reads element 6, so the list must hold at least iSize
		// * 2 + 1 entries.
		int iIndex = iSize * 2;
		GameObject go = GameObject.Instantiate( BuildingDisableAreaRenderers[iIndex] ) as GameObject;
		return go;
	}

	/// <summary>
	/// Builds the Resources path from the table row and loads the prefab. It returns null when the
	/// index has no row, the name is "-" or the load fails.
	/// </summary>
	GameObject ConfigurePrefab(int iBuildingIndex)
	{
		string szPath = string.Empty;

		if (TBL.WD_Building.BuildingResource.map.ContainsKey(iBuildingIndex) == false)
			return null;

		TBL.WD_Building.BuildingResource.Values content = TBL.WD_Building.BuildingResource.map[iBuildingIndex];
		
		if (content.Prefab_Name.CompareTo("-") == 0)
			return null;
		
		GameObject obj = null;
		
		szPath = "Prefab/Building/" + content.Prefab_Type + "/";
		
		// A contents folder is added only when it is not "-": type Tower, contents Arrow and name
		// A give Prefab/Building/Tower/Arrow/A, while contents "-" gives Prefab/Building/Tower/A.
		if (content.Prefab_ContentsType.CompareTo("-") != 0)
			szPath += content.Prefab_ContentsType + "/";
		
		szPath += content.Prefab_Name;
		
		obj = BundleResources.Load(szPath) as GameObject;
		

		if (obj == null)
			return null;

		// Without UseDictionary nothing is cached, so each GetPrefabByIndex call loads the prefab
		// again.
		if(BundleResources.UseDictionary)
		{
			BuildingPrefabs_Map.Add(content.BuildingIndex, obj);
			BuildingPrefabs_MapByString.Add(szPath, obj);
		}
		return obj;
	}

	/// <summary>
	/// Prewarms the pool with iCount inactive copies of each cached prefab, placed under
	/// BuildingPool.
	/// </summary>
	void LoadBuildings(int iCount = 1)
	{
		foreach (KeyValuePair<int, GameObject> pair in BuildingPrefabs_Map)
		{
			if (pair.Value == null) continue;

			for (int i = 0; i < iCount; ++i)
			{
				GameObject obj = GameObject.Instantiate(pair.Value) as GameObject;
				
				// Instantiate appends "(Clone)" to the name; restoring the prefab name lets the
				// name match in InstantiateBuilding find this copy.
				obj.name = pair.Value.name;
				obj.transform.parent = ObjectManager.Instance.BuildingPool;
				obj.transform.rotation = pair.Value.transform.rotation;
				obj.SetActive(false);
				
				BuildingInstances.Add(obj);
			}
		}
	}



	/// <summary>
	/// In pool mode a DefenceBuilding's attacks are stopped and it is released, then the object is
	/// deactivated and parked under BuildingPool in BuildingInstances. Otherwise the building is
	/// released and destroyed at once.
	/// </summary>
	public void UnloadBuilding(GameObject obj, bool bRemoveFromEntity = true)
	{
		if ( bRemoveFromEntity == true )
		{
			// Pass bRemoveFromEntity as false when the caller has already taken the entity out of
			// EntityMaster.
			EntityMaster.Instance.RemoveEntity(obj.GetComponent<EntityBase>());
		}

		if (ObjectManager.Instance.UseBuildingPool)
		{
			DefenceBuilding defenceBuilding = obj.GetComponent<DefenceBuilding>();

			if ( null != defenceBuilding )
			{
				defenceBuilding.SetActiveAttackBehavior(false);
				defenceBuilding.Release();
			}

			obj.SetActive(false);
			obj.transform.parent = ObjectManager.Instance.BuildingPool;
			BuildingInstances.Add(obj);
		}
		else
		{
			DefaultBuilding building = obj.GetComponent<DefaultBuilding>();
			if ( null != building )
			{
				building.Release();
			}
            UnityEngine.Object.DestroyImmediate(obj);
			building = null;
		}
	}

	public void UnloadAllBuildings()
	{
		// UnloadBuilding removes from UpdateBuildings while this loop walks it, so it walks
		// backward by index to keep the remaining entries in place.
		for ( int i = EntityMaster.Instance.UpdateBuildings.size - 1; i >= 0; --i )
		{
			DefaultBuilding building = EntityMaster.Instance.UpdateBuildings[i];

			if ( null == building )
				continue;

			UnloadBuilding( building.gameObject );
		}
	}

	public GameObject GetBuildingConstructEffectPrefab(int iSize)
	{
		// Index 0 is never returned: valid sizes run from 1 to Count - 1, and any other size gives
		// null.
		if ( iSize <= 0 || this.BuildingConstructModeBySize.Count <= iSize ) return null;
		return BuildingConstructModeBySize[iSize];
	}

	public GameObject GetPrefabByIndex(int index)
	{
		if (BuildingPrefabs_Map.ContainsKey(index))
			return BuildingPrefabs_Map[index];

		return ConfigurePrefab(index);
	}

	// 사용중인걸 가져오는 함수. 나중에 사용 후 반환값을 사용해서 사용해야됨
	public DefaultBuilding InstantiateBuilding(int index, long DBKey, bool bAddEntity = true)
	{
		GameObject prefab = GetPrefabByIndex(index);
		if (prefab == null)
		{
			return null;
		}

		// With pooling on, the first parked object whose name equals the prefab name is reused. If
		// none matches, a fresh copy is made below.
		if (ObjectManager.Instance.UseBuildingPool == true)
		{
			for ( int i = 0; i < BuildingInstances.Count; ++i )
			{
				if (BuildingInstances[i].name.CompareTo(prefab.name) == 0)
				{
					DefaultBuilding building = BuildingInstances[i].GetComponent<DefaultBuilding>();
					// Reused buildings take the new DBKey and unique key and are added as entities only
					// when bAddEntity is set.
					building.TableIndex = index;
					building.DBKey = building.UniqueKey = DBKey;

                    building.gameObject.SetActive(true);					
					if ( bAddEntity == true )
					{
						EntityMaster.Instance.AddEntity( building );
					}

					DefenceBuilding defenceBuilding = BuildingInstances[i].GetComponent<DefenceBuilding>();
					if ( null != defenceBuilding )
					{
						defenceBuilding.SetActiveAttackBehavior(false);
					}

					// Taken out of the pool before Initialize, so the same object cannot be handed
					// out again while it is in use.
					BuildingInstances.Remove( building.gameObject );
					building.Initialize();
					return building;
				}
			}
		}

		GameObject obj = (GameObject)GameObject.Instantiate(prefab) as GameObject;
        obj.SetActive(true);

		obj.name = prefab.name;

		DefaultBuilding buildingComponent = obj.GetComponent<DefaultBuilding>();
		buildingComponent.TableIndex = index;
		buildingComponent.DBKey = buildingComponent.UniqueKey = DBKey;

		if ( bAddEntity == true )
		{
			EntityMaster.Instance.AddEntity( buildingComponent );
		}
		
		return buildingComponent;
	}

	/// <summary>
	/// Makes a static preview copy. On every child, Animators, Animations, particle and trail
	/// renderers and colliders are disabled and particle system objects are deactivated. The
	/// building, effect and bullet-change components are then destroyed, so the copy does not run
	/// those behaviours.
	/// </summary>
	public GameObject InstantiateBuildingForUI(int index, bool bDeleteBottom = false)
	{
		GameObject prefab = GetPrefabByIndex(index);
		if (prefab == null)
		{
			return null;
		}

		GameObject resultInstance = (GameObject)GameObject.Instantiate(prefab) as GameObject;
		resultInstance.name = prefab.name;

		Transform[] children = resultInstance.GetComponentsInChildren<Transform>();

		foreach (Transform child in children)
		{
			Animator[] anims = child.GetComponents<Animator>();
			foreach (Animator anim in anims)
			{
				// Only the Animator component is disabled, so any mesh on that object stays visible.
				anim.enabled = false;
			}

			Animation[] anims2 = child.GetComponents<Animation>();
			foreach (Animation anim in anims2)
			{
				anim.enabled = false;
			}

			ParticleRenderer[] effects = child.GetComponents<ParticleRenderer>();
			foreach (ParticleRenderer effect in effects)
			{
				effect.enabled = false;
			}

			TrailRenderer[] effects2 = child.GetComponents<TrailRenderer>();
			foreach (TrailRenderer effect in effects2)
			{
				effect.enabled = false;
			}

			ParticleSystem[] effects3 = child.GetComponents<ParticleSystem>();
			foreach (ParticleSystem effect in effects3)
			{
				effect.gameObject.SetActive(false);
			}
			
			if (child.collider != null)
			{
				child.collider.enabled = false;
			}
		}

		DefaultBuilding building = resultInstance.GetComponent<DefaultBuilding>();

		if ( null != building ){
			if ( null != building.BuildingResources.ObstacleCollider ){
				// bDeleteBottom removes the ObstacleCollider object. Otherwise its renderers that
				// use the BuildingBottom shader switch to the BuildingBottomForUI variant.
				if ( bDeleteBottom ){
					GameObject.Destroy(building.BuildingResources.ObstacleCollider.gameObject);
				}
				else
				{
					Renderer[] renderList =	building.BuildingResources.ObstacleCollider.GetComponentsInChildren<Renderer>(true);
					
					foreach (Renderer iter in renderList)
					{
						Shader findShader = Shader.Find("Custom/Building/BuildingBottom");		
						string szShaderName = string.Empty;
						
						if ( null != findShader )
							szShaderName = findShader.name;
						
						if ( null != iter && iter.material.shader.name.Equals(szShaderName) )
						{
							iter.material.shader = Shader.Find("Custom/Building/BuildingBottomForUI");
						}
					}
				}
			}
				

			building.TableIndex = index;
			building.SetLocalScale( new Vector3( building.ScaleForUI.x, building.ScaleForUI.y, building.ScaleForUI.z ) );
			
			if ( null != building.BuildingResources.WorkingInstance )
			{
				UnityEngine.Object.Destroy(building.BuildingResources.WorkingInstance);
			}
			
			if ( building is GimmickBuilding &&
				(building as GimmickBuilding).Instance_ActiveIcon != null)
			{
				UnityEngine.Object.Destroy((building as GimmickBuilding).Instance_ActiveIcon.gameObject);
			}
			
			if ( null != building.ConstructionBehavior._progressbarInst )
			{
                UnityEngine.Object.DestroyImmediate( building.ConstructionBehavior._progressbarInst );
			}
		}
		
		if ( null != building ){
			UnityEngine.Object.Destroy( building );
		}

		BuildingEffect buildingEffect = resultInstance.GetComponent<BuildingEffect>();
		if ( null != buildingEffect ){
			UnityEngine.Object.Destroy( buildingEffect );
		}


		GimmickBulletChangeController bulletChange = resultInstance.GetComponent<GimmickBulletChangeController>();

		if ( null != bulletChange ) {
			GameObject.Destroy( bulletChange );
		}

		// For this base building, the first Animation in the children, which the loop above
		// disabled, is turned back on to play AniClip_WildThornStem automatically.
		if ( TableManager.GetBuildingInfo(index).BaseBuilding_Index == 1408 ){
			Animation anim = resultInstance.GetComponentInChildren<Animation>();
			anim.enabled = true;
			anim.playAutomatically = true;
			anim.clip = ObjectManager.Instance.AniClip_WildThornStem;
		}
		return resultInstance;
	}

	/// <summary>
	/// Searches only the cached BuildingPrefabs_Map, so it finds nothing when caching is off; it
	/// returns 0 when no prefab name matches.
	/// </summary>
	public int GetTableIndexByObjName(string szName) // 이름순으로 만들었기 때문에 .. 이름으로 찾았음
	{
		foreach (KeyValuePair<int, GameObject> pair in this.BuildingPrefabs_Map)
		{
			if (pair.Value.name == szName)
			{
				return pair.Key;
			}
		}
		
		return 0;
	}
}
