/*
 * Finds town buildings to use as start and goal points, spawns resident units that walk between
 * them, removes those units again, and switches the town's UI views. Each spawn method picks a
 * target building and collects the obstacle-collider hashes of both endpoints so the grid
 * pathfinder ignores them. It then creates the unit under ResidentParentOBJ, registers it with the
 * Pathfinder and ResidentList, raises ResidentCount, and issues a delayed trace or move command.
 * ResidentList and ResidentCount are shared by the spawn, erase and clear methods and are updated
 * together. ChangeView records the previous view and base menu so that leaving a full-screen menu
 * can reopen what was shown before, and it hands the panel swap itself to SmartViewChange.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TownMainViewController : GameViewController
{
	/// <summary>
	/// Scans EntityMaster's updated entities in order and returns the first one that is a
	/// CityHallBuilding, or null when none is found, including when the list is empty.
	/// </summary>
	public CityHallBuilding GetCityhall()
	{
		for(int i = 0 ; i < EntityMaster.Instance.UpdateEntities.size ; ++i)
		{
			CityHallBuilding ret = EntityMaster.Instance.UpdateEntities[i] as CityHallBuilding;
			if(ret != null)
			{
				return ret;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Collects every non-null architect-house building from EntityMaster's updated buildings and
	/// returns one of them at random, or null when there are none.
	/// </summary>
	public DefaultBuilding GetBuilderHouse()
	{
		List<DefaultBuilding> BuilderHouseList = new List<DefaultBuilding>();

		for(int i = 0 ; i < EntityMaster.Instance.UpdateBuildings.size ; ++i)
		{
			DefaultBuilding ret = EntityMaster.Instance.UpdateBuildings[i];

			if(ret == null || ret.Type != WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE)
				continue;


			BuilderHouseList.Add(ret);

		}

		if(BuilderHouseList.Count == 0)
		{
			return null;
		}
		else
		{
			// Random.Range with int arguments excludes the upper bound, so with 3 houses it yields
			// 0, 1 or 2, which is always a valid index.
			return BuilderHouseList[Random.Range(0, BuilderHouseList.Count)];
		}
	}

	/// <summary>
	/// Returns the first StoreHouseBuilding among the updated entities, or null; MakeNPC_Norman
	/// uses it as the carriers' destination.
	/// </summary>
	public StoreHouseBuilding GetStorehouse()
	{
		for(int i = 0 ; i < EntityMaster.Instance.UpdateEntities.size ; ++i)
		{
			StoreHouseBuilding ret = EntityMaster.Instance.UpdateEntities[i] as StoreHouseBuilding;
			if(ret != null)
			{
				return ret;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Picks a random house-type building among the direct children of MainBuilder's obstacle
	/// group; the three-parameter MakeNPC_Soldier uses it as the soldiers' gathering point.
	/// </summary>
	public DefaultBuilding GetAssemblyArea()
	{
		Vector3 devide = new Vector3(0,0,0);
		int Count = 0;
		List<int> List_HouseIndex = new List<int>();

		// Child transforms are cached by child index, and List_HouseIndex records which indexes
		// hold houses, so the chosen random slot maps back to its transform.
		Transform[] GetObstacleChild = new Transform[ MainBuilder._obstacleGroup.transform.childCount];
		for(int i = 0; i < MainBuilder._obstacleGroup.transform.childCount; i++)
		{
			GetObstacleChild[i] = MainBuilder._obstacleGroup.transform.GetChild(i);
			if(GetObstacleChild[i].GetComponent<DefaultBuilding>() != null && GetObstacleChild[i].GetComponent<DefaultBuilding>().Type == WD_Define.BUILDING_TYPE.BT_HOUSE )
			{
				Count++;
				List_HouseIndex.Add(i);
			}
		}

		if(Count == 0)
			return null;

		// Example: if children 2 and 5 are houses, Count is 2, index is 0 or 1, and the result is
		// child 2 or child 5.
		int index = Random.Range(0, Count);

		return GetObstacleChild[List_HouseIndex[index]].GetComponent<DefaultBuilding>();

	}

	/// <summary>
	/// Spawns one soldier of the given unit index at StartBuilding and sends it to TargetBuilding;
	/// it does nothing outside VIEW mode, when either building is missing, or when UnitIndex is -1.
	/// </summary>
	public void MakeNPC_Soldier(DefaultBuilding StartBuilding, int UnitIndex, int iCreatedCount, DefaultBuilding TargetBuilding)
	{
		if( StartBuilding == null || TargetBuilding == null )
		{
			return;
		}

		if( UnitIndex == -1 )
		{
			return;
		}

		if(TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.VIEW)
		{
			return;
		}

		// The hashes of both endpoint colliders are handed to the soldier's pathfinder so the
		// buildings it leaves from and walks to do not count as blocking.
		List<int> ExceptObstacle = new List<int>();

		DefaultBuilding TB = TargetBuilding;

		if(TB == null)
		{
			return;
		}

		if(null != TB.BuildingResources.ObstacleCollider)
		{
			ExceptObstacle.Add(TB.BuildingResources.ObstacleCollider.GetHashCode());
		}

		if(null != StartBuilding.BuildingResources.ObstacleCollider )
		{
			ExceptObstacle.Add(StartBuilding.BuildingResources.ObstacleCollider.GetHashCode());
		}

		// The cast expects the unit manager to return a ResidentSoldier; a null result ends the
		// spawn before anything is registered.
		ResidentSoldier Soldier = (ResidentSoldier)UnitManager.Instance.InstantiateResidentSoldier(UnitIndex, 1);
		
		if(Soldier == null)
			return;
		
		Soldier.UniqueKey			= UnitIndex;
		
		// ResidentCount numbers the name here and is raised only after the unit joins
		// ResidentList.
		Soldier.name				= "Resident (" + ResidentCount.ToString() + ")";
		Soldier.gameObject.transform.parent	= ResidentParentOBJ.transform;
		Soldier.gameObject.transform.position	= StartBuilding.transform.position;
		
		// Registers the soldier on the pathfinder node at its start position; ClearResident later
		// leaves both this node and the goal node.
		Pathfinder.Instance.EnterNode( Soldier.transform.position, Soldier );
		
		Soldier.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Soldier.bCheckGoalNearPos = false;
	
		ResidentList.Add(Soldier.gameObject);

		ResidentCount = ResidentCount + 1;

		if(Soldier.GetBehavior<EntitySystem.GridPathfinderBehavior>() != null)
		{
			Soldier.GetBehavior<EntitySystem.GridPathfinderBehavior>().ExceptionHashes = ExceptObstacle;
		}

		// The start delay grows with iCreatedCount: with a SoldierInterval of 0.5, the soldier
		// with count 2 starts after 1.0, so a batch spreads out along the same path.
		Soldier.CommandTraceTo(TB, iCreatedCount * UnitManager.Instance.SoldierInterval);  // 유닛간 공백 추가.
	}

	/// <summary>
	/// Runs the same spawn sequence as the overload above, but starts at kBuilding and heads for a
	/// random house from GetAssemblyArea, and no spawn happens when no house exists. kBuilding must
	/// be non-null, since its collider is read without a check.
	/// </summary>
	public void MakeNPC_Soldier(DefaultBuilding kBuilding, int UnitIndex, int iCreatedCount)
	{

		if( UnitIndex == -1 )
		{
			return;
		}
		
		if(TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.VIEW)
		{
			return;
		}
		
		List<int> ExceptObstacle = new List<int>();

		DefaultBuilding TargetBuilding = GetAssemblyArea();
		
		if(TargetBuilding == null)
		{
			return;
		}
		
		if(null != TargetBuilding.BuildingResources.ObstacleCollider)
		{
			ExceptObstacle.Add(TargetBuilding.BuildingResources.ObstacleCollider.GetHashCode());
		}
		
		if(null != kBuilding.BuildingResources.ObstacleCollider )
		{
			ExceptObstacle.Add(kBuilding.BuildingResources.ObstacleCollider.GetHashCode());
		}
		
		ResidentSoldier Soldier = (ResidentSoldier)UnitManager.Instance.InstantiateResidentSoldier(UnitIndex, 1);
		
		if(Soldier == null)
			return;
		
		Soldier.UniqueKey			= UnitIndex;
		
		Soldier.name				= "Resident (" + ResidentCount.ToString() + ")";
		Soldier.gameObject.transform.parent	= ResidentParentOBJ.transform;
		Soldier.gameObject.transform.position	= kBuilding.transform.position;
		
		Pathfinder.Instance.EnterNode( Soldier.transform.position, Soldier );
		
		Soldier.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Soldier.bCheckGoalNearPos = false;
		
		ResidentList.Add(Soldier.gameObject);
		
		ResidentCount = ResidentCount + 1;
		
		if(Soldier.GetBehavior<EntitySystem.GridPathfinderBehavior>() != null)
		{
			Soldier.GetBehavior<EntitySystem.GridPathfinderBehavior>().ExceptionHashes = ExceptObstacle;
		}
		
		Soldier.CommandTraceTo(TargetBuilding, iCreatedCount * UnitManager.Instance.SoldierInterval);  // 유닛간 공백 추가.
	}

	/// <summary>
	/// Spawns resource carriers at kBuilding and sends them to the first storehouse found; the
	/// number of carriers is derived from iAmount.
	/// </summary>
	public void MakeNPC_Norman(DefaultBuilding kBuilding, ResidentNorman.ResourceType eResourceType, int iAmount)
	{
		List<int> listExceptObstacle = new List<int>();

		StoreHouseBuilding targetBuilding = GetStorehouse();

		if(targetBuilding == null)
		{
			return;
		}

		if(null != targetBuilding.BuildingResources.ObstacleCollider)
		{
			listExceptObstacle.Add(targetBuilding.BuildingResources.ObstacleCollider.gameObject.GetHashCode());
		}
		
		if(null != kBuilding.BuildingResources.ObstacleCollider )
		{
			listExceptObstacle.Add(kBuilding.BuildingResources.ObstacleCollider.gameObject.GetHashCode());
		}

		int iLevel = kBuilding.GetBuildingInfo().BuildingLevel;

		// The prefab is loaded only to ask its ResidentNorman component how many units the amount
		// needs, while the units themselves come from UnitManager.InstantiateNorman; if the load
		// fails, nothing spawns.
		GameObject bundle = BundleResources.Load(UnitManager.Instance.Prefab_NormanPath) as GameObject;

		if( bundle != null )
		{
			ResidentNorman resident = bundle.GetComponent<ResidentNorman>();
			int iCount = resident.GetUnitCountByAmount(iAmount);

			// The delay starts at zero and grows by NormanInterval after each unit, so with an
			// interval of 0.3 three carriers start at 0, 0.3 and 0.6.
			float fDelay = 0.0f;
		
			for(int i = 0; i < iCount; ++i)
			{
				ResidentNorman Norman = (ResidentNorman)UnitManager.Instance.InstantiateNorman();
				
				// Every carrier gets UniqueKey 1, so EraseResident(1) removes only the first
				// resident with that key in ResidentList.
				Norman.UniqueKey			= 1;
				
				Norman.name					= "Resident (" + ResidentCount.ToString() + ")";
				Norman.gameObject.transform.parent	= ResidentParentOBJ.transform;
				Norman.gameObject.transform.position	= kBuilding.transform.position;
				
				Pathfinder.Instance.EnterNode( Norman.transform.position, Norman );
				
				Norman.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
				Norman.bCheckGoalNearPos = false;
				Norman.ChangeType(eResourceType);
				
				ResidentList.Add(Norman.gameObject);
				
				ResidentCount = ResidentCount + 1;
				
				if(Norman.GetBehavior<EntitySystem.GridPathfinderBehavior>() != null)
				{
					// All carriers from one call share the same exception list instance.
					Norman.GetBehavior<EntitySystem.GridPathfinderBehavior>().ExceptionHashes = listExceptObstacle;
				}
				
				Norman.CommandTraceTo(targetBuilding, fDelay);  // 유닛간 공백 추가.

				fDelay += UnitManager.Instance.NormanInterval;
			}
		}
	}

	/// <summary>
	/// Chooses the builder prefab path to spawn next. It lists the BuilderType of every builder
	/// child of ResidentParentOBJ that is not returning home, then returns the path for the first
	/// type, in the order NONE, 1, 2, 3, that is absent from that list. The default path comes back
	/// when no such builder exists or when all four types are present.
	/// </summary>
	public string GetRestBuilderFind()
	{
		string Prefab_Builder = UnitManager.Instance.Prefab_DodoPath;

		List<string> TypeList = new List<string>();
		TypeList.Clear();
		if(ResidentParentOBJ != null)
		{
			Transform[] Residents = new Transform[ResidentParentOBJ.transform.childCount];
			for(int i = 0; i < ResidentParentOBJ.transform.childCount; i++)
			{
				Residents[i] = ResidentParentOBJ.transform.GetChild(i);
				// The else belongs to the inner IsReturnHome check, so children without a
				// ResidentDabi add nothing to the list.
				if(Residents[i].GetComponent<ResidentDabi>() != null )
					if(Residents[i].GetComponent<ResidentDabi>().IsReturnHome)
					{
						continue;
					}
					else
					{
						TypeList.Add(Residents[i].GetComponent<ResidentDabi>().BuilderType.ToString());
					}
			}
		}

		if(TypeList.Count >0 )
		{
			// Example: if builders of types NONE and BUILDER_1 are out, the first two checks find
			// them, BUILDER_2 is missing, and Prefab_MimiPath is returned.
			if (!TypeList.Exists(
				delegate(string x)
				{
					// Types are compared as enum name strings, ignoring case.
					return string.Equals(x, WD_Define.BUILDER_TYPE.BUILDER_NONE.ToString(), System.StringComparison.OrdinalIgnoreCase);
				}
				) )
			{
				Prefab_Builder = UnitManager.Instance.Prefab_DodoPath;
				return Prefab_Builder;
			}

			if (!TypeList.Exists(
				delegate(string x)
				{
					return string.Equals(x, WD_Define.BUILDER_TYPE.BUILDER_1.ToString(), System.StringComparison.OrdinalIgnoreCase);
				}
				) )
			{
				Prefab_Builder = UnitManager.Instance.Prefab_RerePath;
				return Prefab_Builder;
			}

			if (!TypeList.Exists(
				delegate(string x)
				{
					return string.Equals(x, WD_Define.BUILDER_TYPE.BUILDER_2.ToString(), System.StringComparison.OrdinalIgnoreCase);
				}
				) )
			{
				Prefab_Builder = UnitManager.Instance.Prefab_MimiPath;
				return Prefab_Builder;
			}

			if (!TypeList.Exists(
				delegate(string x)
				{
					return string.Equals(x, WD_Define.BUILDER_TYPE.BUILDER_3.ToString(), System.StringComparison.OrdinalIgnoreCase);
				}
				) )
			{
				Prefab_Builder = UnitManager.Instance.Prefab_FafaPath;
				return Prefab_Builder;
			}

		}
		return Prefab_Builder;
	}


	/// <summary>
	/// Spawns builders at a random architect house and sends them to kBuilding's builder position.
	/// The count comes from the builder prefab's GetUnitCountByLevel for kBuilding's level, and
	/// GetRestBuilderFind picks the prefab.
	/// </summary>
	public void MakeNPC_Dabi(DefaultBuilding kBuilding)
	{
		List<ResidentDabi> FreeDabies = new List<ResidentDabi>();
		List<int> ExceptObstacle = new List<int>();

		DefaultBuilding TargetBuilding = GetBuilderHouse();

		if(TargetBuilding == null)
		{
			return;
		}

		if(null != TargetBuilding.BuildingResources.ObstacleCollider)
		{
			ExceptObstacle.Add(TargetBuilding.BuildingResources.ObstacleCollider.gameObject.GetHashCode());
		}
		
		if(null != kBuilding.BuildingResources.ObstacleCollider )
		{
			ExceptObstacle.Add(kBuilding.BuildingResources.ObstacleCollider.gameObject.GetHashCode());
		}

		int iLevel = kBuilding.GetBuildingInfo().BuildingLevel;
		
		GameObject bundle = BundleResources.Load(GetRestBuilderFind()) as GameObject;
		
		if( bundle != null )
		{
			ResidentDabi resident = bundle.GetComponent<ResidentDabi>();
			// The count and CreateIntervalPerBD are read from the loaded prefab, while the spawned
			// units come from InstantiateDabi.
			int iCount = resident.GetUnitCountByLevel(iLevel);
			
			float fDelay = 0.0f;
			
			for(int i = 0; i < iCount; ++i)
			{
				ResidentDabi Dabi = null;
				
				// FreeDabies is checked first on each pass, and a new builder is instantiated only
				// when it is empty.
				if(FreeDabies.Count > 0)
				{
					Dabi = FreeDabies[0];
					FreeDabies.RemoveAt(0);
				}
				else
				{
				Dabi = (ResidentDabi)UnitManager.Instance.InstantiateDabi();

					// UniqueKey is set from the new builder's BuilderType; a type outside these
					// four cases keeps whatever key the unit already has.
					switch( Dabi.BuilderType )
					{
					case WD_Define.BUILDER_TYPE.BUILDER_NONE:
						{
							Dabi.UniqueKey = 20001L;
						}break;
					case WD_Define.BUILDER_TYPE.BUILDER_1:
						{
							Dabi.UniqueKey = 20002L;
						}break;
					case WD_Define.BUILDER_TYPE.BUILDER_2:
						{
							Dabi.UniqueKey = 20003L;
						}break;
					case WD_Define.BUILDER_TYPE.BUILDER_3:
						{
							Dabi.UniqueKey = 20004L;
						}break;
					}
				
				Dabi.FromBuilding = TargetBuilding;
				
				Dabi.name = "Resident (" + ResidentCount.ToString() + ")";
				Dabi.gameObject.transform.parent	= ResidentParentOBJ.transform;
				Dabi.gameObject.transform.position	= TargetBuilding.transform.position;
				
				Pathfinder.Instance.EnterNode( Dabi.transform.position, Dabi );
				
				Dabi.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
				Dabi.bCheckGoalNearPos = false;
				
				ResidentList.Add(Dabi.gameObject);
				
				ResidentCount = ResidentCount + 1;
				}

				// These steps run for reused and new builders alike, so each one gets kBuilding as
				// its target and the shared exception list.
				Dabi.kTargetBuilding = kBuilding;
				
				if(Dabi.GetBehavior<EntitySystem.GridPathfinderBehavior>() != null)
				{
					Dabi.GetBehavior<EntitySystem.GridPathfinderBehavior>().ExceptionHashes = ExceptObstacle;
				}
				
				// Builders move to a point given by kBuilding instead of tracing the building, and
				// each one starts CreateIntervalPerBD later than the one before.
				Dabi.CommandMoveTo(kBuilding.GetBuilderPos(), fDelay);
				
				fDelay += resident.CreateIntervalPerBD;
			}
		}
	}

	public void OnCompleteBuildBuilding(DefaultBuilding kBuilding)
	{
	}

	/// <summary>
	/// Returns the point Size units along the world X axis from kBuilding's position; for Size 3 at
	/// (10,0,4) that is (13,0,4).
	/// </summary>
	private Vector3 GetBuildPos(DefaultBuilding kBuilding, Resident kResident)
	{
		Vector3 dir = (kResident.transform.position - kBuilding.transform.position).normalized;
		
		Vector3 dest = kBuilding.transform.position + Vector3.right * kBuilding.Size;
		
		return dest;
	}

	public void ShowNetErrorMessage(bool bShow)
	{
		NetErrorObj.SetActive( bShow );
	}

	/// <summary>
	/// Removes the first resident whose TableIndex equals iHeroIndex: it unregisters the resident
	/// from EntityMaster, destroys its object immediately and lowers ResidentCount. Destroyed
	/// entries met on the way are pruned from the list.
	/// </summary>
	public void EraseResidentByIndex( int iHeroIndex  )
	{		
		for(int i=0; i<ResidentList.Count; i++)
		{
			if(ResidentList[i] == null)
			{
				// Stepping i back after RemoveAt keeps the element that shifted into slot i from
				// being skipped.
				ResidentList.RemoveAt(i);
				i--;
				continue;
			}

			// Each live entry must carry a Resident component, or this read throws.
			if(ResidentList[i].GetComponent<Resident>().TableIndex == iHeroIndex)
			{
				EntityMaster.Instance.RemoveEntity(ResidentList[i].GetComponent<Resident>(), false);
				DestroyImmediate(ResidentList[i].gameObject);
				ResidentList.RemoveAt(i);
				ResidentCount = ResidentCount - 1;
				break;
			}			
		}		
	}


	/// <summary>
	/// Works like EraseResidentByIndex but matches on UniqueKey, and only the first match is
	/// removed.
	/// </summary>
	public void EraseResident( long DBKey )
	{		
		for(int i=0; i<ResidentList.Count; i++)
		{
			if(ResidentList[i] == null)
			{
				ResidentList.RemoveAt(i);
				i--;
				continue;
			}
			if(ResidentList[i].GetComponent<Resident>().UniqueKey == DBKey)
			{
				EntityMaster.Instance.RemoveEntity(ResidentList[i].GetComponent<Resident>(), false);
				DestroyImmediate(ResidentList[i].gameObject);
				ResidentList.RemoveAt(i);
				ResidentCount = ResidentCount - 1;
				break;
			}			
		}		
	}
	
	

	/// <summary>
	/// Walks ResidentList backwards so that RemoveAt never shifts entries still to be visited.
	/// Builders are kept unless bIncludeDabi is true, and mResidentShilia is kept in every case.
	/// </summary>
	public void ClearResident(bool bIncludeDabi = false)
	{
		for(int i = ResidentList.Count-1; i >= 0; i--)
		{
			if(ResidentList[i] == null)
			{
				ResidentList.RemoveAt(i);
				continue;
			}

			Resident Soldier = ResidentList[i].GetComponent<Resident>();

			if(Soldier != null)
			{
				if(!bIncludeDabi)
				{
					if(Soldier is ResidentDabi)
					{
						continue;
					}
				}

				if(mResidentShilia == Soldier)
				{
					continue;
				}

				// Frees both the node under the unit and the node it was heading to, matching the
				// EnterNode done at spawn.
				Pathfinder.Instance.LeaveNode(Soldier.transform.position, Soldier);
				Pathfinder.Instance.LeaveNode(Soldier.GoalPosition, Soldier);

				EntityMaster.Instance.RemoveEntity(Soldier, false);

				// Destroy takes effect at the end of the frame, unlike the immediate destroy in
				// the erase methods.
				GameObject.Destroy(ResidentList[i]);
				ResidentList.RemoveAt(i);
			}
		}

		// ResidentCount is reset to the list length, so it also counts kept builders and entries
		// without a Resident component.
		ResidentCount = ResidentList.Count;
	}

	/// <summary>
	/// Shows or hides every live resident and calls Stop on each, whichever way bFlag goes.
	/// </summary>
	public void SetActiveResidents(bool bFlag)
	{
		foreach(GameObject go in ResidentList)
		{
			if( go == null )
				continue;
			
			Resident resident = go.GetComponent<Resident>();
			if( resident != null )
			{
				resident.gameObject.SetActive(bFlag);
				resident.Stop();
			}
		}
	}

	public void UpdateAllViewList()
	{
		int iTempViewLength = ViewControllers.Length;
		for(int i=0; i<iTempViewLength; i++)
		{
			if(ViewControllers[i] == null)
				continue;

			ViewControllers[i].UpdateViewList();
		}
	}

	/// <summary>
	/// Refreshes only controllers that are the same object as View; the loop keeps going past a
	/// match, so every slot holding that reference is refreshed.
	/// </summary>
	public void UpdateViewList(GameViewController View)
	{
		int iTempViewLength = ViewControllers.Length;
		for(int i=0; i<iTempViewLength; i++)
		{
			if(ViewControllers[i] == null)
				continue;

			if(ViewControllers[i] == View)
			{
				ViewControllers[i].UpdateViewList();
				continue;
			}
		}
	}

	/// <summary>
	/// Calls UpdateBuilding on every building script held by the town's build controller.
	/// </summary>
	public void UpdateAllBuildingSetting()
	{
		foreach(DefaultBuilding Building in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
		{
			Building.UpdateBuilding();
		}
	}

	/// <summary>
	/// Switches to viewType unless multi-touch is blocked or a building is being moved. The
	/// full-screen menus (shop, present box, settings, hero decomposition, user menu, library)
	/// remember the base menu that was open, and returning from them to TownMenu reopens it.
	/// </summary>
	public	void ChangeView(ViewType viewType, bool bFromBuild = false)
	{
		if(GlobalData.Instance.IsMultiTouchBlock)
		{
			return;
		}

		if(RebuildUIViewController.Instance != null && RebuildUIViewController.Instance.bBuildingMove)
		{
			return;
		}

		TownMaster.Instance.OffChallengeCompleteUI();

		if(TownMaster.Instance._QuestViewController != null)
		{
			// Both quest conditions set the same flag: TownMenu with an end quest, or TownMenu
			// with a start quest and no end quest.
			if(viewType == ViewType.TownMenu && TownMaster.Instance._QuestViewController.IsStartQuestHave && !TownMaster.Instance._QuestViewController.IsEndQuestHave)
			{
				TownMaster.Instance._PopupViewController.IsQuesViewReady = true;
			}

			if(viewType == ViewType.TownMenu && TownMaster.Instance._QuestViewController.IsEndQuestHave)
			{
				TownMaster.Instance._PopupViewController.IsQuesViewReady = true;
			}				
		}		
		
		// Re-selecting the current view is ignored when GlobalTempValue is 0, except for the
		// barrack and item-production views, which pass this check.
		if( GlobalData.Instance.GlobalTempValue == 0 &&
		viewType != ViewType.BT_BARRACK && viewType != ViewType.BT_ProductItem && NowViewType == viewType )
		{
			return;
		}
		
		NewSkillTooltipController.HideTooltip();
		CloseFolderButton();
		
		
		// Before windows close, the open base menu is copied into OldBaseMenuType for restoring
		// later; other base menu types leave the old value unchanged.
		if( viewType == ViewType.Shop || 
			viewType == ViewType.BT_PresentBox || 
			viewType == ViewType.Setting || 
			viewType == ViewType.BT_HeroDecomposition ||
			viewType == ViewType.UserMenu ||
			viewType == ViewType.BT_LIBRARY)
		{
			if(NowBaseMenuType == BaseMenuType.BuildingInfo)
			{
				OldBaseMenuType = BaseMenuType.BuildingInfo;
			}
			else if(NowBaseMenuType == BaseMenuType.BuildingLevelUp)
			{
				OldBaseMenuType = BaseMenuType.BuildingLevelUp;
			}
			else if(NowBaseMenuType == BaseMenuType.HeroLobby)
			{
				OldBaseMenuType = BaseMenuType.HeroLobby;
			}
			else if(NowBaseMenuType == BaseMenuType.TownMenu)
			{
				OldBaseMenuType = BaseMenuType.TownMenu;
			}
		}

		NotViewUIOff();
		
		// Leaving a full-screen menu for TownMenu goes back to the view before it, unless that
		// view was itself a full-screen menu, in which case TownMenu stays. Library is not in the
		// inner list, so an earlier library view is restored.
		if(NowViewType == ViewType.Shop
		   || NowViewType == ViewType.BT_PresentBox
		   || NowViewType == ViewType.Setting
		   || NowViewType == ViewType.BT_HeroDecomposition
		   || NowViewType == ViewType.UserMenu
		   || NowViewType == ViewType.BT_LIBRARY)
		{
			if(viewType == ViewType.TownMenu)
			{
				if(OldViewType == ViewType.Shop 
				   || OldViewType == ViewType.BT_PresentBox
				   || OldViewType == ViewType.Setting
				   || OldViewType == ViewType.BT_HeroDecomposition
				   || OldViewType == ViewType.UserMenu)
				{
					viewType = ViewType.TownMenu;
				}
				else
				{
					viewType = OldViewType;
				}
			}
		}

		// This is recorded after the redirect above, so OldViewType holds the view being left.
		OldViewType = NowViewType;

		// TownMenu turns the land and game-play cameras on, clears the back-button history and
		// turns the UI camera off; any other view turns the game-play camera off and hides the
		// quest guide and controller slot 1.
		if(viewType == ViewType.TownMenu)
		{
			if(BackButtonManager.Instance != null)
				BackButtonManager.Instance.CleanArrayList();

			if(LandCamera.Instance != null && !LandCamera.Instance.gameObject.activeInHierarchy)
			{
				LandCamera.Instance.gameObject.SetActive(true);
			}

			GamePlayCamera.gameObject.SetActive(true);

			TownMaster.Instance.OnTownMenuCamera();
			TownMaster.Instance.RestoreLandCamera();
			TownMaster.Instance.ChallengeCompleteUI();
			if (GlobalData.Instance.IsTutorialPlaying) { MainTutorial.Instance.OnChangeViewToTownMenu(); }

			if (UIViewCamera != null) {
				SetCameraActive(false);
			}
		}
		else
		{
			TownMaster.Instance._QuestViewController._QuestGuideView.OffUI();
			ViewControllers[1].UIOff();
			GamePlayCamera.gameObject.SetActive(false);
		}

		SmartViewChange(viewType);
		
		if(viewType == ViewType.TownMenu)
		{
			// The hero lobby UI is shown only when the base menu type is HeroLobby.
			if(TownMaster.Instance.TownMainView.NowBaseMenuType != BaseMenuType.HeroLobby)
			{
				TownMaster.Instance.OffHeroLobbyUI();
			}
			else
			{
				TownMaster.Instance.OnHeroLobbyUI();
			}

			// Pending popups are checked unless the change came from building.
			if(bFromBuild == false)
			{
				TownMaster.Instance._PopupViewController.CheckNextPopup();
			}

		}

		// OldViewType now holds the view just left, so coming back from a full-screen menu to
		// TownMenu reopens the saved base menu.
		if(OldViewType == ViewType.Shop 
		   || OldViewType == ViewType.BT_PresentBox
		   || OldViewType == ViewType.Setting
		   || OldViewType == ViewType.BT_HeroDecomposition
		   || OldViewType == ViewType.UserMenu
		   || OldViewType == ViewType.BT_LIBRARY)
		{
			if(viewType == ViewType.TownMenu)
			{
				if(OldBaseMenuType == BaseMenuType.BuildingInfo)
				{
					InvokeOpenBuildingInfoWindow(null);
				}
				else if(OldBaseMenuType == BaseMenuType.BuildingLevelUp)
				{
					InvokeOpenBuildUpgradeWindow();
				}
				else if(OldBaseMenuType == BaseMenuType.HeroLobby)
				{
					if(TownMaster.Instance != null)
						TownMaster.Instance.ChangeToLobbyView();
				}
			}
		}

		if(_GamePlayViewController != null)
		{
			_GamePlayViewController.FolderMenuCheck();
		}

		// The solid-time alert view is drawn on the GUI layer only in TownMenu and hidden in every
		// other view.
		if (viewType != ViewType.TownMenu)
			TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
		else
			TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();
	}

	/// <summary>
	/// Hides the menu base view, turns the current controller off, then turns on the one for
	/// viewType, since ViewType values index ViewControllers directly. If the target slot is null,
	/// the old view stays off and NowViewType is left unchanged.
	/// </summary>
	private void SmartViewChange(ViewType viewType)
	{
		_GameViewMenuBaseView.gameObject.SetActive(false);

		if(ViewControllers[(int)NowViewType] != null)
		{
			ViewControllers[(int)NowViewType].UIOff();
		}
		
		if(ViewControllers[(int)viewType] != null)
		{
			NowViewType = viewType;
			_SelectGameViewController = ViewControllers[(int)viewType];
			ViewControllers[(int)viewType].UIOn();
		}
	}

	/// <summary>
	/// Turns off every controller except the one for viewType; nothing happens when that slot is
	/// null.
	/// </summary>
	public void AllUICameraOff(ViewType viewType)
	{
		int iTempViewLength = ViewControllers.Length;
		for(int i=0; i<iTempViewLength; i++)
		{
			if(ViewControllers[(int)viewType] != null)
			{
				if(ViewControllers[i] == null || ViewControllers[i] == ViewControllers[(int)viewType])
					continue;

				ViewControllers[i].UIOff();
			}
		}
	}

	public	void NotViewUIOff()
	{
		InvokeCloseBuildingInfoWindow();
		InvokeCloseBuildUpgradeWindow();
		InvokeCloseUnitInfoWindow();
		CloseGimmickRestoreWindow();
		
		if(TownMaster.Instance != null)
		{
			if(TownMaster.Instance._HeroManageViewController != null)
			{ TownMaster.Instance._HeroManageViewController.InitView(); }
		}
	}

	public void EndWindowScale()
	{
		BuildingUpgradeWindow.transform.localScale = new Vector3(1f,1f,1f);

		BuildingInfoWindow.transform.localScale = new Vector3(1f,1f,1f);
	}
	#region Function
	/// <summary>
	/// obj is ignored, and the replay request is sent with null and zero arguments.
	/// </summary>
	public void PlayReplay(GameObject obj)
	{
		ReqShowReplay(null, null, 0);
	}
	#endregion

	#region BUILDING_SHORTCUT

	/// <summary>
	/// Opens the special-team view only when TableManager reports that content as open.
	/// </summary>
	public void GoToSpecialTeam()
	{
		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL, true))
			return;

		InvokeOpenView(TownMainViewController.ViewType.SpecialTeam);
	}

	/// <summary>
	/// Shows a warning and stops if the town has no blacksmith or the blacksmith is being built or
	/// upgraded; otherwise it selects the blacksmith, opens its view and hides the rebuild command
	/// bar.
	/// </summary>
	public void GoToBlackSmith()
	{
		if(false == TownMaster.Instance.IsExistBlackSmithMyTown())
		{
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString(350001903, eRegionCode.NONE)  );
			return;
		}
		else
		{
			if(	TownMaster.Instance.GetBlackSmithBuildingScriptMyTown().BuildingState == WD_Define.BUILDING_STATE.BS_BUILD || 
				TownMaster.Instance.GetBlackSmithBuildingScriptMyTown().BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE )
			{
				TownMaster.Instance.OnWarnningMessage(  TableManager.GetETCString(350001904, eRegionCode.NONE) );
				return;
			}
		}

		TownMaster.Instance.SelectBuildingMaster(	TownMaster.Instance.GetBlackSmithBuildingScriptMyTown().gameObject );

		InvokeOpenView(TownMainViewController.ViewType.BT_BLACKSMITH);
		// RebuildUIViewController.Instance must be non-null here, as it is read without a check.
		RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
	}
	#endregion
}
