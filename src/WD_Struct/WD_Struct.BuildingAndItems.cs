/*
 * Defines packet records for buildings, queued items, recruitment and buffs, along with list
 * wrappers that carry them. Each record class derives from ReaL.Protocol and pairs a static Write
 * with a static Read that move its fields through a ReaL.Packet in one fixed order. Each record
 * also has a nested Factory that registers it with ReaL.ProtocolBroker, and CreateInstance depends
 * on that registration having run. The list classes write an int count followed by each element's
 * static Write, and read by clearing, reading the count and building that many new elements.
 * BuildingInfo nests a position and a GemSlotList, so its packet layout embeds theirs.
 */
using System;

using System.Collections.Generic;

namespace WD_Struct
{

	/// <summary>
	/// Queued item record whose packet layout is int, short, int in field order, so Write and Read
	/// must change together.
	/// </summary>
	[System.Serializable]
	public class RegisterItemInfo : ReaL.Protocol
	{
		//≪save≫
		// m_nIndex 		: 요리 index
		// m_nCount 	: 남은 요리 개수
		// m_nRemainSec 	: 완료까지 남은 시간(sec)
		public int	m_nIndex;
		/// <summary>
		/// Declared short, so it holds at most 32767 and goes through the short overloads of
		/// Protocol.Write and Read.
		/// </summary>
		public short	m_nCount;
		public int	m_nRemainSec;

		/// <summary>
		/// Leaves every field at the C# default of zero, the same values Init sets.
		/// </summary>
		public RegisterItemInfo()
		{
		}

		/// <summary>
		/// Hides the base CreateInstance with a typed version that takes an object from the
		/// registered factory's getProtocol and casts it. Factory.Init must have run first;
		/// otherwise Instance returns null and the call throws NullReferenceException.
		/// </summary>
		public static new RegisterItemInfo CreateInstance( )
		{
			return ( RegisterItemInfo )Factory.Instance().getProtocol();
		}

		/// <summary>
		/// Builds a new instance directly and writes a console message each time; unlike
		/// CreateInstance it does not need Factory.Init.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new RegisterItemInfo();
		}

		public override string repository_id()
		{
			return "WD_Struct.RegisterItemInfo";
		}

		public override void Init()
		{
			// Forwards to the static overload so the reset logic exists once and can also be
			// applied to another instance.
			Init(this);
		}
		
		public static void Init(RegisterItemInfo self)
		{
			self.m_nIndex = 0;
			self.m_nCount = 0;
			self.m_nRemainSec = 0;
		}

