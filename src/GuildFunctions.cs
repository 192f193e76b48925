/*
 * Converts guild emblems between a four-byte record and one packed int, and resolves each part to
 * atlas and sprite names. GetAtlasInfo(int) unpacks with IntToEmblemData, then looks up each index
 * in its own guild emblem table. A part whose index is missing from its table keeps empty strings,
 * so every input still yields a result.
 */
using UnityEngine;

using WD_Define;
using WD_Struct;
using WD_GuildStruct;


public struct EmblemData
{
	public byte byBGIndex;
	public byte byLogoIndex;
	public byte byOutlineIndex;
	public byte byNationIndex;

	public EmblemData(byte _bg, byte _logo, byte _outline, byte _nation)
	{
		byBGIndex = _bg;
		byLogoIndex = _logo;
		byOutlineIndex = _outline;
		byNationIndex = _nation;
	}
}

/// <summary>
/// Strings default to empty, so a part without a table entry reads as empty rather than null.
/// </summary>
public class EmblemAtlasInfo
{
	public string szBGAtlasName = string.Empty;
	public string szBGSpriteName = string.Empty;
	public string szLogoAtlasName = string.Empty;
	public string szLogoSpriteName = string.Empty;
	public string szOutlineAtlasName = string.Empty;
	public string szOutlineSpriteName = string.Empty;
	public string szNationAtlasName = string.Empty;
	public string szNationSpriteName = string.Empty;
}

public class GuildFunctions
{
	/// <summary>
	/// Packs outline into the top byte, then logo, background, and nation in the low byte; e.g.
	/// outline 1, logo 2, BG 3, nation 4 gives 0x01020304. An outline index above 127 sets the sign
	/// bit and makes the int negative.
	/// </summary>
	static public int EmblemDataToInt(EmblemData kData)
	{
		int iResult = 0;
		iResult |= (int)(kData.byOutlineIndex << 24);
		iResult |= (int)(kData.byLogoIndex << 16);
		iResult |= (int)(kData.byBGIndex << 8);
		iResult |= (int)(kData.byNationIndex << 0);
		return iResult;
	}
	//---------------------------------------------------------------
	static public EmblemData IntToEmblemData(int iIndex)
	{
		EmblemData sEmblemData = new EmblemData();

		// Masking with 0xFF after each shift drops the higher bytes and any sign extension of a
		// negative value, so IntToEmblemData(EmblemDataToInt(d)) returns d.
		sEmblemData.byOutlineIndex = (byte)((iIndex >> 24) & 0x000000FF);
		sEmblemData.byLogoIndex = (byte)((iIndex >> 16) & 0x000000FF);
		sEmblemData.byBGIndex = (byte)((iIndex >> 8) & 0x000000FF);
		sEmblemData.byNationIndex = (byte)(iIndex & 0x000000FF);

		return sEmblemData;
	}
	//---------------------------------------------------------------
	static public EmblemAtlasInfo GetAtlasInfo(int iIndex)
	{
		EmblemData emblemData = IntToEmblemData(iIndex);

		return GetAtlasInfo(emblemData);
	}
	//---------------------------------------------------------------
	static public EmblemAtlasInfo GetAtlasInfo(EmblemData kData)
	{
		EmblemAtlasInfo result = new EmblemAtlasInfo();
		
		if( TBL.WD_GuildEmblem.GuildEmblemBG.map.ContainsKey(kData.byBGIndex) )
		{
			var kValue = TBL.WD_GuildEmblem.GuildEmblemBG.map[kData.byBGIndex];
			result.szBGAtlasName = kValue.AtlasName;
			result.szBGSpriteName = kValue.SpriteName;
		}
		if( TBL.WD_GuildEmblem.GuildEmblemLogo.map.ContainsKey(kData.byLogoIndex) )
		{
			var kValue = TBL.WD_GuildEmblem.GuildEmblemLogo.map[kData.byLogoIndex];
			result.szLogoAtlasName = kValue.AtlasName;
			result.szLogoSpriteName = kValue.SpriteName;
		}
		if( TBL.WD_GuildEmblem.GuildEmblemOutline.map.ContainsKey(kData.byOutlineIndex) )
		{
			var kValue = TBL.WD_GuildEmblem.GuildEmblemOutline.map[kData.byOutlineIndex];
			result.szOutlineAtlasName = kValue.AtlasName;
			result.szOutlineSpriteName = kValue.SpriteName;
		}
		// The nation index is looked up in the flag table.
		if( TBL.WD_GuildEmblem.GuildEmblemFlag.map.ContainsKey(kData.byNationIndex) )
		{
			var kValue = TBL.WD_GuildEmblem.GuildEmblemFlag.map[kData.byNationIndex];
			result.szNationAtlasName = kValue.AtlasName;
			result.szNationSpriteName = kValue.SpriteName;
		}

		return result;
	}
}
