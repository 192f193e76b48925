/*
 * On Awake, parses the assigned XML asset of Buildings/Building elements and appends one
 * BattleBuildingInfo per building to NetBattleData's BattleBuildingList.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;


/// <summary>
/// 배틀에서 테스트용으로 스테이지 건물들을 만들때 쓰는 클래스.
/// </summary>
public class StageTestManager : MonoBehaviour {

	public int ThemeIndex;
	public int LevelIndex;
	public TextAsset xmlFile;
	static StageTestManager mInstance;
	
	public static StageTestManager Instance
	{
		get
		{
			// On first access this finds the component by type and keeps the GameObject named
			// "StageTestManager" alive across scene loads.
			if (mInstance == null )
			{
				mInstance = FindObjectOfType(typeof( StageTestManager )) as StageTestManager;
				DontDestroyOnLoad ( GameObject.Find ( "StageTestManager" ).gameObject );
			}
			return mInstance;
		}
	}


	void Awake () 
	{
		// Awake assumes xmlFile is assigned.
		MemoryStream  pstream	= new MemoryStream( xmlFile.bytes);
		
		XmlDocument xDoc = new XmlDocument();
		xDoc.XmlResolver = null;
		xDoc.Load ( pstream );
		
		XmlElement root = xDoc.DocumentElement;

		// Unique keys start at 1 and rise in file order.
		short idx = 1;
		
		XmlNodeList buildingList = xDoc.SelectNodes ("/Buildings/Building");
		foreach ( XmlNode buildingNode in buildingList )
		{	
			BattleBuildingInfo info = new BattleBuildingInfo();
			info.m_nUniqueKey 			= idx++;
			// A missing child element gives a null reference, and non-numeric text makes Convert
			// throw.
			info.m_nBuildingIdx 		= Convert.ToInt32(buildingNode["Index"].InnerText);
			info.m_Pos.m_fPosX 			= (float)Convert.ToDouble(buildingNode["PositionX"].InnerText);
			// The file's PositionZ goes into the position's Y field, so world Z serves as the
			// second map coordinate.
			info.m_Pos.m_fPosY 			= (float)Convert.ToDouble(buildingNode["PositionZ"].InnerText);
			
			// Only Index and Grade are read from each BunkerUnit; the building's Name and IsMirror
			// and each unit's Level are not used here.
			XmlNodeList unitList = buildingNode.SelectNodes("BunkerUnit");
			foreach ( XmlNode unitNode in unitList )
			{
				WD_Struct.BunkerUnitInfo unitInfo = new WD_Struct.BunkerUnitInfo();
				unitInfo.m_nUnitIndex = Convert.ToInt32(unitNode["Index"].InnerText);
				unitInfo.m_byGrade	  = (byte)Convert.ToInt32(unitNode["Grade"].InnerText);
				info.m_BunkerUnits.elementVector.Add( unitInfo );
			}
			NetBattleData.Instance.BattleBuildingList.Add( info );
		}
	}
	
}