		/// <summary>
		/// Returns null until Factory.Init has stored the registered factory.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		/// <summary>
		/// Init registers a new factory with ProtocolBroker and keeps whatever the broker returns
		/// as the shared instance.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
				// The cast throws if the broker returns an object of another type, and each call
				// to Init overwrites selfInstance with the latest result.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_Struct",
				13,
				new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_Struct.RegisterItemInfo";
			}

			public override ReaL.Protocol Create()
			{
				// Builds an instance without the console message the outer Create writes.
				return new RegisterItemInfo();
			}
		}

		/// <summary>
		/// All three fields are value types, so after the copy nothing is shared with arg; a null
		/// arg throws.
		/// </summary>
		public void CopyFrom(RegisterItemInfo arg)
		{
			m_nIndex = arg.m_nIndex;
			m_nCount = arg.m_nCount;
			m_nRemainSec = arg.m_nRemainSec;
		}

		public bool Compare(RegisterItemInfo arg)
		{
			// Accumulates with &= instead of returning early, so every field is checked even after
			// a mismatch; a null arg throws NullReferenceException.
			bool result = true;
			result &= this.m_nIndex == arg.m_nIndex;
			result &= this.m_nCount == arg.m_nCount;
			result &= this.m_nRemainSec == arg.m_nRemainSec;
			return result;
		}

		public override void WritePacket( ReaL.Packet packet)
		{
			// Writes what Protocol.Write emits for the whole object, then appends the three fields
			// through the static Write.
			ReaL.Protocol.Write( packet, this );
			Write(packet, this);
		}

		public override void ReadPacket( ReaL.Packet packet)
		{
			// The local reference is needed because this cannot be passed by ref inside a class;
			// Read still fills this same object.
			RegisterItemInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Field order here is the wire layout: int index, short count, int remaining seconds. Read
		/// must use the same order, and RegisterItemInfoList depends on it.
		/// </summary>
		public static void Write( ReaL.Packet packet, RegisterItemInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nIndex);
			ReaL.Protocol.Write(packet, arg.m_nCount);
			ReaL.Protocol.Write(packet, arg.m_nRemainSec);
		}

		/// <summary>
		/// Overwrites the fields of the existing object in place without resetting first; arg must
		/// not be null.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref RegisterItemInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nCount);
			ReaL.Protocol.Read(packet, ref arg.m_nRemainSec);
		}
	}


	/// <summary>
	/// Recruitment record whose send-only m_nElapsedSec is still reset, copied, compared, written
	/// and read like the saved fields.
	/// </summary>
	[System.Serializable]
	public class RecruitInfo : ReaL.Protocol
	{
		//≪save≫
		// m_nIndex 		: 용병 leveldata index
		// m_wCount 	: 모병할 인원
		// m_nCompleteSec 	: 모병대기 완료까지 남은 시간(sec)
		public int	m_nIndex;
		public short	m_wCount;
		/// <summary>
		/// Declared short, unlike the int elapsed-seconds field, so it is bounded by 32767 and uses
		/// the short overloads on the wire.
		/// </summary>
		public short	m_nCompleteSec;

		//≪send≫
		// m_nElapsedSec 		: 완료까지 지난 시간(sec)
		public int	m_nElapsedSec;

		public RecruitInfo()
		{
		}

		public static new RecruitInfo CreateInstance( )
		{
			// Has the same dependency as RegisterItemInfo.CreateInstance: Factory.Init must run
			// before this call.
			return ( RecruitInfo )Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new RecruitInfo();
		}

		public override string repository_id()
		{
			return "WD_Struct.RecruitInfo";
		}

		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(RecruitInfo self)
		{
			self.m_nIndex = 0;
			self.m_wCount = 0;
			self.m_nCompleteSec = 0;
			self.m_nElapsedSec = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registers under the same "WD_Struct" group as the other records in this file,
				// each with its own number.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_Struct",
				14,
				new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_Struct.RecruitInfo";
			}

			public override ReaL.Protocol Create()
			{
				return new RecruitInfo();
			}
		}

		public void CopyFrom(RecruitInfo arg)
		{
			m_nIndex = arg.m_nIndex;
			m_wCount = arg.m_wCount;
			m_nCompleteSec = arg.m_nCompleteSec;
			m_nElapsedSec = arg.m_nElapsedSec;
		}

		/// <summary>
		/// Includes the send-only elapsed field, so two recruits with equal saved data but
		/// different elapsed time compare unequal.
		/// </summary>
		public bool Compare(RecruitInfo arg)
		{
			bool result = true;
			result &= this.m_nIndex == arg.m_nIndex;
			result &= this.m_wCount == arg.m_wCount;
			result &= this.m_nCompleteSec == arg.m_nCompleteSec;
			result &= this.m_nElapsedSec == arg.m_nElapsedSec;
			return result;
		}

		public override void WritePacket( ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write(packet, this);
		}

		public override void ReadPacket( ReaL.Packet packet)
		{
			RecruitInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Wire layout is int, short, short, int. The elapsed field goes last, so Read must read it
		/// last.
		/// </summary>
		public static void Write( ReaL.Packet packet, RecruitInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nIndex);
			ReaL.Protocol.Write(packet, arg.m_wCount);
			ReaL.Protocol.Write(packet, arg.m_nCompleteSec);
			ReaL.Protocol.Write(packet, arg.m_nElapsedSec);
		}

		public static void Read(ReaL.Packet packet, ref RecruitInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nIndex);
			ReaL.Protocol.Read(packet, ref arg.m_wCount);
			ReaL.Protocol.Read(packet, ref arg.m_nCompleteSec);
			ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);
		}
	}


	/// <summary>
	/// Buff record of two ints, so each entry in RegisterBuffList takes two int writes after the
	/// list's count.
	/// </summary>
	[System.Serializable]
	public class RegisterBuffInfo : ReaL.Protocol
	{
		//≪save≫
		// m_nBuffIndex 		: 버프 level index
		// m_dwRemainSec 	: 남은 버프 시간
		public int	m_nBuffIndex;
		public int	m_dwRemainSec;

		public RegisterBuffInfo()
		{
		}

		public static new RegisterBuffInfo CreateInstance( )
		{
			// Requires Factory.Init to have run, like the other records' CreateInstance.
			return ( RegisterBuffInfo )Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new RegisterBuffInfo();
		}

		public override string repository_id()
		{
			return "WD_Struct.RegisterBuffInfo";
		}

		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(RegisterBuffInfo self)
		{
			self.m_nBuffIndex = 0;
			self.m_dwRemainSec = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_Struct",
				15,
				new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_Struct.RegisterBuffInfo";
			}

			public override ReaL.Protocol Create()
			{
				return new RegisterBuffInfo();
			}
		}

		public void CopyFrom(RegisterBuffInfo arg)
		{
			m_nBuffIndex = arg.m_nBuffIndex;
			m_dwRemainSec = arg.m_dwRemainSec;
		}

		/// <summary>
		/// Both fields must match; the order of the checks does not change the result because
		/// &amp;= evaluates them all.
		/// </summary>
		public bool Compare(RegisterBuffInfo arg)
		{
			bool result = true;
			result &= this.m_nBuffIndex == arg.m_nBuffIndex;
			result &= this.m_dwRemainSec == arg.m_dwRemainSec;
			return result;
		}

		public override void WritePacket( ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write(packet, this);
		}

		public override void ReadPacket( ReaL.Packet packet)
		{
			RegisterBuffInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes the index, then the remaining time. For example, a buff {7, 120} becomes int 7
		/// followed by int 120.
		/// </summary>
		public static void Write( ReaL.Packet packet, RegisterBuffInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nBuffIndex);
			ReaL.Protocol.Write(packet, arg.m_dwRemainSec);
		}

		public static void Read(ReaL.Packet packet, ref RegisterBuffInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nBuffIndex);
			ReaL.Protocol.Read(packet, ref arg.m_dwRemainSec);
		}
	}


	/// <summary>
	/// Gem slot record that this file uses only through GemSlotList inside BuildingInfo.
	/// </summary>
	[System.Serializable]
	public class GemSlotInfo : ReaL.Protocol
	{
		public byte	m_nSlotIndex;
		/// <summary>
		/// Copied and compared as a raw byte, so Compare treats any two different nonzero values as
		/// unequal.
		/// </summary>
		public byte	m_byOpened;
		public int	m_nItemIndex;
		public int	m_nGemIndex;

		public GemSlotInfo()
		{
		}

		public static new GemSlotInfo CreateInstance( )
		{
			// Requires Factory.Init to have run, like the other records' CreateInstance.
			return ( GemSlotInfo )Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GemSlotInfo();
		}

		public override string repository_id()
		{
			return "WD_Struct.GemSlotInfo";
		}

		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(GemSlotInfo self)
		{
			self.m_nSlotIndex = 0;
			self.m_byOpened = 0;
			self.m_nItemIndex = 0;
			self.m_nGemIndex = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_Struct",
				16,
				new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_Struct.GemSlotInfo";
			}

			public override ReaL.Protocol Create()
			{
				return new GemSlotInfo();
			}
		}

		public void CopyFrom(GemSlotInfo arg)
		{
			m_nSlotIndex = arg.m_nSlotIndex;
			m_byOpened = arg.m_byOpened;
			m_nItemIndex = arg.m_nItemIndex;
			m_nGemIndex = arg.m_nGemIndex;
		}

		/// <summary>
		/// Compares the slot number as well as its contents, so identical gems in different slots
		/// are unequal.
		/// </summary>
		public bool Compare(GemSlotInfo arg)
		{
			bool result = true;
			result &= this.m_nSlotIndex == arg.m_nSlotIndex;
			result &= this.m_byOpened == arg.m_byOpened;
			result &= this.m_nItemIndex == arg.m_nItemIndex;
			result &= this.m_nGemIndex == arg.m_nGemIndex;
			return result;
		}

		public override void WritePacket( ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write(packet, this);
		}

		public override void ReadPacket( ReaL.Packet packet)
		{
			GemSlotInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Layout is byte slot, byte opened, int item, int gem. For example, slot 2, opened 1, item
		/// 500, gem 30 writes 2, 1, 500, 30 through the byte, byte, int, int overloads.
		/// </summary>
		public static void Write( ReaL.Packet packet, GemSlotInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nSlotIndex);
			ReaL.Protocol.Write(packet, arg.m_byOpened);
			ReaL.Protocol.Write(packet, arg.m_nItemIndex);
			ReaL.Protocol.Write(packet, arg.m_nGemIndex);
		}

		public static void Read(ReaL.Packet packet, ref GemSlotInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nSlotIndex);
			ReaL.Protocol.Read(packet, ref arg.m_byOpened);
			ReaL.Protocol.Read(packet, ref arg.m_nItemIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nGemIndex);
		}
	}

	/// <summary>
	/// Plain container rather than a Protocol, with no factory or repository id, so it travels only
	/// inside BuildingInfo's Write and Read.
	/// </summary>
	[System.Serializable]
	public class GemSlotList
	{
		public List<GemSlotInfo> elementVector = new List<GemSlotInfo>();

		public GemSlotList()
		{
			// The field initializer has already built an empty list, so this Clear keeps
			// construction and reset on one path.
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(GemSlotList arg)
		{
			// Clears first so the result mirrors arg instead of appending to old entries. Each
			// element is a new GemSlotInfo, so later edits to arg do not appear here.
			Init();
			foreach(GemSlotInfo element in arg.elementVector)
			{
				GemSlotInfo temp = new GemSlotInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(GemSlotList arg)
		{
			// Lists of different lengths are unequal without checking any element. Otherwise
			// elements are matched by position, so the same slots in another order compare false.
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				GemSlotInfo self = elementVector[i];
				GemSlotInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, GemSlotList arg)
		{
			// The count comes first as an int; for two slots the stream is 2 followed by two
			// GemSlotInfo layouts. Elements use the static Write, not WritePacket, so no
			// per-element object part is written.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				GemSlotInfo item = arg.elementVector[i];
				GemSlotInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref GemSlotList arg)
		{
			int i = 0, count =0;
			// The old contents are discarded before anything is read, so a Read that throws
			// partway leaves only the elements read so far.
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			// A zero or negative count skips the loop and leaves the list empty.
			for( i = 0 ; i < count ; ++i )
			{
				// Created with new rather than CreateInstance, so reading a list does not need
				// Factory.Init.
				GemSlotInfo item	= new GemSlotInfo();
				GemSlotInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}


	/// <summary>
	/// Building record that embeds a NetFloatPos and a GemSlotList, so its layout is its scalar
	/// fields interleaved with those nested layouts.
	/// </summary>
	[System.Serializable]
	public class BuildingInfo : ReaL.Protocol
	{
		//≪save≫
		// m_nBuildingDBKey 		: 건물 DB 키
		// m_nBuildingIndex 	: 건물 index
		// m_eBuildingState 	: 건물 상태(WD_Define.BUILDING_STATE)
		// m_nTotalBuildSec 	: 전체 소요시간(sec)
		// m_nRemainBuildSec 	: 완료까지 남은 시간(sec)
		// m_eMirror 		: 건물 뒤집기 방향(WD_Define.MIRROR_TYPE)
		// m_nObjectIndex 		: ENV_grid index
		// m_nAltarHeroIdentity 	: 제단에 소환되어 있는 영웅
		public long	m_nBuildingDBKey;
		public int	m_nBuildingIndex;
		public WD_Define.BUILDING_STATE	m_eBuildingState;
		public int	m_nTotalBuildSec;
		public int	m_nRemainBuildSec;
		public NetFloatPos m_stPos = new NetFloatPos();
		public WD_Define.MIRROR_TYPE	m_eMirror;
		public int	m_nObjectIndex;
		public long	m_nAltarHeroIdentity;
		/// <summary>
		/// Created with the object; Init, CopyFrom and Read fill this same list rather than
		/// replacing it.
		/// </summary>
		public GemSlotList	m_kGemSlotList = new GemSlotList();

		/// <summary>
		/// Leaves m_eMirror at the enum's zero value, while Init sets it to M_180, so a new object
		/// and a reset one differ unless M_180 is zero.
		/// </summary>
		public BuildingInfo()
		{
		}

		public static new BuildingInfo CreateInstance( )
		{
			return ( BuildingInfo )Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new BuildingInfo();
		}

		public override string repository_id()
		{
			return "WD_Struct.BuildingInfo";
		}

		public override void Init()
		{
			Init(this);
		}
		
		/// <summary>
		/// Resets the position and gem list through their own Init, so any other holder of those
		/// objects sees the reset too.
		/// </summary>
		public static void Init(BuildingInfo self)
		{
			self.m_nBuildingDBKey = 0L;
			self.m_nBuildingIndex = 0;
			self.m_eBuildingState = WD_Define.BUILDING_STATE.BS_NONE;
			self.m_nTotalBuildSec = 0;
			self.m_nRemainBuildSec = 0;
			self.m_stPos.Init();
			self.m_eMirror = WD_Define.MIRROR_TYPE.M_180;
			self.m_nObjectIndex = 0;
			self.m_nAltarHeroIdentity = 0L;
			self.m_kGemSlotList.Init();
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(
				"WD_Struct",
				17,
				new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_Struct.BuildingInfo";
			}

			public override ReaL.Protocol Create()
			{
				return new BuildingInfo();
			}
		}

		/// <summary>
		/// Copies into the existing position and gem list objects rather than taking arg's, so the
		/// two buildings do not share nested state.
		/// </summary>
		public void CopyFrom(BuildingInfo arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
			m_nBuildingIndex = arg.m_nBuildingIndex;
			m_eBuildingState = arg.m_eBuildingState;
			m_nTotalBuildSec = arg.m_nTotalBuildSec;
			m_nRemainBuildSec = arg.m_nRemainBuildSec;
			m_stPos.CopyFrom(arg.m_stPos);
			m_eMirror = arg.m_eMirror;
			m_nObjectIndex = arg.m_nObjectIndex;
			m_nAltarHeroIdentity = arg.m_nAltarHeroIdentity;
			m_kGemSlotList.CopyFrom(arg.m_kGemSlotList);
		}

		public bool Compare(BuildingInfo arg)
		{
			bool result = true;
			result &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
			result &= this.m_nBuildingIndex == arg.m_nBuildingIndex;
			result &= this.m_eBuildingState == arg.m_eBuildingState;
			result &= this.m_nTotalBuildSec == arg.m_nTotalBuildSec;
			result &= this.m_nRemainBuildSec == arg.m_nRemainBuildSec;
			result &= this.m_stPos.Compare(arg.m_stPos);
			result &= this.m_eMirror == arg.m_eMirror;
			result &= this.m_nObjectIndex == arg.m_nObjectIndex;
			result &= this.m_nAltarHeroIdentity == arg.m_nAltarHeroIdentity;
			// The gem list check is positional, so equal slots in another order make the buildings
			// unequal.
			result &= this.m_kGemSlotList.Compare(arg.m_kGemSlotList);
			return result;
		}

		public override void WritePacket( ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write(packet, this);
		}

		public override void ReadPacket( ReaL.Packet packet)
		{
			BuildingInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Layout is long key, int index, char state, int total, int remaining, position, char
		/// mirror, int object index, long hero identity, then the gem count and slots.
		/// </summary>
		public static void Write( ReaL.Packet packet, BuildingInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nBuildingDBKey);
			ReaL.Protocol.Write(packet, arg.m_nBuildingIndex);
			// Enums go through the char overload, so only values that fit in 16 bits survive the
			// round trip.
			ReaL.Protocol.Write(packet, (char)arg.m_eBuildingState);
			ReaL.Protocol.Write(packet, arg.m_nTotalBuildSec);
			ReaL.Protocol.Write(packet, arg.m_nRemainBuildSec);
			NetFloatPos.Write(packet, arg.m_stPos);
			ReaL.Protocol.Write(packet, (char)arg.m_eMirror);
			ReaL.Protocol.Write(packet, arg.m_nObjectIndex);
			ReaL.Protocol.Write(packet, arg.m_nAltarHeroIdentity);
			GemSlotList.Write( packet, arg.m_kGemSlotList);
		}

		public static void Read(ReaL.Packet packet, ref BuildingInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nBuildingDBKey);
			ReaL.Protocol.Read(packet, ref arg.m_nBuildingIndex);
			// A char local is needed because an enum field cannot be passed by ref to the char
			// overload; the cast back happens once the value is read.
			char eBuildingState = '\0';
			ReaL.Protocol.Read(packet, ref eBuildingState);
			arg.m_eBuildingState = (WD_Define.BUILDING_STATE)eBuildingState;
			ReaL.Protocol.Read(packet, ref arg.m_nTotalBuildSec);
			ReaL.Protocol.Read(packet, ref arg.m_nRemainBuildSec);
			NetFloatPos.Read(packet, ref arg.m_stPos);
			char eMirror = '\0';
			ReaL.Protocol.Read(packet, ref eMirror);
			arg.m_eMirror = (WD_Define.MIRROR_TYPE)eMirror;
			ReaL.Protocol.Read(packet, ref arg.m_nObjectIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nAltarHeroIdentity);
			// Read last, matching Write, so the gem count follows every scalar and the position.
			GemSlotList.Read(packet, ref arg.m_kGemSlotList);
		}
	}

	/// <summary>
	/// Uses the same count-then-elements scheme as GemSlotList, for ItemInfo records whose own
	/// Write and Read define each element's layout.
	/// </summary>
	[System.Serializable]
	public class ItemInfoList
	{
		public List<ItemInfo> elementVector = new List<ItemInfo>();

		public ItemInfoList()
		{
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(ItemInfoList arg)
		{
			Init();
			foreach(ItemInfo element in arg.elementVector)
			{
				// Each element is a new ItemInfo filled by its CopyFrom, so how deep the copy goes
				// depends on ItemInfo.CopyFrom.
				ItemInfo temp = new ItemInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(ItemInfoList arg)
		{
			// Compares by count and then by position, like the other lists in this file.
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				ItemInfo self = elementVector[i];
				ItemInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, ItemInfoList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				ItemInfo item = arg.elementVector[i];
				ItemInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref ItemInfoList arg)
		{
			int i = 0, count =0;
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			for( i = 0 ; i < count ; ++i )
			{
				// Each element is allocated afresh with new and then filled by ItemInfo.Read, with
				// no factory involved.
				ItemInfo item	= new ItemInfo();
				ItemInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}


	/// <summary>
	/// Uses the same count-then-elements scheme for UnitInfo records.
	/// </summary>
	[System.Serializable]
	public class UnitInfoList
	{
		public List<UnitInfo> elementVector = new List<UnitInfo>();

		public UnitInfoList()
		{
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(UnitInfoList arg)
		{
			Init();
			foreach(UnitInfo element in arg.elementVector)
			{
				UnitInfo temp = new UnitInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(UnitInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				UnitInfo self = elementVector[i];
				UnitInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, UnitInfoList arg)
		{
			// The int count precedes the elements, so a reader must take the count before any
			// UnitInfo layout.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				UnitInfo item = arg.elementVector[i];
				UnitInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref UnitInfoList arg)
		{
			int i = 0, count =0;
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			// A zero or negative count leaves the list empty after the Clear above.
			for( i = 0 ; i < count ; ++i )
			{
				UnitInfo item	= new UnitInfo();
				UnitInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}


	/// <summary>
	/// List of queued items, written as a count followed by int, short, int per entry.
	/// </summary>
	[System.Serializable]
	public class RegisterItemInfoList
	{
		public List<RegisterItemInfo> elementVector = new List<RegisterItemInfo>();

		public RegisterItemInfoList()
		{
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(RegisterItemInfoList arg)
		{
			Init();
			foreach(RegisterItemInfo element in arg.elementVector)
			{
				RegisterItemInfo temp = new RegisterItemInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(RegisterItemInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				RegisterItemInfo self = elementVector[i];
				RegisterItemInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, RegisterItemInfoList arg)
		{
			// For example, entries {1, 2, 30} and {4, 1, 0} produce 2, 1, 2, 30, 4, 1, 0 on the
			// wire.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				RegisterItemInfo item = arg.elementVector[i];
				RegisterItemInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref RegisterItemInfoList arg)
		{
			int i = 0, count =0;
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			for( i = 0 ; i < count ; ++i )
			{
				// Built with new, so no RegisterItemInfo factory registration is needed to read
				// the list.
				RegisterItemInfo item	= new RegisterItemInfo();
				RegisterItemInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}


	/// <summary>
	/// List of recruits, written as a count followed by int, short, short, int per entry.
	/// </summary>
	[System.Serializable]
	public class RecruitInfoList
	{
		public List<RecruitInfo> elementVector = new List<RecruitInfo>();

		public RecruitInfoList()
		{
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(RecruitInfoList arg)
		{
			Init();
			foreach(RecruitInfo element in arg.elementVector)
			{
				RecruitInfo temp = new RecruitInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(RecruitInfoList arg)
		{
			// Because each RecruitInfo.Compare includes elapsed time, two lists of otherwise equal
			// recruits can differ.
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				RecruitInfo self = elementVector[i];
				RecruitInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, RecruitInfoList arg)
		{
			// Elements use the static Write, so no per-record object part from WritePacket appears
			// inside the list.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				RecruitInfo item = arg.elementVector[i];
				RecruitInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref RecruitInfoList arg)
		{
			int i = 0, count =0;
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			for( i = 0 ; i < count ; ++i )
			{
				// Each read element is new, so references held to earlier elements are no longer
				// in the list after the Clear.
				RecruitInfo item	= new RecruitInfo();
				RecruitInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}


	/// <summary>
	/// List of buffs, written as a count followed by two ints per entry.
	/// </summary>
	[System.Serializable]
	public class RegisterBuffList
	{
		public List<RegisterBuffInfo> elementVector = new List<RegisterBuffInfo>();

		public RegisterBuffList()
		{
			this.Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(RegisterBuffList arg)
		{
			// Clears before copying, so entries already here do not remain after the copy.
			Init();
			foreach(RegisterBuffInfo element in arg.elementVector)
			{
				RegisterBuffInfo temp = new RegisterBuffInfo();
				temp.CopyFrom(element);
				elementVector.Add(temp);
			}
		}

		public bool Compare(RegisterBuffList arg)
		{
			if (elementVector.Count != arg.elementVector.Count ) return false;

			bool result = true;
			for( int i = 0 ; i < elementVector.Count; i++)
			{
				RegisterBuffInfo self = elementVector[i];
				RegisterBuffInfo other = arg.elementVector[i];
				
				result &= self.Compare(other);
			}

			return result;
		}

		public static void Write(ReaL.Packet packet, RegisterBuffList arg)
		{
			// For example, buffs {7, 120} and {9, 60} produce 2, 7, 120, 9, 60 on the wire.
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for( int i = 0 ; i < arg.elementVector.Count ; ++i )
			{
				RegisterBuffInfo item = arg.elementVector[i];
				RegisterBuffInfo.Write(packet, item);
			}
		}

		public static void Read(ReaL.Packet packet, ref RegisterBuffList arg)
		{
			int i = 0, count =0;
			arg.elementVector.Clear();
			
			ReaL.Protocol.Read(packet, ref count);
			
			// A zero or negative count leaves the list empty; otherwise exactly count buffs are
			// appended in stream order.
			for( i = 0 ; i < count ; ++i )
			{
				RegisterBuffInfo item	= new RegisterBuffInfo();
				RegisterBuffInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}

}
