using System;

namespace ReaL
{
	/// <summary>
	/// Factory ids in the "WD_Struct" group: the position of the struct's Factory.Init() in
	/// WD_Struct_Init.Init().
	/// </summary>
	public enum eWD_StructType
	{
		PlunderResource = 61,
		AttackerReqResultDataInfo = 62,
		ServerAddRewardInfo = 63,
		AquireResourceInfo = 64,
		PlunderResourceInfo = 65,
		DestroyResourceInfo = 66,
	}

	/// <summary>
	/// Factory ids in the "ProtocolHero" group: the position of the message's Factory.Init() in
	/// ProtocolHero_Init.Init().
	/// </summary>
	public enum eProtocolHeroType
	{
		CGS_HERO_COMPOSE_REQ = 3,
		GSC_HERO_COMPOSE_ACK = 4,
		GSC_HERO_COMPOSE_NAK = 5,
		CGS_HERO_STRENGTH_REQ = 6,
		GSC_HERO_STRENGTH_ACK = 7,
		GSC_HERO_STRENGTH_NAK = 8,
		CGS_HERO_EVOLUTION_REQ = 9,
		GSC_HERO_EVOLUTION_ACK = 10,
		GSC_HERO_EVOLUTION_NAK = 11,
		CGS_HERO_TRANSCENDENCE_REQ = 12,
	}

	/// <summary>
	/// More "ProtocolHero" ids, by the same rule.
	/// </summary>
	public enum PROTOCOL_HERO_PROTOCOL
	{
		PROTOCOL_GSC_CHANGE_LEADER_NAK = 23,
		PROTOCOL_CGS_REGISTER_ALTAR_HERO_REQ = 24,
		PROTOCOL_GSC_REGISTER_ALTAR_HERO_ACK = 25,
		PROTOCOL_GSC_REGISTER_ALTAR_HERO_NAK = 26,
		PROTOCOL_CGS_CANCEL_ALTAR_HERO_REQ = 27,
		PROTOCOL_GSC_CANCEL_ALTAR_HERO_ACK = 28,
		PROTOCOL_GSC_CANCEL_ALTAR_HERO_NAK = 29,
		PROTOCOL_CGS_HERO_DECOMPOSITION_REQ = 30,
		PROTOCOL_GSC_HERO_DECOMPOSITION_ACK = 31,
		PROTOCOL_GSC_HERO_DECOMPOSITION_NAK = 32,
	}
}
