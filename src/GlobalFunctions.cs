/*
 * Builds NPC sprite names; MakeNPCSprite(7, 3, true) gives NPC_A_07_3, and false gives the B
 * variant.
 */
using UnityEngine;

using TBL;

public class GlobalFunctions
{
	static public string MakeNPCSprite( int iNPCIndex, int byLookIndex, bool IsIllustType )
	{
		string sIllustType = "B";
		if( IsIllustType )
		{
			sIllustType = "A";
		}

		string szNPCSprite = "NPC_" + sIllustType + "_" + iNPCIndex.ToString("D2") + "_" + byLookIndex;

		
		return szNPCSprite;
	}
}
