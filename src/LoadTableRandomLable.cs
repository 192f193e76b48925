/*
 * Shows a random tooltip string on a label, chosen from one of three pools built from the tooltip
 * message table. Start sorts each entry's index into the login, PvP or town pool by its type
 * string, then picks once. ChangeRandomLable can be called again later to pick anew from the
 * filled pools.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadTableRandomLable : MonoBehaviour {
	
	public bool loading;

	void Start () {
		eRegionCode region = GlobalData.Instance.mRegionCode;

        // Types not matched here are ignored; battle, invade, conquest and defense all feed the
        // PvP pool.
        foreach (var entry in TBL.WD_String.TooltipMessage.list)
        {
            if (entry.TooltipMessageType == "TMT_LOGIN")
            {
                LoadingTip.Add(entry.TooltipMessageIndex);
            }
            if (entry.TooltipMessageType == "TMT_BATTLE")
            {
                GotoPvPTip.Add(entry.TooltipMessageIndex);
            }
            if (entry.TooltipMessageType == "TMT_INVADE")
            {
                GotoPvPTip.Add(entry.TooltipMessageIndex);
            }
            if (entry.TooltipMessageType == "TMT_CONQUEST")
            {
                GotoPvPTip.Add(entry.TooltipMessageIndex);
            }
            if (entry.TooltipMessageType == "TMT_DEFENSE")
            {
                GotoPvPTip.Add(entry.TooltipMessageIndex);
            }
            if (entry.TooltipMessageType == "TMT_TOWN")
            {
                GotoTownTip.Add(entry.TooltipMessageIndex);
            }
		}
        ChangeRandomLable();

	}

	public void ChangeRandomLable(bool btown = false)
	{
		// Seeding from whole seconds means calls within the same second repeat the same pick from
		// the same pool.
		UnityEngine.Random.seed = (int)Time.time;
		int nIndex = -1;
		// loading takes precedence over btown; with neither set, the PvP pool is used.
		if (loading)
        {
            int nMax = LoadingTip.Count;

            if (nMax > 0)
            {
                int nRand = UnityEngine.Random.Range(0, nMax);
                nIndex = LoadingTip[nRand];
            }
		}
        else if(btown)
        {
            int nMax = GotoTownTip.Count;

            if (nMax > 0)
            {
                int nRand = UnityEngine.Random.Range(0, nMax);
                nIndex = GotoTownTip[nRand];
            }
        }
        else
        {
            int nMax = GotoPvPTip.Count;

            if (nMax > 0)
            {
                int nRand = UnityEngine.Random.Range(0, nMax);
                nIndex = GotoPvPTip[nRand];
            }
		}

		// An empty pool leaves nIndex at -1, so the label keeps its current text.
		if (nIndex != -1 && Label_Target != null)
		{
			Label_Target.text = AddFrontString + TableManager.GetToolTipString(nIndex, eRegionCode.NONE) + AddRearString;
		}
	}

	public UILabel Label_Target;

	public string AddFrontString = string.Empty;
	public string AddRearString = string.Empty;

    
	/// <summary>
	/// Filled only in Start, so calls made before Start find them empty.
	/// </summary>
	private List<int> LoadingTip = new List<int>();
	private List<int> GotoPvPTip = new List<int>();
	private List<int> GotoTownTip = new List<int>();

	
	public enum TableType
	{
		EtcTable,
		OptionTable,
	}
}
