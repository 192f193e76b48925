/*
 * Holds a channel and its channel ID, set once by the constructor and exposed read-only; the
 * global alias keeps the name NFreeChannelInfo usable project-wide.
 */
global using NFreeChannelInfo = SolriTroChannelInfo; // the SDK's older name
using UnityEngine;

public class SolriTroChannelInfo {

	private SolriTroChannel mType;
	private string mChannelID;

	public SolriTroChannelInfo(SolriTroChannel eType, string szChannelID) {
		this.mType = eType;
		this.mChannelID = szChannelID;
	}

	public SolriTroChannel Channel {
		get { return mType; }
	}

	public string ChannelID {
		get { return mChannelID; }
	}
}
