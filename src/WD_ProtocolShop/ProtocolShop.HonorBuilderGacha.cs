/*
 * Defines nine shop messages exchanged with the game server, in three sets of request, success
 * reply and failure reply for the honor shop, the builder purchase and the gacha item purchase.
 * Each message class holds public fields, resets them in Init, copies and compares them field by
 * field, and moves them to and from a Packet through a static Write and Read pair that must list
 * the fields in the same order. Each class nests a Factory whose static Init registers it with
 * ProtocolBroker under the "ProtocolShop" group and a number from 57 to 65. CreateInstance and
 * factoryObject both go through that registered factory, so Factory.Init has to run before either
 * is used.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
	//--------------------------------------------------------------------------------
	//--게임 서버로 요청
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class CGS_HONOR_SHOP_REQ : Protocol
	{
		/// <summary>
		/// Only field of the honor shop request; Init sets it to 0, and it is written right after
		/// the base protocol data.
		/// </summary>
		public int m_nIndex;

		public CGS_HONOR_SHOP_REQ()
		{
		}

		/// <summary>
		/// Takes an object from the registered factory instead of constructing one; if Factory.Init
		/// has not run, Instance() returns null and this call throws NullReferenceException, and if
		/// getProtocol returns another type the as cast gives null.
		/// </summary>
		public static CGS_HONOR_SHOP_REQ CreateInstance()
		{
			return ( CGS_HONOR_SHOP_REQ.Factory.Instance().getProtocol() as CGS_HONOR_SHOP_REQ );
		}

		/// <summary>
		/// Builds a new object directly and writes "ProtocolCreate" to standard output on every
		/// call, whereas Factory.Create builds the same object without printing.
		/// </summary>
		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new CGS_HONOR_SHOP_REQ() );
		}

		/// <summary>
		/// Returns the same string as Factory.repository_id, so the message and its factory report
		/// one identity.
		/// </summary>
		public override string repository_id()
		{
			return ( "WD_ProtocolShop.CGS_HONOR_SHOP_REQ" );
		}

		public override void Init()
		{
			CGS_HONOR_SHOP_REQ.Init( this );
		}

		/// <summary>
		/// Static form of the reset, shared by the Init override; every field goes back to zero.
		/// </summary>
		public static void Init( CGS_HONOR_SHOP_REQ self )
		{
			self.m_nIndex = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( CGS_HONOR_SHOP_REQ.Factory.Instance() );
		}

		/// <summary>
		/// Copies values into this existing object rather than making a new one; a null arg throws
		/// NullReferenceException.
		/// </summary>
		public void CopyFrom( CGS_HONOR_SHOP_REQ arg )
		{
			m_nIndex = arg.m_nIndex;
		}

		/// <summary>
		/// Uses &amp;= instead of returning early, so every field is compared and the result is
		/// true only when all match; with one field this reduces to m_nIndex equality.
		/// </summary>
		public bool Compare( CGS_HONOR_SHOP_REQ arg )
		{
			bool ret = true;

			ret &= m_nIndex == arg.m_nIndex;

			return ret;
		}

		/// <summary>
		/// Writes the base Protocol part first and this class's fields after it, so the packet
		/// holds the common data followed by m_nIndex.
		/// </summary>
		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		/// <summary>
		/// Copies this into a local only so it can be passed by ref; Read fills the fields of the
		/// object the local points to, which is this. Only the class fields are read here, with no
		/// base Protocol read to match the first write in WritePacket.
		/// </summary>
		public override void ReadPacket( Packet packet )
		{
			CGS_HONOR_SHOP_REQ arg = this;
			Read( packet, ref arg );
		}

		/// <summary>
		/// The order of writes here is the layout of the field data and must match Read exactly; a
		/// new field has to go in at the same position in both.
		/// </summary>
		public static void Write( Packet packet, CGS_HONOR_SHOP_REQ arg )
		{
			Protocol.Write( packet, arg.m_nIndex );
		}

		public static void Read( Packet packet, ref CGS_HONOR_SHOP_REQ arg )
		{
			Protocol.Read( packet, ref arg.m_nIndex );
		}

		/// <summary>
		/// Makes this message for the broker and keeps the single instance that registration
		/// returns.
		/// </summary>
		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			/// <summary>
			/// Stays null until Init runs; Instance, CreateInstance and factoryObject all depend on
			/// it.
			/// </summary>
			public static Factory selfInstance = null;
			/// <summary>
			/// Registers a new Factory as number 57 in "ProtocolShop" and stores what the broker
			/// returns; if that is not this Factory type, the as cast leaves selfInstance null.
			/// </summary>
			public static void Init()
			{
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 57, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.CGS_HONOR_SHOP_REQ" );
			}
	    
			public override Protocol Create()
			{
				return ( new CGS_HONOR_SHOP_REQ() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_HONOR_SHOP_ACK : Protocol
	{
		//--명예의 전당 포인트 정보
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();

		//--영웅 고유 식별자
		public long m_llAddHeroIdentity;

		//--영웅 인덱스
		public int m_nAddHeroIndex;

		//--아이템 정보
		public WD_Struct.ItemInfo m_kAddItemInfo = new WD_Struct.ItemInfo();

		//--토탈 스테이지진행수
		public Int16 m_nTotStageKey;

		//--토탈 디팬스 진행
		public Int16 m_nTotDefenceStageKey;

		//--토탈 미니게임 포인트
		public Int16 m_nTotMiniGamePoint;

		//--토탈 명예의 전당 포인트
		public int m_nTotHonorPoint;

		//--구매버프
		public int m_nBuffIndex;
		/// <summary>
		/// Written and read directly after m_nBuffIndex as the last field of this reply.
		/// </summary>
		public int m_nBuffRemainSec;

		public GSC_HONOR_SHOP_ACK()
		{
		}

		public static GSC_HONOR_SHOP_ACK CreateInstance()
		{
			return ( GSC_HONOR_SHOP_ACK.Factory.Instance().getProtocol() as GSC_HONOR_SHOP_ACK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_HONOR_SHOP_ACK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_HONOR_SHOP_ACK" );
		}

		public override void Init()
		{
			GSC_HONOR_SHOP_ACK.Init( this );
		}

		/// <summary>
		/// Nested structs are reset through their own Init rather than replaced, so the objects
		/// made by the field initializers stay in place; the three Int16 totals and the other
		/// numbers return to 0.
		/// </summary>
		public static void Init( GSC_HONOR_SHOP_ACK self )
		{
			self.m_kUserPoint.Init();
			self.m_llAddHeroIdentity = 0;
			self.m_nAddHeroIndex = 0;
			self.m_kAddItemInfo.Init();
			self.m_nTotStageKey = 0;
			self.m_nTotDefenceStageKey = 0;
			self.m_nTotMiniGamePoint = 0;
			self.m_nTotHonorPoint = 0;
			self.m_nBuffIndex = 0;
			self.m_nBuffRemainSec = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_HONOR_SHOP_ACK.Factory.Instance() );
		}

		/// <summary>
		/// Nested members are filled through their own CopyFrom, so this object keeps its own
		/// nested instances instead of sharing those of arg; scalar fields are assigned directly.
		/// </summary>
		public void CopyFrom( GSC_HONOR_SHOP_ACK arg )
		{
			m_kUserPoint.CopyFrom( arg.m_kUserPoint );
			m_llAddHeroIdentity = arg.m_llAddHeroIdentity;
			m_nAddHeroIndex = arg.m_nAddHeroIndex;
			m_kAddItemInfo.CopyFrom( arg.m_kAddItemInfo );
			m_nTotStageKey = arg.m_nTotStageKey;
			m_nTotDefenceStageKey = arg.m_nTotDefenceStageKey;
			m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
			m_nTotHonorPoint = arg.m_nTotHonorPoint;
			m_nBuffIndex = arg.m_nBuffIndex;
			m_nBuffRemainSec = arg.m_nBuffRemainSec;
		}

		/// <summary>
		/// Nested members use their own Compare and scalars use ==; because &amp;= does not
		/// short-circuit, all ten comparisons run even after the first mismatch.
		/// </summary>
		public bool Compare( GSC_HONOR_SHOP_ACK arg )
		{
			bool ret = true;

			ret &= m_kUserPoint.Compare( arg.m_kUserPoint );
			ret &= m_llAddHeroIdentity == arg.m_llAddHeroIdentity;
			ret &= m_nAddHeroIndex == arg.m_nAddHeroIndex;
			ret &= m_kAddItemInfo.Compare( arg.m_kAddItemInfo );
			ret &= m_nTotStageKey == arg.m_nTotStageKey;
			ret &= m_nTotDefenceStageKey == arg.m_nTotDefenceStageKey;
			ret &= m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
			ret &= m_nTotHonorPoint == arg.m_nTotHonorPoint;
			ret &= m_nBuffIndex == arg.m_nBuffIndex;
			ret &= m_nBuffRemainSec == arg.m_nBuffRemainSec;

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_HONOR_SHOP_ACK arg = this;
			Read( packet, ref arg );
		}

		/// <summary>
		/// Order here is: point struct, hero identity as long, hero index as int, item struct,
		/// three Int16 totals, honor point, buff index and buff seconds. The Protocol.Write
		/// overload is picked by each field's declared type, so changing a field from Int16 to int
		/// changes what is written and must be matched in Read.
		/// </summary>
		public static void Write( Packet packet, GSC_HONOR_SHOP_ACK arg )
		{
			WD_Struct.UserPointInfo.Write( packet, arg.m_kUserPoint );
			Protocol.Write( packet, arg.m_llAddHeroIdentity );
			Protocol.Write( packet, arg.m_nAddHeroIndex );
			WD_Struct.ItemInfo.Write( packet, arg.m_kAddItemInfo );
			Protocol.Write( packet, arg.m_nTotStageKey );
			Protocol.Write( packet, arg.m_nTotDefenceStageKey );
			Protocol.Write( packet, arg.m_nTotMiniGamePoint );
			Protocol.Write( packet, arg.m_nTotHonorPoint );
			Protocol.Write( packet, arg.m_nBuffIndex );
			Protocol.Write( packet, arg.m_nBuffRemainSec );
		}

		/// <summary>
		/// Reads in exactly the order Write uses; the nested Reads take the fields by ref, so a
		/// nested Read that assigns a new object replaces the field itself.
		/// </summary>
		public static void Read( Packet packet, ref GSC_HONOR_SHOP_ACK arg )
		{
			WD_Struct.UserPointInfo.Read( packet, ref arg.m_kUserPoint );
			Protocol.Read( packet, ref arg.m_llAddHeroIdentity );
			Protocol.Read( packet, ref arg.m_nAddHeroIndex );
			WD_Struct.ItemInfo.Read( packet, ref arg.m_kAddItemInfo );
			Protocol.Read( packet, ref arg.m_nTotStageKey );
			Protocol.Read( packet, ref arg.m_nTotDefenceStageKey );
			Protocol.Read( packet, ref arg.m_nTotMiniGamePoint );
			Protocol.Read( packet, ref arg.m_nTotHonorPoint );
			Protocol.Read( packet, ref arg.m_nBuffIndex );
			Protocol.Read( packet, ref arg.m_nBuffRemainSec );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Number 58, next to the request's 57; each class in this file takes its own
				// number.
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 58, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_HONOR_SHOP_ACK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_HONOR_SHOP_ACK() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_HONOR_SHOP_NAK : Protocol
	{
		/// <summary>
		/// Only field of the honor shop failure reply; as an Int16 it holds -32768 to 32767, and
		/// Init sets it to 0.
		/// </summary>
		public Int16 m_wErrorCode;

		public GSC_HONOR_SHOP_NAK()
		{
		}

		public static GSC_HONOR_SHOP_NAK CreateInstance()
		{
			return ( GSC_HONOR_SHOP_NAK.Factory.Instance().getProtocol() as GSC_HONOR_SHOP_NAK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_HONOR_SHOP_NAK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_HONOR_SHOP_NAK" );
		}

		public override void Init()
		{
			GSC_HONOR_SHOP_NAK.Init( this );
		}

		public static void Init( GSC_HONOR_SHOP_NAK self )
		{
			self.m_wErrorCode = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_HONOR_SHOP_NAK.Factory.Instance() );
		}

		public void CopyFrom( GSC_HONOR_SHOP_NAK arg )
		{
			m_wErrorCode = arg.m_wErrorCode;
		}

		/// <summary>
		/// True only when both error codes are equal; a null arg throws NullReferenceException.
		/// </summary>
		public bool Compare( GSC_HONOR_SHOP_NAK arg )
		{
			bool ret = true;

			ret &= m_wErrorCode == arg.m_wErrorCode;

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_HONOR_SHOP_NAK arg = this;
			Read( packet, ref arg );
		}

		/// <summary>
		/// The whole class-specific part of this message is this one Int16.
		/// </summary>
		public static void Write( Packet packet, GSC_HONOR_SHOP_NAK arg )
		{
			Protocol.Write( packet, arg.m_wErrorCode );
		}

		public static void Read( Packet packet, ref GSC_HONOR_SHOP_NAK arg )
		{
			Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 59 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 59, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_HONOR_SHOP_NAK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_HONOR_SHOP_NAK() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버로 요청
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class CGS_BUY_BUILDER_REQ : Protocol
	{
		/// <summary>
		/// Only field of the builder purchase request; Init sets it to 0.
		/// </summary>
		public int m_nIndex;

		public CGS_BUY_BUILDER_REQ()
		{
		}

		public static CGS_BUY_BUILDER_REQ CreateInstance()
		{
			// Works only after Factory.Init has registered number 60; before that Instance() is
			// null and the call throws.
			return ( CGS_BUY_BUILDER_REQ.Factory.Instance().getProtocol() as CGS_BUY_BUILDER_REQ );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new CGS_BUY_BUILDER_REQ() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.CGS_BUY_BUILDER_REQ" );
		}

		public override void Init()
		{
			CGS_BUY_BUILDER_REQ.Init( this );
		}

		/// <summary>
		/// Resets m_nIndex to 0 so an object can be reused before refilling.
		/// </summary>
		public static void Init( CGS_BUY_BUILDER_REQ self )
		{
			self.m_nIndex = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( CGS_BUY_BUILDER_REQ.Factory.Instance() );
		}

		public void CopyFrom( CGS_BUY_BUILDER_REQ arg )
		{
			m_nIndex = arg.m_nIndex;
		}

		public bool Compare( CGS_BUY_BUILDER_REQ arg )
		{
			bool ret = true;

			ret &= m_nIndex == arg.m_nIndex;

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			// Same two-step write as the other messages: base Protocol data, then m_nIndex.
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			CGS_BUY_BUILDER_REQ arg = this;
			Read( packet, ref arg );
		}

		public static void Write( Packet packet, CGS_BUY_BUILDER_REQ arg )
		{
			Protocol.Write( packet, arg.m_nIndex );
		}

		public static void Read( Packet packet, ref CGS_BUY_BUILDER_REQ arg )
		{
			Protocol.Read( packet, ref arg.m_nIndex );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 60 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 60, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.CGS_BUY_BUILDER_REQ" );
			}
	    
			public override Protocol Create()
			{
				return ( new CGS_BUY_BUILDER_REQ() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_BUY_BUILDER_ACK : Protocol
	{
		//--상점 포인트 정보
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();

		//--빌더 정보
		public WD_Struct.UserBuilderInfo m_kBuilderInfo = new WD_Struct.UserBuilderInfo();

		public GSC_BUY_BUILDER_ACK()
		{
		}

		public static GSC_BUY_BUILDER_ACK CreateInstance()
		{
			return ( GSC_BUY_BUILDER_ACK.Factory.Instance().getProtocol() as GSC_BUY_BUILDER_ACK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_BUY_BUILDER_ACK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_BUY_BUILDER_ACK" );
		}

		public override void Init()
		{
			GSC_BUY_BUILDER_ACK.Init( this );
		}

		/// <summary>
		/// Both nested structs are reset in place through their own Init, keeping the same objects.
		/// </summary>
		public static void Init( GSC_BUY_BUILDER_ACK self )
		{
			self.m_kUserPoint.Init();
			self.m_kBuilderInfo.Init();
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_BUY_BUILDER_ACK.Factory.Instance() );
		}

		/// <summary>
		/// Copies point info and builder info through their own CopyFrom, leaving this object's
		/// nested instances in place.
		/// </summary>
		public void CopyFrom( GSC_BUY_BUILDER_ACK arg )
		{
			m_kUserPoint.CopyFrom( arg.m_kUserPoint );
			m_kBuilderInfo.CopyFrom( arg.m_kBuilderInfo );
		}

		public bool Compare( GSC_BUY_BUILDER_ACK arg )
		{
			bool ret = true;

			ret &= m_kUserPoint.Compare( arg.m_kUserPoint );
			ret &= m_kBuilderInfo.Compare( arg.m_kBuilderInfo );

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_BUY_BUILDER_ACK arg = this;
			Read( packet, ref arg );
		}

		/// <summary>
		/// Point info is written before builder info; Read takes them in that order, so swapping
		/// either side alone would mismatch the data.
		/// </summary>
		public static void Write( Packet packet, GSC_BUY_BUILDER_ACK arg )
		{
			WD_Struct.UserPointInfo.Write( packet, arg.m_kUserPoint );
			WD_Struct.UserBuilderInfo.Write( packet, arg.m_kBuilderInfo );
		}

		public static void Read( Packet packet, ref GSC_BUY_BUILDER_ACK arg )
		{
			WD_Struct.UserPointInfo.Read( packet, ref arg.m_kUserPoint );
			WD_Struct.UserBuilderInfo.Read( packet, ref arg.m_kBuilderInfo );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 61 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 61, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_BUY_BUILDER_ACK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_BUY_BUILDER_ACK() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_BUY_BUILDER_NAK : Protocol
	{
		/// <summary>
		/// Only field of the builder failure reply; Int16, so -32768 to 32767, reset to 0 by Init.
		/// </summary>
		public Int16 m_wErrorCode;

		public GSC_BUY_BUILDER_NAK()
		{
		}

		public static GSC_BUY_BUILDER_NAK CreateInstance()
		{
			return ( GSC_BUY_BUILDER_NAK.Factory.Instance().getProtocol() as GSC_BUY_BUILDER_NAK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_BUY_BUILDER_NAK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_BUY_BUILDER_NAK" );
		}

		public override void Init()
		{
			GSC_BUY_BUILDER_NAK.Init( this );
		}

		public static void Init( GSC_BUY_BUILDER_NAK self )
		{
			self.m_wErrorCode = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_BUY_BUILDER_NAK.Factory.Instance() );
		}

		public void CopyFrom( GSC_BUY_BUILDER_NAK arg )
		{
			m_wErrorCode = arg.m_wErrorCode;
		}

		/// <summary>
		/// Single-field equality through the same &amp;= pattern as the other messages.
		/// </summary>
		public bool Compare( GSC_BUY_BUILDER_NAK arg )
		{
			bool ret = true;

			ret &= m_wErrorCode == arg.m_wErrorCode;

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_BUY_BUILDER_NAK arg = this;
			Read( packet, ref arg );
		}

		public static void Write( Packet packet, GSC_BUY_BUILDER_NAK arg )
		{
			Protocol.Write( packet, arg.m_wErrorCode );
		}

		public static void Read( Packet packet, ref GSC_BUY_BUILDER_NAK arg )
		{
			Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 62 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 62, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_BUY_BUILDER_NAK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_BUY_BUILDER_NAK() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버로 요청
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class CGS_BUY_GACHAITEM_REQ : Protocol
	{
		/// <summary>
		/// Only field of the gacha item request; Init sets it to 0.
		/// </summary>
		public int m_nIndex;

		public CGS_BUY_GACHAITEM_REQ()
		{
		}

		public static CGS_BUY_GACHAITEM_REQ CreateInstance()
		{
			// Depends on Factory.Init having registered number 63; otherwise Instance() is null
			// and this throws.
			return ( CGS_BUY_GACHAITEM_REQ.Factory.Instance().getProtocol() as CGS_BUY_GACHAITEM_REQ );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new CGS_BUY_GACHAITEM_REQ() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ" );
		}

		public override void Init()
		{
			CGS_BUY_GACHAITEM_REQ.Init( this );
		}

		public static void Init( CGS_BUY_GACHAITEM_REQ self )
		{
			self.m_nIndex = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( CGS_BUY_GACHAITEM_REQ.Factory.Instance() );
		}

		public void CopyFrom( CGS_BUY_GACHAITEM_REQ arg )
		{
			m_nIndex = arg.m_nIndex;
		}

		public bool Compare( CGS_BUY_GACHAITEM_REQ arg )
		{
			bool ret = true;

			ret &= m_nIndex == arg.m_nIndex;

			return ret;
		}

		/// <summary>
		/// Base Protocol data first, then m_nIndex, as in the other requests.
		/// </summary>
		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			CGS_BUY_GACHAITEM_REQ arg = this;
			Read( packet, ref arg );
		}

		public static void Write( Packet packet, CGS_BUY_GACHAITEM_REQ arg )
		{
			Protocol.Write( packet, arg.m_nIndex );
		}

		public static void Read( Packet packet, ref CGS_BUY_GACHAITEM_REQ arg )
		{
			Protocol.Read( packet, ref arg.m_nIndex );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 63 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 63, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ" );
			}
	    
			public override Protocol Create()
			{
				return ( new CGS_BUY_GACHAITEM_REQ() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_BUY_GACHAITEM_ACK : Protocol
	{
		//--상점 포인트 정보
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();

		//--가챠 보상 내용
		public WD_Struct.GachaRewardInfo m_kGachaRewardInfo = new WD_Struct.GachaRewardInfo();

		//--선물 목록
		public WD_Struct.GiftInfoList m_kGiftList = new WD_Struct.GiftInfoList();

		public GSC_BUY_GACHAITEM_ACK()
		{
		}

		public static GSC_BUY_GACHAITEM_ACK CreateInstance()
		{
			return ( GSC_BUY_GACHAITEM_ACK.Factory.Instance().getProtocol() as GSC_BUY_GACHAITEM_ACK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_BUY_GACHAITEM_ACK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK" );
		}

		public override void Init()
		{
			GSC_BUY_GACHAITEM_ACK.Init( this );
		}

		/// <summary>
		/// Resets the point info, gacha reward and gift list through their own Init, so the three
		/// objects made by the field initializers are kept.
		/// </summary>
		public static void Init( GSC_BUY_GACHAITEM_ACK self )
		{
			self.m_kUserPoint.Init();
			self.m_kGachaRewardInfo.Init();
			self.m_kGiftList.Init();
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_BUY_GACHAITEM_ACK.Factory.Instance() );
		}

		/// <summary>
		/// Each nested member copies through its own CopyFrom, so this object keeps its own nested
		/// instances instead of sharing those of arg.
		/// </summary>
		public void CopyFrom( GSC_BUY_GACHAITEM_ACK arg )
		{
			m_kUserPoint.CopyFrom( arg.m_kUserPoint );
			m_kGachaRewardInfo.CopyFrom( arg.m_kGachaRewardInfo );
			m_kGiftList.CopyFrom( arg.m_kGiftList );
		}

		public bool Compare( GSC_BUY_GACHAITEM_ACK arg )
		{
			bool ret = true;

			ret &= m_kUserPoint.Compare( arg.m_kUserPoint );
			ret &= m_kGachaRewardInfo.Compare( arg.m_kGachaRewardInfo );
			ret &= m_kGiftList.Compare( arg.m_kGiftList );

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_BUY_GACHAITEM_ACK arg = this;
			Read( packet, ref arg );
		}

		/// <summary>
		/// Order is point info, gacha reward, then gift list; Read uses the same order, and each
		/// nested type's Write sets its own inner layout.
		/// </summary>
		public static void Write( Packet packet, GSC_BUY_GACHAITEM_ACK arg )
		{
			WD_Struct.UserPointInfo.Write( packet, arg.m_kUserPoint );
			WD_Struct.GachaRewardInfo.Write( packet, arg.m_kGachaRewardInfo );
			WD_Struct.GiftInfoList.Write( packet, arg.m_kGiftList );
		}

		/// <summary>
		/// Mirrors Write step by step; the ref fields let a nested Read replace the stored object
		/// if it assigns a new one.
		/// </summary>
		public static void Read( Packet packet, ref GSC_BUY_GACHAITEM_ACK arg )
		{
			WD_Struct.UserPointInfo.Read( packet, ref arg.m_kUserPoint );
			WD_Struct.GachaRewardInfo.Read( packet, ref arg.m_kGachaRewardInfo );
			WD_Struct.GiftInfoList.Read( packet, ref arg.m_kGiftList );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 64 in "ProtocolShop".
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 64, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_BUY_GACHAITEM_ACK() );
			}
		}
	}
	//--------------------------------------------------------------------------------
	//--게임 서버에서 응답
	//--------------------------------------------------------------------------------
	[System.Serializable]
	public class GSC_BUY_GACHAITEM_NAK : Protocol
	{
		/// <summary>
		/// Only field of the gacha failure reply; Int16, so -32768 to 32767, reset to 0 by Init.
		/// </summary>
		public Int16 m_wErrorCode;

		public GSC_BUY_GACHAITEM_NAK()
		{
		}

		public static GSC_BUY_GACHAITEM_NAK CreateInstance()
		{
			return ( GSC_BUY_GACHAITEM_NAK.Factory.Instance().getProtocol() as GSC_BUY_GACHAITEM_NAK );
		}

		public override Protocol Create()
		{
			Console.Write( "ProtocolCreate" );
			return ( new GSC_BUY_GACHAITEM_NAK() );
		}

		public override string repository_id()
		{
			return ( "WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK" );
		}

		public override void Init()
		{
			GSC_BUY_GACHAITEM_NAK.Init( this );
		}

		public static void Init( GSC_BUY_GACHAITEM_NAK self )
		{
			self.m_wErrorCode = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return ( GSC_BUY_GACHAITEM_NAK.Factory.Instance() );
		}

		public void CopyFrom( GSC_BUY_GACHAITEM_NAK arg )
		{
			m_wErrorCode = arg.m_wErrorCode;
		}

		/// <summary>
		/// True only when both error codes are equal; a null arg throws NullReferenceException.
		/// </summary>
		public bool Compare( GSC_BUY_GACHAITEM_NAK arg )
		{
			bool ret = true;

			ret &= m_wErrorCode == arg.m_wErrorCode;

			return ret;
		}

		public override void WritePacket( Packet packet )
		{
			Protocol.Write( packet, (Protocol)this );
			Write( packet, this );
		}

		public override void ReadPacket( Packet packet )
		{
			GSC_BUY_GACHAITEM_NAK arg = this;
			Read( packet, ref arg );
		}

		public static void Write( Packet packet, GSC_BUY_GACHAITEM_NAK arg )
		{
			Protocol.Write( packet, arg.m_wErrorCode );
		}

		public static void Read( Packet packet, ref GSC_BUY_GACHAITEM_NAK arg )
		{
			Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		public class Factory : ProtocolFactory
		{
			public static long count = 0;

			public Factory()
			{
			}

			public static Factory selfInstance = null;
			public static void Init()
			{
				// Registered as number 65 in "ProtocolShop", the last of the numbers 57 to 65 used
				// in this file.
				selfInstance = ( ProtocolBroker.registProtocolFactory( "ProtocolShop", 65, new Factory() ) as Factory  );
			}

			public static Factory Instance()
			{
				return ( selfInstance );
			}

			public override string repository_id()
			{
				return ( "WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK" );
			}
	    
			public override Protocol Create()
			{
				return ( new GSC_BUY_GACHAITEM_NAK() );
			}
		}
	}
}
