/*
 * Runs a stage-editing scene. On Start it loads tables, sets up the object manager and pathfinding
 * map, and hooks touch callbacks. It then creates entities from an assigned XML asset and applies
 * the assigned terrain. Touching a building and dragging moves it across the "Field" layer,
 * snapped to the tile grid; a touch released without movement flips the building's mirror flag.
 * RunMakeStage writes every DefaultBuilding in the scene to an XML file under the project's
 * Resources/Stage folder, using the same Buildings/Building layout that StageTestManager reads.
 * LateUpdate drives the touch dispatcher, so all touch callbacks fire from there.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using GameCore;
using IDL;

public class StageMake : MonoBehaviour {

	static StageMake	mInstance	= null;
	public static StageMake Instance
	{
		// On first access this looks for a GameObject named "StageMake" and caches its component;
		// it returns null while no such object exists.
		get
		{
			if (mInstance == null)
				if ( GameObject.Find ( "StageMake" ) != null )
					mInstance = GameObject.Find ( "StageMake" ).GetComponent<StageMake>() as StageMake;
			return mInstance;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		UICamera.doUpdate = true;
		// Clears Unity's cached asset bundles before anything is loaded.
		Caching.CleanCache();
		
		// Tables load first, then the object manager and map are set up, and all of this happens
		// before any XML entities are created.
		TableManager.LoadTable();
		ObjectManager.Instance.Initialize();
		Pathfinder.Instance.CreateMap();

		mTouchDispatcher.BeganDelegate += OnTouchBegan;
		mTouchDispatcher.MovedDelegate += OnTouchMoved;
		mTouchDispatcher.EndedDelegate += OnTouchEnded;
		
		// mIsXmlLoad is true only for the span of the XML load and terrain change below.
		mIsXmlLoad = true;
		if ( mXmlFile != null )
			LoadXml ();
		
		if ( mStageInstance != null )
			TerrainManager.Instance.ChangePvETerrain ( mStageInstance );
		
		mIsXmlLoad = false;
	}
	
	void LoadXml ()
	{
		EntityMaster.Instance.CreateEntitiesByXML ( mXmlFile.bytes );
	}
	
	#region MakeStasZIppingData_Function
	void RunMakeStage ()
	{
		string filePath = "";
		
		// With no XML asset assigned, a new file named "Tmp_" plus date and time digits is made.
		// The fields are not zero-padded, so for example 9 h 5 min 3 s becomes "953".
		if ( mXmlFile == null )
		{
			DateTime time = DateTime.Now;
			string date = time.Year.ToString() + time.Month.ToString() + time.Day.ToString() + "_" + time.Hour.ToString() + time.Minute.ToString() + time.Second.ToString();
			filePath = Application.dataPath + "/Resources/Stage/Tmp_" + date + ".xml";
			
			// Any file with that name is deleted first; with an asset assigned, the asset's own
			// file is overwritten instead.
			if ( File.Exists ( filePath ) )
				File.Delete ( filePath );
		}
		else
			filePath = Application.dataPath + "/Resources/Stage/" + mXmlFile.name + ".xml";

		XmlTextWriter xmlTextWriter = new XmlTextWriter ( filePath, System.Text.Encoding.UTF8 );
		xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
		
		xmlTextWriter.WriteStartDocument ();
		xmlTextWriter.WriteStartElement ( "Buildings" );
		
		// Every active DefaultBuilding in the scene becomes one Building element, in the order
		// FindObjectsOfType returns them.
		DefaultBuilding[] 	ObstacleArray	= FindObjectsOfType ( typeof ( DefaultBuilding ) ) as DefaultBuilding[];
		for ( int i=0; i<ObstacleArray.Length; i++ )
		{
			xmlTextWriter.WriteStartElement ( "Building" );
			
				xmlTextWriter.WriteStartElement ( "Index" );
					xmlTextWriter.WriteString ( ObstacleArray[i].TableIndex.ToString() );
				xmlTextWriter.WriteEndElement();

				xmlTextWriter.WriteStartElement ( "Name" );
					xmlTextWriter.WriteString ( ObstacleArray[i].name );
				xmlTextWriter.WriteEndElement();

				xmlTextWriter.WriteStartElement ( "PositionX" );
					xmlTextWriter.WriteString ( ObstacleArray[i].transform.position.x.ToString () );
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteStartElement ( "PositionZ" );
					xmlTextWriter.WriteString ( ObstacleArray[i].transform.position.z.ToString () );
				xmlTextWriter.WriteEndElement();

				xmlTextWriter.WriteStartElement ( "IsMirror" );
					xmlTextWriter.WriteString ( ObstacleArray[i].IsMirror.ToString() );
				xmlTextWriter.WriteEndElement();

				BunkerBuilding tempBunkerBuilding	= ObstacleArray[i].GetComponent<BunkerBuilding>();
				StatueBuilding tempStatueBuilding	= ObstacleArray[i].GetComponent<StatueBuilding>();
				
				// A statue takes precedence and writes one BunkerUnit from its own index, level
				// and grade. Otherwise a bunker writes one BunkerUnit per non-null inside unit,
				// read through its DefaultUnit component.
				if ( tempStatueBuilding != null )
				{
					xmlTextWriter.WriteStartElement ( "BunkerUnit" );
						xmlTextWriter.WriteStartElement ( "Index" );
							xmlTextWriter.WriteString ( tempStatueBuilding.StatueUnitIndex.ToString() );
						xmlTextWriter.WriteEndElement();

						xmlTextWriter.WriteStartElement ( "Level" );
							xmlTextWriter.WriteString ( tempStatueBuilding.StatueUnitLevel.ToString() );
						xmlTextWriter.WriteEndElement();

						xmlTextWriter.WriteStartElement ( "Grade" );
							xmlTextWriter.WriteString ( tempStatueBuilding.StatueUnitGrade.ToString() );
						xmlTextWriter.WriteEndElement();
					xmlTextWriter.WriteEndElement();
				}
				else if ( tempBunkerBuilding != null )
				{
					for ( int j=0; j<tempBunkerBuilding.InsideUnitList.Count; j++ )
					{
						if ( tempBunkerBuilding.InsideUnitList[j] == null )
							continue;
						
						xmlTextWriter.WriteStartElement ( "BunkerUnit" );
							xmlTextWriter.WriteStartElement ( "Index" );
								xmlTextWriter.WriteString ( tempBunkerBuilding.InsideUnitList[j].GetComponent<DefaultUnit>().TableIndex.ToString() );
							xmlTextWriter.WriteEndElement();

							xmlTextWriter.WriteStartElement ( "Level" );
								xmlTextWriter.WriteString ( tempBunkerBuilding.InsideUnitList[j].GetComponent<DefaultUnit>().Level.ToString() );
							xmlTextWriter.WriteEndElement();

							xmlTextWriter.WriteStartElement ( "Grade" );
								xmlTextWriter.WriteString ( tempBunkerBuilding.InsideUnitList[j].GetComponent<DefaultUnit>().Grade.ToString() );
							xmlTextWriter.WriteEndElement();
						xmlTextWriter.WriteEndElement();
					}
				}
			
			xmlTextWriter.WriteEndElement();	// Building
		}
		
		// Closes the Buildings root before the document is ended and the file closed.
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Close();
		
		Caching.CleanCache();
	}
	#endregion MakeStasZIppingData_Function

	private void OnTouchBegan ( Vector3 pos ) { BeginObstacle(pos);	}
	private void OnTouchMoved ( Vector3 pos ) { MoveObstacle(pos); }
	private void OnTouchEnded ( Vector3 pos ) { EndObstacle(pos); }

	void BeginObstacle ( Vector3 pos )
	{
		// Casts through every collider within 1000 units. The first one tagged "Building" that has
		// a DefaultBuilding is selected, and camera panning is turned off so that dragging moves
		// the building instead of the camera.
		Ray				RayCheck	= mCamera.TargetCamera.ScreenPointToRay ( pos );
		RaycastHit[] 	hitArray	= Physics.RaycastAll ( RayCheck, 1000f );
		
		if ( hitArray != null )
		{
			for ( int i=0; i<hitArray.Length; i++ )
			{
				if ( hitArray[i].collider != null &&
					 hitArray[i].collider.CompareTag ( "Building" ) )
				{
					GameObject obj = hitArray[i].collider.gameObject;
					if ( obj.GetComponent<DefaultBuilding>() != null )
					{
						mSelectedObstacle 	= obj;
						mCamera.Panable 	= false;
						return;
					}
				}
			}
		}
		
		// No building was hit, so the selection is cleared and panning is restored.
		mSelectedObstacle 	= null;
		mCamera.Panable 	= true;
		
		mIsMoved	= false;
	}
	
	void MoveObstacle ( Vector3 pos )
	{
		if ( mSelectedObstacle == null )
			return;

		RaycastHit	hit;
		// Only the "Field" layer is hit, within 10000 units. The hit point is snapped by
		// WorldNormalize, and the placement-area marker, if present, moves with the building.
		int			ground			= 1 << LayerMask.NameToLayer ( "Field" );
		Ray			checkRay		= mCamera.TargetCamera.ScreenPointToRay ( pos );
	    
		if ( Physics.Raycast ( checkRay, out hit, 10000, ground ) )
		{
			Vector3	point			= hit.point;
			Vector3	clickPos		= Vector3.zero;
			
			Vector3	newPosition		= TileLayerHelper.Instance.WorldNormalize ( point );
			
			mSelectedObstacle.transform.position						= newPosition;
			
			if ( mSelectedObstacle.GetComponent<DefaultBuilding>().BuildingResources.DisablePlacementAreaInst != null )
				mSelectedObstacle.GetComponent<DefaultBuilding>().BuildingResources.DisablePlacementAreaInst.transform.position = newPosition;
			
			// Marks the touch as a drag so EndObstacle will not flip the mirror flag.
			mIsMoved			= true;
		}
	}
	
	void EndObstacle ( Vector3 pos )
	{
		// A touch on a building without any movement flips IsMirror, and CheckMirrorRotate then
		// applies the flip. Panning and selection are reset in every case.
		if ( mSelectedObstacle != null &&
			 mIsMoved == false )
		{
			mSelectedObstacle.GetComponent<DefaultBuilding>().IsMirror	= !mSelectedObstacle.GetComponent<DefaultBuilding>().IsMirror;
			mSelectedObstacle.GetComponent<DefaultBuilding>().CheckMirrorRotate();
		}
		
		mCamera.Panable 	= true;
		mSelectedObstacle 	= null;
		mIsMoved			= false;
	}
	
	void ReloadObstacle ( GameObject obj )
	{
		TileLayerHelper.Instance.ReloadObstacles ( true, true );
	}

	void SaveToXML ( GameObject obj )
	{
		RunMakeStage ();
	}
	
	void LateUpdate()
	{
		// Both dispatcher phases run from this LateUpdate each frame.
		mTouchDispatcher.Update();
		mTouchDispatcher.LateUpdate();
	}
	
	[HideInInspector]
	public bool								mIsXmlLoad 			= false;
	
	public LandCamera						mCamera;
	
	TouchDispatcher							mTouchDispatcher	= new TouchDispatcher ();
	
	public TextAsset						mXmlFile					= null;
	public TileLayerHelper					mStageInstance				= null;
	
	bool									mBeginPhaseUI				= false;
	
	GameObject								mSelectedObstacle			= null;
	
	private	bool							mIsMoved					= false;
}
