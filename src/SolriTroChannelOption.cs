/*
 * Immutable record of one channel option: an option type, channel, channel ID and player ID, all
 * fixed in the constructor and read through getters, with the alias NFreeChannelOption usable
 * anywhere in the project.
 */
global using NFreeChannelOption = SolriTroChannelOption; // the SDK's older name
using UnityEngine;
using System;

public class SolriTroChannelOption {

	private string playerID;
	private SolriTroChannel channel;
	private string channelID;
	private SolriTroChannelOptionType type;
	
	public SolriTroChannelOption(SolriTroChannelOptionType type, SolriTroChannel channel, string channelID, string playerID) {
		this.playerID = playerID;
		this.channel = channel;
		this.channelID = channelID;
		this.type = type;
	}

	public override string ToString() {
		// Channel is cast to int, so the text shows its numeric value, while Type prints by its
		// enum name.
		return "[SolriTroChannelOptionType] Type(" + type + "), PlayerID(" + playerID + "), Channel(" + ((int)channel) + "), ChannelID(" + channelID + ")";
	}

	public SolriTroChannelOptionType Type {
		get { return type; }
	}

	public string PlayerID {
		get { return playerID; }
	}

	public SolriTroChannel Channel {
		get { return channel; }
	}

	public string ChannelID {
		get { return channelID; }
	}
}
