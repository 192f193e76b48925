/*
 * Loads, caches and clones unit prefabs for heroes, soldiers, residents, defence skills and
 * environment objects, and offers a few table-driven stat and sound lookups. Table rows become
 * "Prefab/<path>/<name>" resource paths loaded through BundleResources. When
 * BundleResources.UseDictionary is set, results are cached by table index and by path in
 * dictionaries shared by all loaders. GetUnitPrefabByIndex is the common entry: it tries the hero
 * table, then the soldier table, and a soldier load also fills the resident cache that
 * InstantiateResident and InstantiateResidentSoldier read. The Instantiate* variants clone a
 * prefab and then either set table index and level material, or strip gameplay scripts, effects
 * and colliders for UI, statue or resident use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UnitManager
{
	/// <summary>
	/// Returns the copy held in ObjectManager's mUnitManager field rather than one owned here, so
	/// ObjectManager.Instance must exist before any static use.
	/// </summary>
	public static UnitManager Instance
	{
		get
		{
            return ObjectManager.Instance.mUnitManager;
		}
	}

	public int MaxHeroGrade = 5;
	
	public GameObject[] Prefab_MovePathObjects;
	public GameObject Prefab_HeroSelectMark;
	
	public GameObject Prefab_Shadow;
	
	public float NormanInterval = 1.0f;
	public float SoldierInterval = 0.2f;
	
	public float RefindDetectTargetTime = 2.0f;
	public float RefindDetectTargetTimeForSoldier = 3.0f;
	
	public Shader UnSelectedUnitShader; // 다른 게임의 unlit
	public Shader UnSelectedTransparentUnitShader;
	public Shader SelectedUnitShader; // Rim
	public Shader StatueHeroShader; // Rim
	public Shader UIUnitShader;
	public Material StatueHeroMaterial;
	
	public float MarkSkillAreaSize = 3.0f;
	
	public int MovePathObjectSkipCount = 2;
	public int PathfindableCntPerFrame = 10;
	
	public bool UseHeroScaleMove = true;
	
	/// <summary>
	/// Loaded unit prefabs, filled by the hero and soldier loaders only when
	/// BundleResources.UseDictionary is true; the map is keyed by table index and is the first
	/// place GetUnitPrefabByIndex looks.
	/// </summary>
	public List< GameObject > UnitPrefabs_List = new List< GameObject >();
	public Dictionary< int, GameObject > UnitPrefabs_Map = new Dictionary< int, GameObject >();
	
	public List< Soldier2DInfo > Unit2dPrefabs = new List<Soldier2DInfo>();
	
	/// <summary>
	/// Resident counterparts of soldier prefabs, keyed by soldier index; GetResidentPrefabByIndex
	/// reads only this map, so an entry exists only after the matching soldier was loaded through
	/// _ConfigureSoldierPrefab.
	/// </summary>
	public List< GameObject > ResidentPrefabs_List = new List< GameObject >();
	public Dictionary< int, GameObject > ResidentPrefabs_Map = new Dictionary< int, GameObject >();
	/// <summary>
	/// Cache keyed by full resource path, shared by hero, soldier, resident and defence skill loads
	/// so a path used by several table rows is loaded once; entries are added only when
	/// BundleResources.UseDictionary is true.
	/// </summary>
	public Dictionary<string, GameObject> LoadedPrefabMapByString = new Dictionary<string, GameObject>();
	public Color RimLightEnemyMainColor = Color.white;
	public Color RimLightEnemyRimColor = Color.white;
	
	public Color RimLightMainColor = Color.white;
	public Color RimLightMainColorFreeZing = Color.white;
	public float RimLightFreeZingPower = 5.0f;

	public Color RimLightMainColorOppression = Color.white;
	public float RimLightOppressionPower = 5.0f;

	public float MinRimLightPower = 5.0f;
	public float MaxRimLightPower = 20.0f;
	public float RimLightTwinkleTime = 0.5f;

	public List<int> AttackerBuffIndexes = new List<int>();
	
	public bool UseEnemyRimLightTwinkle = true;
	public float EnemyRimLightStaticPower = 12.0f;
	public float MinRimLightPowerForEnemy = 2.0f;
	public float MaxRimLightPowerForEnemy = 8.0f;
	public float RimLightEnemyTwinkleTime = 0.5f;

	/// <summary>
	/// Level is used only when a soldier must be loaded; a cache hit returns whatever prefab was
	/// stored for index, so the first level loaded for an index is what later calls get. Returns
	/// null when neither the hero nor the soldier loader produces a prefab.
	/// </summary>
	public GameObject GetUnitPrefabByIndex( int index, int Level = 1 )
	{
		if( UnitPrefabs_Map.ContainsKey( index ) == true )
		{
			return UnitPrefabs_Map[ index ];
		}
		else
		{
			// Hero lookup comes first, so an index found in the hero table resolves as a hero
			// unless its prefab fails to load.
			GameObject result_object = this._ConfigureHeroPrefab( index );

			if( result_object == null )
			{
				// Hero Not Found, try to find Soldier
				result_object = this._ConfigureSoldierPrefab( index, Level );
			}
			
			return result_object;
		}
	}

	public int GetPopPoint( int iSoldierIndex )
	{
		// Unknown soldier index yields a population of 0 rather than an exception.
		if (TBL.WD_Soldier.SoldierBase.map.ContainsKey(iSoldierIndex) == false)
			return 0;

		return TBL.WD_Soldier.SoldierBase.map[iSoldierIndex].Population;
	}
	
	public float GetUnitSize( int index )
	{
		// May load and cache the prefab as a side effect. Falls back to 1.0 when no prefab is
		// found; a found prefab must carry an EntitySystem.Entity component.
		GameObject prefab = this.GetUnitPrefabByIndex( index );
	
		if( prefab == null ) return 1.0f;
	
		return prefab.GetComponent< EntitySystem.Entity >().Size;
	}
	
	/// <summary>
	/// Clones the table prefab as a gameplay unit; the prefab must have a DefaultUnit component.
	/// Initialize runs first, then table index, destroy-rate flag and level material are set on the
	/// fresh instance. Null when the index resolves to nothing.
	/// </summary>
	public DefaultUnit InstantiateUnit( int index, int iLevel = 1 )
	{
		GameObject prefab = null;
		prefab = GetUnitPrefabByIndex( index );

		if( prefab == null ) return null;
		
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;

		DefaultUnit script = new_object.GetComponent< DefaultUnit >();
		script.Initialize();
        script.TableIndex = index;
        script.ApplyDestroyRate = true;
		script.ChangeMaterialByLevel( iLevel );

		return script;
	}
	
	/// <summary>
	/// Unlike the index overload, this sets no TableIndex and no level material, so the caller
	/// fills those in.
	/// </summary>
	public DefaultUnit InstantiateUnit( GameObject kPrefab )
	{
		GameObject new_object = GameObject.Instantiate( kPrefab ) as GameObject;

		DefaultUnit script = new_object.GetComponent< DefaultUnit >();
		script.Initialize();

		script.ApplyDestroyRate = true;

		return script;
	}

	/// <summary>
	/// Takes the skill prefab directly and stamps owner hero and skill index onto its Control; the
	/// prefab must carry a DefenceSkill component.
	/// </summary>
	public DefenceSkill InstantiateDefenceSkill( GameObject kPrefab, int iOwnerIndex, int iSkillIndex )
	{
		GameObject new_object	= GameObject.Instantiate( kPrefab ) as GameObject;
		DefenceSkill script		= new_object.GetComponent< DefenceSkill >();

		script.TableIndex				= iSkillIndex;
		script.Control.OwnerHeroIndex	= iOwnerIndex;
		script.Control.SkillIndex		= iSkillIndex;

		return script;
	}

	/// <summary>
	/// Same as the owner overload but leaves Control.OwnerHeroIndex as the prefab had it.
	/// </summary>
	public DefenceSkill InstantiateDefenceSkill( GameObject kPrefab,int iSkillIndex )
	{
		GameObject new_object	= GameObject.Instantiate( kPrefab ) as GameObject;
		DefenceSkill script		= new_object.GetComponent< DefenceSkill >();
		
		script.TableIndex				= iSkillIndex;
		script.Control.SkillIndex		= iSkillIndex;

		return script;
	}
	
	/// <summary>
	/// HeroUnit 들끼리의 합체스킬때문에 추가함.
	/// </summary>
	public DefenceSkill InstantiateDefenceSkill( int HeroIndex, int SkillIndex )
	{
		// Going through the hero prefab matters: _ConfigureHeroPrefab attaches the DefenceSkill01
		// and DefenceSkill02 prefabs to the hero prefab's HeroUnit when it loads, and this method
		// reads them back from there.
		GameObject prefab = GetUnitPrefabByIndex( HeroIndex );

		if( prefab == null ) return null;

		HeroUnit heroUnit						= prefab.GetComponent<HeroUnit>();
		if( heroUnit == null ) return null;

		TBL.WD_Hero.HeroSkill.Values table = TableManager.GetHeroSkill( HeroIndex );
		if( table == null ) return null;
		
		// SkillIndex is matched against the hero's two skill slots in order, so when both slots
		// hold the same index the first slot wins. A matching slot with no loaded prefab falls to
		// the next check and finally to null. Example: DefenceSkill_1 = 10, DefenceSkill_2 = 20
		// and SkillIndex 20 take the second branch.
		if( table.DefenceSkill_1 == SkillIndex && heroUnit.DefenceSkill01.Prefab != null )
		{	
			GameObject new_object			= GameObject.Instantiate( heroUnit.DefenceSkill01.Prefab.gameObject ) as GameObject;
			DefenceSkill script				= new_object.GetComponent< DefenceSkill >();

			script.TableIndex				= SkillIndex;
			script.Control.OwnerHeroIndex	= HeroIndex;
			script.Control.SkillIndex		= SkillIndex;

			return script;
		}
		else if( table.DefenceSkill_2 == SkillIndex && heroUnit.DefenceSkill02.Prefab != null )
		{
			
			GameObject new_object			= GameObject.Instantiate( heroUnit.DefenceSkill02.Prefab.gameObject ) as GameObject;
			DefenceSkill script				= new_object.GetComponent< DefenceSkill >();
			
			script.TableIndex				= SkillIndex;
			script.Control.OwnerHeroIndex	= HeroIndex;
			script.Control.SkillIndex		= SkillIndex;
			// Only the second slot clears ApplyDestroyRate; the first slot keeps the prefab's
			// value.
			script.ApplyDestroyRate = false;
			
			return script;
		}

		return null;
	}
	
	/// <summary>
	/// Caller supplies the prefab; table index and skill index are written straight onto the clone.
	/// </summary>
	public EnvObject InstantiateEnvObject( GameObject kPrefab,int iEnvObjectIndex,int iSkillIndex )
	{
		GameObject new_object = GameObject.Instantiate( kPrefab ) as GameObject;
		EnvObject script = new_object.GetComponent< EnvObject >();
		
		script.TableIndex = iEnvObjectIndex;
		script.Control.SkillIndex = iSkillIndex;
		
		return script;
	}
	
	public EnvObject InstantiateEnvObject( int iEnvObjectIndex )
	{
		// Resolves the prefab by name under Prefab/EnvObject/ and takes the skill index from the
		// table row. This load is not cached here, so each call goes through BundleResources.Load.
		// Null on a missing table row or prefab.
		TBL.WD_EnvObject.EnvObj_Base.Values table = TableManager.GetEnvObject( iEnvObjectIndex );
		if( table == null ) return null;
		
		GameObject prefab = BundleResources.Load("Prefab/EnvObject/" + table.Prefab_Name) as GameObject;
		
		if( prefab == null ) return null;
		
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		EnvObject script = new_object.GetComponent< EnvObject >();
		
		script.TableIndex = iEnvObjectIndex;
		script.Control.SkillIndex = table.Skill_Index;

		return script;
	}
	
	/// <summary>
	/// UI에서 보여지는 유닛을 InstantiateU 한다
	/// </summary>
	public GameObject InstantiateUnitForUI( int index, bool bEraseParticle = false, bool bUseScale = true, bool bEraseCollider = true, int iLevel = 1 )
	{
		// Builds a display-only copy: the SoldierUnit is initialized so scale and level material
		// are applied, then the gameplay script, selection mark, effects and fade controller are
		// removed. Prefabs without SoldierUnit skip that block but still get the shader swap and
		// effect removal.
		GameObject prefab = GetUnitPrefabByIndex( index );

		if( prefab == null ) return null;

		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		SoldierUnit script = new_object.GetComponent< SoldierUnit >();

		if( script != null )
		{
			script.Initialize();
			script.ChangeMaterialByLevel( iLevel );
			script.TableIndex = index;
			
			if( bUseScale == true )
			{
				script.SetLocalScale( script.ScaleForUI );
			}
			
			if( bEraseCollider == true && script.collider != null )
			{
				script.collider.enabled = false;
			}
			
			if( script.UnitResources.SelectMarkObj != null )
			{
				// DestroyImmediate with true removes the mark object at once and permits removing
				// assets; it runs while the SoldierUnit is still attached.
				GameObject.DestroyImmediate( script.UnitResources.SelectMarkObj, true );
			}
			
			// GameObject.Destroy is deferred to the end of the frame, so the component stays
			// attached for the rest of this call.
			GameObject.Destroy( script );
		}
		
		// find shader
		Shader shaderUnity = Shader.Find("Custom/Unit/3DCharacter_ForUI");
		
		// Only materials on Custom/Unit/3DCharacter are switched, and only if the UI variant
		// shader is found; otherwise the original shaders stay. Reading renderer.material gives
		// each renderer its own material instance, so the swap does not touch the shared prefab
		// material.
		if( shaderUnity != null )
		{
			Renderer[] renderers = new_object.GetComponentsInChildren<Renderer>();
			foreach( Renderer renderer in renderers )
			{
				if( renderer != null && renderer.material.shader.name.CompareTo( "Custom/Unit/3DCharacter" ) == 0 )
				{
					renderer.material.shader = shaderUnity;
				}
			}
		}
		
		// Each effect component's whole GameObject is destroyed, so any children under that object
		// go with it.
		ParticleRenderer[] partRenderers = new_object.GetComponentsInChildren< ParticleRenderer >();
		foreach( ParticleRenderer each in partRenderers )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		TrailRenderer[] trailRenderers = new_object.GetComponentsInChildren< TrailRenderer >();
		foreach( TrailRenderer each in trailRenderers )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		ParticleSystem[] particles = new_object.GetComponentsInChildren< ParticleSystem >();
		foreach( ParticleSystem each in particles )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		// A hero instance keeps its event controller and is put straight into the idle animation
		// event.
		HeroEventController heroEventController = new_object.GetComponent< HeroEventController >();
		if( heroEventController != null )
		{
			heroEventController.PlayAniEvent( HeroEventController.AniEventType.Idle, true );
		}
		
		UnitFadeController unitFadeController = new_object.GetComponent< UnitFadeController >();
		if( unitFadeController != null )
		{
			GameObject.Destroy( unitFadeController );
		}
		
		return new_object;
	}
	
	/// <summary>
	/// Director나 컴포넌트에 의해서 움직이는 유닛인데, 조작에 의해서 움직이지는 않고 idle Walk Touch등의 기본 동작만 하는 경우... ResidentMasterClass가 만들어질예정
	/// 조작에 의해서 조종되는 유닛이 아니라는 점에서, UI Unit과 유사하지만, Collider가 지워지지 않는다면 Unit으로 인식하게 되는 문제가 있다... 정말 유닛으로 인식되서 대화방패있는지 rayCast되는데
	/// Script도 HeroUnit이나 SoldierUnit이 제거되지 않길 원함... 데미지나 이벤트핸들링때문에... 버프에 의한 데미지때문에 SoldierUnit은 최소한 붙어 있을 필요가 있다
	/// </summary>
	public Resident InstantiateUnitForResident( int index, int iLevel = 1 )
	{
		// Turns a unit prefab into a Resident. A Resident component is added and the SoldierUnit's
		// size, move speed and animation clips are copied into it. The SoldierUnit, effects, fade
		// controller and trail controller are then removed, and the resident is registered for
		// entities and shadows. Prefabs without SoldierUnit keep whatever values the added
		// Resident starts with.
		GameObject prefab = GetUnitPrefabByIndex( index );
		
		if( prefab == null ) return null;
		
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		Resident resident = new_object.AddComponent< Resident >();
		
		SoldierUnit soldier = new_object.GetComponent< SoldierUnit >();
		FSMTrailEffectController trail = new_object.GetComponent< FSMTrailEffectController >();

		if( soldier != null )
		{
			soldier.Initialize();
			soldier.ChangeMaterialByLevel( iLevel );
			soldier.TableIndex = index;
			
			// These reads come before the Destroy call below, which clears the SoldierUnit at
			// frame end.
			resident.Size = soldier.Size;
			resident.WalkSpeed = soldier.GetMoveSpeed();
			resident.Animations = new ResidentAnimation();
			
			// The idle clip fills both the idle list and the wait slot, and the stun clip is
			// reused as the touch reaction; null clips leave the matching Resident slot unset.
			if( soldier.Animations.Idle != null )
			{
				resident.Animations.Idle.Add( soldier.Animations.Idle );
				resident.Animations.Wait = soldier.Animations.Idle;
			}
			
			if( soldier.Animations.Walk != null )
			{
				resident.Animations.Walk = soldier.Animations.Walk;
			}
			
			if( soldier.Animations.Stun != null )
			{
				resident.Animations.Touch = soldier.Animations.Stun;
			}
			
			if( soldier.UnitResources.SelectMarkObj != null )
			{
				GameObject.DestroyImmediate( soldier.UnitResources.SelectMarkObj, true );
			}
			
			GameObject.Destroy( soldier );
		}
		
		// Effects are removed by destroying their GameObjects, as in the UI variant.
		ParticleRenderer[] partRenderers = new_object.GetComponentsInChildren< ParticleRenderer >();
		foreach( ParticleRenderer each in partRenderers )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		TrailRenderer[] trailRenderers = new_object.GetComponentsInChildren< TrailRenderer >();
		foreach( TrailRenderer each in trailRenderers )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		ParticleSystem[] particles = new_object.GetComponentsInChildren< ParticleSystem >();
		foreach( ParticleSystem each in particles )
		{
			if( each != null )
			{
				GameObject.Destroy( each.gameObject );
			}
		}
		
		UnitFadeController unitFadeController = new_object.GetComponent< UnitFadeController >();
		if( unitFadeController != null )
		{
			GameObject.Destroy( unitFadeController );
		}
		
		// Unlike the UI variants, the result is registered with EntityMaster and gets a shadow
		// from ShadowRenderer, so it takes part in the entity system.
		EntityMaster.Instance.AddEntity( resident );
		ShadowRenderer.Instance.AddShadow( resident, true, true );
		// SetDisable runs first, while the controller is still attached, then the component is
		// queued for removal.
		if( trail != null )
		{
			trail.SetDisable( true );
			GameObject.Destroy( trail );
		}
		
		return resident;
	}
	
	/// <summary>
	/// Makes a statue copy scaled by fScale: the clone's localScale is multiplied, so scale 2 with
	/// fScale 1.5 gives 3. The selection mark is hidden rather than destroyed, and the gameplay
	/// script and fade controller are removed.
	/// </summary>
	public GameObject InstantiateUnitForStatue( int index, float fScale )
	{
		GameObject prefab = this.GetUnitPrefabByIndex( index );
		
		if( prefab == null ) return null;
		
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		if (new_object == null) return null;
		
		SoldierUnit script = new_object.GetComponent< SoldierUnit >();
		if( script != null )
		{
			script.Initialize();
			script.TableIndex = index;
			script.gameObject.transform.localScale *= fScale;

			if( script.UnitResources.SelectMarkObj != null )
				script.UnitResources.SelectMarkObj.SetActive(false);

			GameObject.Destroy( script );
		}
		
		UnitFadeController fadeController = new_object.GetComponent< UnitFadeController >();
		if( fadeController != null )
		{
			GameObject.Destroy( fadeController );
		}
	
		// Shader setting
		Renderer[] renderers = new_object.GetComponentsInChildren<Renderer>();
		if (renderers != null)
		{
			for (int i = 0; i < renderers.Length; ++i)
			{
				if (renderers[i] == null || renderers[i].material == null)
					continue;
			
				// Keeps only renderers whose material uses one of the two unselected unit shaders
				// and destroys every other renderer component. Both shader fields must be
				// assigned, since their names are read for each renderer.
				if( renderers[i].material.shader.name.Equals( this.UnSelectedUnitShader.name ) == false
                    && renderers[i].material.shader.name.Equals( this.UnSelectedTransparentUnitShader.name ) == false)
				{
					GameObject.Destroy(renderers[i]);
				}
			}
		}
		
		return new_object;
	}
	
	/// <summary>
	/// UI에서 보여지는 유닛을 InstantiateU 한다
	/// </summary>
	public GameObject InstantiateUnitForUI( int index, float ScaleValue, bool bEraseParticle = false, bool bEraseShadow = true, bool bEraseCollider = true, bool bTransparentShader = false, int iLevel = 1 )
	{
		// The prefab must have a DefaultUnit component, whose table index and level material are
		// set before anything is stripped. Effects are disabled in place rather than destroyed,
		// unless bEraseParticle asks for full removal at the end.
		GameObject prefab = GetUnitPrefabByIndex( index );
		
		if( prefab == null ) return null;
	
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
        new_object.GetComponent<DefaultUnit>().TableIndex = index;
		new_object.GetComponent<DefaultUnit>().ChangeMaterialByLevel( iLevel );

        HeroUnit heroUnit = new_object.GetComponent<HeroUnit>();
        
        FSMTrailEffectController fsmTrailEffectController = new_object.GetComponent<FSMTrailEffectController>();
        
        // for fsmTrail Error
        if (fsmTrailEffectController != null)
        {
            // Trail objects listed by the FSM trail controller are deactivated up front, before
            // the per-transform effect pass below.
            for (int i = 0; i < fsmTrailEffectController.ListTrails.Count; ++i)
            {
                fsmTrailEffectController.ListTrails[i].gameObject.SetActive(false);
            }
        }
        
		if( bEraseCollider == true && new_object.collider != null ) new_object.collider.enabled = false;
		
		// Called without includeInactive, this returns the root and active descendants only, so
		// objects switched off above are not visited in this pass.
		Transform[] transforms = new_object.GetComponentsInChildren<Transform>();
		
		foreach( Transform each in transforms )
		{
			ParticleRenderer[] particleRenderers = each.GetComponents<ParticleRenderer>();
			foreach( ParticleRenderer eachParticleRenderer in particleRenderers )
			{
				eachParticleRenderer.enabled = false;
			}
			
			TrailRenderer[] trailRenderers = each.GetComponents<TrailRenderer>();
			foreach( TrailRenderer eachTrailRenderer in trailRenderers )
			{
				eachTrailRenderer.enabled = false;
			}
			
			ParticleSystem[] particleSystems = each.GetComponents<ParticleSystem>();
			foreach( ParticleSystem each2 in particleSystems )
			{
				each2.gameObject.SetActive( false );
			}
			
			Renderer[] renderers = each.GetComponents<Renderer>();
			foreach( Renderer each2 in renderers )
			{
				// With bTransparentShader false, unselected and unselected-transparent materials
				// switch to UIUnitShader; with it true every shader stays as on the prefab.
				if (bTransparentShader == false)
				{
                    if (each2.material.shader.name.Equals(this.UnSelectedUnitShader.name) || each2.material.shader.name.Equals(this.UnSelectedTransparentUnitShader.name) )
					{
						each2.material.shader = this.UIUnitShader;
					}
				}
			}
		}
		
		SoldierUnit script = new_object.GetComponent< SoldierUnit >();
		if( script != null )
		{
			// ScaleValue multiplies ScaleForUI per axis, e.g. ScaleForUI (2, 2, 2) with ScaleValue
			// 0.5 gives (1, 1, 1); zero or negative values keep the prefab's own scale.
			if( ScaleValue > 0 )
			{
				script.SetLocalScale( new Vector3( script.ScaleForUI.x * ScaleValue, script.ScaleForUI.y * ScaleValue, script.ScaleForUI.z * ScaleValue ) );
			}
			
			if( script.UnitResources.SelectMarkObj != null )
			{
				GameObject.Destroy( script.UnitResources.SelectMarkObj );
			}
			
			// The shadow object survives when bEraseShadow is false, while the selection mark goes
			// regardless of the flags.
			if( script.UnitResources.ShadowObj != null && bEraseShadow == true )
			{
				GameObject.Destroy( script.UnitResources.ShadowObj );
			}
			
			GameObject.Destroy( script );
		}
		
		// Destroys the effect objects outright, on top of the disabling done in the transform
		// pass.
		if( bEraseParticle == true )
		{
			ParticleRenderer[] partRenderers = new_object.GetComponentsInChildren< ParticleRenderer >();
			foreach( ParticleRenderer each in partRenderers )
			{
				if( each != null )
				{
					GameObject.Destroy( each.gameObject );
				}
			}
			
			TrailRenderer[] trailRenderers = new_object.GetComponentsInChildren< TrailRenderer >();
			foreach( TrailRenderer each in trailRenderers )
			{
				if( each != null )
				{
					GameObject.Destroy( each.gameObject );
				}
			}
			
			ParticleSystem[] particles = new_object.GetComponentsInChildren< ParticleSystem >();
			foreach( ParticleSystem each in particles )
			{
				if( each != null )
				{
					GameObject.Destroy( each.gameObject );
				}
			}
		}
		
		UnitFadeController unitFadeController = new_object.GetComponent< UnitFadeController >();
		if( unitFadeController != null )
		{
			GameObject.Destroy( unitFadeController );
		}
		
		return new_object;
	}
	
	
	/// <summary>
	/// Only reads the resident cache and never loads; returns null until the soldier with this
	/// index has been loaded through GetUnitPrefabByIndex with BundleResources.UseDictionary set.
	/// </summary>
	public GameObject GetResidentPrefabByIndex( int index )
	{
		if( ResidentPrefabs_Map.ContainsKey( index ) == true )
		{
			return ResidentPrefabs_Map[ index ];
		}
		
		return null;
	}
	
	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public Resident InstantiateResident( int index )
	{
		GameObject prefab = this.GetResidentPrefabByIndex( index );
		
		if( prefab == null ) return null;
		
		// Make New Resident ( Norman )
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		// The cached prefab must carry a Resident component; UniqueKey is reset to 0 on the clone
		// before it is registered with EntityMaster.
		Resident newResident = new_object.GetComponent< Resident >();
		newResident.TableIndex 		= index;
		newResident.UniqueKey 		= 0;
		
		EntityMaster.Instance.AddEntity( newResident );
		return newResident;
	}
	
	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public ResidentSoldier InstantiateResidentSoldier( int index, int iLevel = 1 )
	{
		GameObject prefab = this.GetResidentPrefabByIndex( index );
		
		if( prefab == null ) return null;
		
		// Make New Resident ( Norman )
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		// Same flow as InstantiateResident, but the prefab must carry a ResidentSoldier, and the
		// level material is applied before index and key are set.
		ResidentSoldier newResident = new_object.GetComponent< ResidentSoldier >();
		newResident.ChangeMaterialByLevel( iLevel );
		newResident.TableIndex 		= index;
		newResident.UniqueKey 		= 0;
		
		EntityMaster.Instance.AddEntity( newResident );
		return newResident;
	}
	

	public Resident _InstantiateResident( int nIndex, string szPrefabPath )
	{
        // Loads by an explicit resource path without caching, so each call goes through
        // BundleResources.Load. An empty path returns null; a null path throws on the Length read.
        if( szPrefabPath.Length <= 0 ) return null;
        
		GameObject prefab = BundleResources.Load(szPrefabPath) as GameObject;
		if( prefab == null ) return null;
		
		// Make New Resident ( Norman )
		GameObject new_object = GameObject.Instantiate( prefab ) as GameObject;
		Resident newResident = new_object.GetComponent< Resident >();
		// TableIndex comes from nIndex for every resident made through this method.
		newResident.TableIndex 		= nIndex;
		newResident.UniqueKey 		= 0;
		
		EntityMaster.Instance.AddEntity( newResident );
		return newResident;
	}

	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public Resident InstantiateNorman()
	{
		return _InstantiateResident(NormanIndex, Prefab_NormanPath);
	}
	
		/// <summary>
		/// Automatically Add Entity, But It apply only after EntityMaster.Start
		/// </summary>
		public Resident InstantiateDabi()
		{
			// WorkingBuilderCount is raised whenever BuilderController exists, before the spawn,
			// whether or not the spawn below returns a resident.
			if( BuilderController.Instance != null )
				BuilderController.Instance.WorkingBuilderCount ++;

			if (BuilderController.Instance != null && TownMaster.Instance != null)
			{
				string prefab = Instance.Prefab_DodoPath;
				// With both controllers present, the path used is the one GetRestBuilderFind
				// returns; otherwise Prefab_DabiPath is used.
				prefab = TownMaster.Instance.TownMainView.GetRestBuilderFind();
				return _InstantiateResident(DabiIndex, prefab);
			}
			

			return _InstantiateResident(DabiIndex, Prefab_DabiPath);
		}

	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public Resident InstantiateDoobo()
	{
		return _InstantiateResident(DooboIndex, Prefab_DooboPath);
	}
	
	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public Resident InstantiateGarys()
	{
		return _InstantiateResident(GarysIndex, Prefab_GarysPath);
	}
	
	/// <summary>
	/// Automatically Add Entity, But It apply only after EntityMaster.Start
	/// </summary>
	public Resident InstantiateShilia()
	{
		return _InstantiateResident(ShiliaIndex, Prefab_ShiliaPath);
	}

	/// <summary>
	/// Table indexes passed to _InstantiateResident by the named spawn helpers above.
	/// </summary>
	private int NormanIndex;
	private int DabiIndex;
	private int DooboIndex;
	private int GarysIndex;
	private int ShiliaIndex;

	//prefab paths
	public string Prefab_NormanPath;
	public string Prefab_DabiPath;
	public string Prefab_DooboPath;
	public string Prefab_GarysPath;
	public string Prefab_ShiliaPath;
	
	public string Prefab_DodoPath;
	public string Prefab_RerePath;
	public string Prefab_MimiPath;
	public string Prefab_FafaPath;

	public GameObject Prefab_UnitTalkBox;

	public void Start2()
	{
	}
	
	/// <summary>
	/// Resolves a soldier row for index and level into a resource path and loads it from the path
	/// cache or BundleResources. When UseDictionary is set, the result is cached by
	/// table.SoldierIndex and by path. A successful load also prepares the matching resident prefab
	/// at the same level.
	/// </summary>
	private GameObject _ConfigureSoldierPrefab( int iSoldierIndex, int iSoldierLevel = 1 )
	{
		if( UnitPrefabs_Map.ContainsKey( iSoldierIndex ) == true )
		{
			return UnitPrefabs_Map[ iSoldierIndex ];
		}
		
		TBL.WD_Soldier.SoldierResource.Values table = TableManager.GetSoldierResource( iSoldierIndex, iSoldierLevel );
		
		if( table == null ) return null;
		
		// Path is Prefab/<Prefab_Path>/<Prefab_Name>; a name of "-" leaves the path ending at the
		// folder slash, e.g. Prefab_Path Unit with name "-" gives Prefab/Unit/.
		string path = "Prefab/" + table.Prefab_Path + "/";
		if( table.Prefab_Name.CompareTo("-") != 0 )
		{
			path += table.Prefab_Name;
		}

		GameObject prefab = null;
		if (LoadedPrefabMapByString.ContainsKey(path))
		{
			prefab = LoadedPrefabMapByString[path];
		}
		else
		{
			prefab = BundleResources.Load(path) as GameObject;
		}

		if( prefab != null )
		{
			if (BundleResources.UseDictionary)
			{
				UnitPrefabs_List.Add( prefab );
				// Dictionary.Add throws if table.SoldierIndex is already a key; the guard at the
				// top checks iSoldierIndex, so the row's SoldierIndex is expected to equal the
				// requested index.
				UnitPrefabs_Map.Add( table.SoldierIndex, prefab );
				
				if (!LoadedPrefabMapByString.ContainsKey(path))
					LoadedPrefabMapByString.Add (path, prefab);
			}
		}
		
		if( prefab != null )
		{
			// The resident result is not used here; the call only fills ResidentPrefabs_Map for
			// GetResidentPrefabByIndex.
			this._ConfigureResidentSoldierPrefab( iSoldierIndex, iSoldierLevel );
		}
		

		
		return prefab;
	}
	
	/// <summary>
	/// Mirrors the soldier loader but reads the ResidentPrefab_Path and ResidentPrefab_Name columns
	/// and fills the resident cache.
	/// </summary>
	private GameObject _ConfigureResidentSoldierPrefab( int iSoldierIndex, int iSoldierLevel = 1 )
	{
		if( ResidentPrefabs_Map.ContainsKey( iSoldierIndex ) == true )
		{
			return ResidentPrefabs_Map[ iSoldierIndex ];
		}
		
		TBL.WD_Soldier.SoldierResource.Values table = TableManager.GetSoldierResource( iSoldierIndex, iSoldierLevel );
		
        if (table == null) return null;
        
        GameObject prefab       = null;
        string path             = "Prefab/" + table.ResidentPrefab_Path + "/";
        
        if( table.ResidentPrefab_Name.CompareTo("-") != 0 )
        {
        	path += table.ResidentPrefab_Name;
        }
        
	    if (LoadedPrefabMapByString.ContainsKey(path))
	    {
	    	prefab = LoadedPrefabMapByString[path];
	    }
	    else
	    {
	    	prefab = BundleResources.Load(path) as GameObject;
	    }

		if( prefab != null && BundleResources.UseDictionary)
		{
			ResidentPrefabs_List.Add( prefab );
			ResidentPrefabs_Map.Add( table.SoldierIndex, prefab );
			
			if (!LoadedPrefabMapByString.ContainsKey(path))
				LoadedPrefabMapByString.Add (path, prefab);
		}
		
		return prefab;
	}
	
	/// <summary>
	/// Loads a hero prefab from the hero resource table. When it has a HeroUnit, both defence skill
	/// prefabs are resolved and written onto that HeroUnit, so later clones and
	/// InstantiateDefenceSkill(int, int) see them. Null when the index is not in the hero table.
	/// </summary>
	private GameObject _ConfigureHeroPrefab( int iHeroIndex )
	{
		if( UnitPrefabs_Map.ContainsKey( iHeroIndex ) == true )
		{
			return UnitPrefabs_Map[ iHeroIndex ];
		}

        if (TBL.WD_Hero.HeroResource.map.ContainsKey(iHeroIndex) == false)
            return null;

        TBL.WD_Hero.HeroResource.Values table = TBL.WD_Hero.HeroResource.map[iHeroIndex];
        //Hero prefab path
        string path             = "Prefab/" + table.Prefab_Path + "/";

		if( table.Prefab_Name.CompareTo("-") != 0 )
		{
			path += table.Prefab_Name;
		}

	    GameObject prefab       = null;
	    
	    if (LoadedPrefabMapByString.ContainsKey(path))
	    {
	    	prefab = LoadedPrefabMapByString[path];
	    }
	    else
	    {
	    	// The index cache is filled here, right after a path-cache miss; on a path-cache hit
	    	// UnitPrefabs_List and UnitPrefabs_Map are not touched.
	    	prefab = BundleResources.Load(path) as GameObject;
		    if (BundleResources.UseDictionary)
		    {
			    UnitPrefabs_List.Add( prefab );
			    UnitPrefabs_Map.Add( table.HeroIndex, prefab );
		    }
	    }

		if( prefab != null )
		{
			if (BundleResources.UseDictionary)
			{
				if (!LoadedPrefabMapByString.ContainsKey(path))
					LoadedPrefabMapByString.Add (path, prefab);
			}
			
			HeroUnit heroUnit = prefab.GetComponent<HeroUnit>();
		
			if( heroUnit != null )
			{
				 // Every hero prefab with a HeroUnit needs a HeroSkill row, since its fields are
				 // read without a null check. A skill index of 0 or less means the slot is empty
				 // and nothing is loaded for it.
				 TBL.WD_Hero.HeroSkill.Values heroSkillTable = TableManager.GetHeroSkill( table.HeroIndex );
				if( heroSkillTable.DefenceSkill_1 > 0 )
				{
					TBL.WD_Skill.SkillDefence.Values defenceSkillTable = TableManager.GetSkillDefence( heroSkillTable.DefenceSkill_1 );
					
					if( defenceSkillTable != null )
					{
						// path is reused for the skill prefab, built the same way as unit paths,
						// including the "-" rule.
						path = "Prefab/" + defenceSkillTable.PrefabPath + "/";
						if( defenceSkillTable.PrefabName.CompareTo("-") != 0 )
						{
							path += defenceSkillTable.PrefabName;
						}

						GameObject defenceSkillPrefab = null;
						
						if (LoadedPrefabMapByString.ContainsKey(path))
						{
							defenceSkillPrefab = LoadedPrefabMapByString[path];
						}
						else
						{
							defenceSkillPrefab = BundleResources.Load(path) as GameObject;
						}
						
						if( defenceSkillPrefab != null )
						{
							// Stores the DefenceSkill component, not the GameObject; if the skill
							// prefab has none, the slot gets null and InstantiateDefenceSkill(int,
							// int) treats it as missing.
							heroUnit.DefenceSkill01.Prefab = defenceSkillPrefab.GetComponent< DefenceSkill >();
							
							if (BundleResources.UseDictionary)
							{
								if (!LoadedPrefabMapByString.ContainsKey(path))
									LoadedPrefabMapByString.Add (path, defenceSkillPrefab);
							}
						}
					}
				}
				
				// Second slot follows the same steps into DefenceSkill02.
				if( heroSkillTable.DefenceSkill_2 > 0 )
				{
					TBL.WD_Skill.SkillDefence.Values defenceSkillTable = TableManager.GetSkillDefence( heroSkillTable.DefenceSkill_2 );
					
					if( defenceSkillTable != null )
					{
						path = "Prefab/" + defenceSkillTable.PrefabPath + "/";
						if( defenceSkillTable.PrefabName.CompareTo("-") != 0 )
						{
							path += defenceSkillTable.PrefabName;
						}

						GameObject defenceSkillPrefab = null;
						
						if (LoadedPrefabMapByString.ContainsKey(path))
						{
							defenceSkillPrefab = LoadedPrefabMapByString[path];
						}
						else
						{
							defenceSkillPrefab = BundleResources.Load(path) as GameObject;
						}
						
						if( defenceSkillPrefab != null )
						{
							heroUnit.DefenceSkill02.Prefab = defenceSkillPrefab.GetComponent< DefenceSkill >();
							
							if (BundleResources.UseDictionary)
							{
								if (!LoadedPrefabMapByString.ContainsKey(path))
									LoadedPrefabMapByString.Add (path, defenceSkillPrefab);
							}
						}
					}
				}
			}
		}
		
		return prefab;
	}
	
    /// <summary>
    /// 영웅의 체력
    /// </summary>
    public int GetHeroMaxHP_V2(WD_Define.HERO_TYPE Type, int iUnitIndex, int iLevel, int iTranscendenceLevel, bool IsAddLeaderState = true)
    {
        // The leader bonus is fetched on every call but added only when IsAddLeaderState is true;
        // e.g. table HP 1000 with Add_HitPoint 50 gives 1050, or 1000 without the bonus.
        int iAddLeader = UserDataManager.Instance.GetAddLeaderHeroStatus().Add_HitPoint;

        int iStatus = TableManager.GetHeroTotalState_HP(iUnitIndex, iLevel, iTranscendenceLevel);
        
        if(IsAddLeaderState)
        {
            return iStatus + iAddLeader;
        }
        
        return iStatus;
    }

    /// <summary>
    /// 영웅의 공격력
    /// </summary>
    public float GetHeroAtkPoint_V2(WD_Define.HERO_TYPE Type, int iUnitIndex, int iLevel, int iTranscendenceLevel, bool IsAddLeaderState = true)
    {
        // The integer leader attack bonus is cast to float and added to the table total, e.g.
        // 120.5 + 10 gives 130.5.
        int iAddLeader = UserDataManager.Instance.GetAddLeaderHeroStatus().Add_AtkPoint;

        float fStatus = TableManager.GetHeroTotalState_ATK(iUnitIndex, iLevel, iTranscendenceLevel);

        if(IsAddLeaderState)
        {
            return fStatus + (float)iAddLeader;
        }
        
        return fStatus;
    }

    /// <summary>
    /// 영웅의 방어력
    /// </summary>
    public float GetHeroDefPoint_V2(WD_Define.HERO_TYPE Type, int iUnitIndex, int iLevel, int iTranscendenceLevel, bool IsAddLeaderState = true)
    {
        // Same rule for defence: the table total plus the integer Add_DefPoint when
        // IsAddLeaderState is true.
        int iAddLeader = UserDataManager.Instance.GetAddLeaderHeroStatus().Add_DefPoint;
        
        float fStatus = TableManager.GetHeroTotalState_DEF(iUnitIndex, iLevel, iTranscendenceLevel);
        
        if(IsAddLeaderState)
        {
            return fStatus + (float)iAddLeader;
        }
        
        return fStatus;
    }
    
    
    
    public AudioClip GetUnitSelectSound( int iUnitIndex )
	{
		// Goes through GetUnitPrefabByIndex, so asking for a sound can load and cache the unit
		// prefab. Returns null when the prefab, its UnitSoundController or the sound entry is
		// missing; otherwise the click clip.
		GameObject prefab = this.GetUnitPrefabByIndex( iUnitIndex );
		
		if( prefab == null ) return null;

		UnitSoundController unitSound = prefab.GetComponent<UnitSoundController>();
		
		if( unitSound == null ) return null;
		
		if( unitSound.GetSound() != null )
		{
			return unitSound.GetSound().Clip_Click;
		}
		
		return null;
	}
	
}	// class UnitManager
