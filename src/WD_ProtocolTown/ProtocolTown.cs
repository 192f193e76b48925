/*
 * Ten message classes that share one pattern are declared here, each tied to a ProtocolID value
 * and wrapping a few fields. A caller gets a message through CreateInstance, which asks the
 * class's nested Factory for an object. Each Factory.Init must run first, because it is the only
 * code that sets the static selfInstance. Init resets the fields, CopyFrom and Compare work field
 * by field, and WritePacket and ReadPacket move the fields through a ReaL.Packet. Each Write and
 * Read pair handles the same fields in the same order, and nested WD_Struct objects are handled by
 * their own static Write and Read.
 */
using UnityEngine;
using WD_Struct;
using ReaL;

namespace WD_ProtocolTown
{
	/// <summary>
	/// These numeric IDs are the keys each Factory.Init passes to
	/// ProtocolBroker.registProtocolFactory, together with the group name "ProtocolTown". They run
	/// from 10 to 19 with no gaps, and each value is registered by exactly one class below.
	/// Changing a value changes the registration key.
	/// </summary>
	public enum ProtocolID
	{
		GCS_CREATE_BUILDING_NAK = 10,
		CGS_BUILDING_UPGRADE_REQ = 11,
		GSC_BUILDING_UPGRADE_ACK = 12,
		GSC_BUILDING_UPGRADE_NAK = 13,
		CGS_BUILDING_MOVE_REQ = 14,
		GSC_BUILDING_MOVE_ACK = 15,
		GSC_BUILDING_MOVE_NAK = 16,
		CGS_BUILDING_STATE_CHANGE_REQ = 17,
		GSC_BUILDING_STATE_CHANGE_ACK = 18,
		GSC_BUILDING_STATE_CHANGE_NAK = 19
	}

	/// <summary>
	/// Carries a single error code. Its enum value of 10 sits just below the building upgrade IDs.
	/// </summary>
	[System.Serializable]
	public class GCS_CREATE_BUILDING_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Init sets this to 0, so a recycled or fresh instance reads as code 0 until it is
		/// assigned.
		/// </summary>
		public short m_wErrorCode;

		/// <summary>
		/// Casts whatever the registered factory's getProtocol returns. If Factory.Init has not
		/// run, Instance() returns null and this call throws NullReferenceException.
		/// </summary>
		public static GCS_CREATE_BUILDING_NAK CreateInstance()
		{
			return (GCS_CREATE_BUILDING_NAK)Factory.Instance().getProtocol();
		}

		#region Factory
		/// <summary>
		/// Holds one static registered copy of itself per message class. Its repository_id string
		/// matches the outer class's own string.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			/// <summary>
			/// Registers a new Factory under "ProtocolTown" with this class's enum ID and stores
			/// the returned object, cast back to Factory, as selfInstance. A second call registers
			/// again and overwrites selfInstance.
			/// </summary>
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GCS_CREATE_BUILDING_NAK, new Factory());
			}
			/// <summary>
			/// The new keyword hides the base Instance so that callers get the typed Factory. It
			/// returns null until Init has run.
			/// </summary>
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GCS_CREATE_BUILDING_NAK";
			}
			/// <summary>
			/// Builds a bare object through the constructor. Unlike the outer class's Create, it
			/// writes nothing to the console.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new GCS_CREATE_BUILDING_NAK();
			}
		}
		#endregion
		/// <summary>
		/// Writes "ProtocolCreate" to the console, then returns a new object whose fields hold
		/// their constructor defaults.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GCS_CREATE_BUILDING_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GCS_CREATE_BUILDING_NAK";
		}

		/// <summary>
		/// Forwards to the static overload so that the reset logic lives in one place and can also
		/// be called with an explicit object.
		/// </summary>
		public override void Init()
		{
			Init(this);
		}

		public static void Init(GCS_CREATE_BUILDING_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		/// <summary>
		/// Returns the same static Factory that CreateInstance uses, which is null before
		/// Factory.Init.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GCS_CREATE_BUILDING_NAK.Factory.Instance();
		}

		/// <summary>
		/// Copies the value from arg, which must not be null. The error code is a value type, so
		/// the two objects do not share it afterwards.
		/// </summary>
		public void CopyFrom(GCS_CREATE_BUILDING_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}

		/// <summary>
		/// Starts at true and ANDs in each field test with &amp;=, which has no short-circuit.
		/// Every field is examined, and the result is true only if all of them match.
		/// </summary>
		public bool Compare(GCS_CREATE_BUILDING_NAK arg)
		{
			bool result = true;
			result &= m_wErrorCode == arg.m_wErrorCode;
			return result;
		}

		/// <summary>
		/// Writes through the Write overload that takes ReaL.Protocol first, then the class's own
		/// fields. The cast forces that overload instead of the static Write for this type.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		/// <summary>
		/// Reads only this class's fields. Nothing here consumes the part written by the
		/// ReaL.Protocol overload in WritePacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			// C# does not allow this to be passed by ref inside a class, so a local copy of the
			// reference stands in for it. Fields set through dummy land on this same object.
			GCS_CREATE_BUILDING_NAK dummy = this;
			Read(packet, ref dummy);
		}

		/// <summary>
		/// The single short goes through the overload chosen by its static type. Read must consume
		/// the same type in the same position.
		/// </summary>
		public static void Write(ReaL.Packet packet, GCS_CREATE_BUILDING_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
		}

		/// <summary>
		/// Mirrors Write. Reading in any other order or type would shift every value that follows.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref GCS_CREATE_BUILDING_NAK arg)
		{
			Read(packet, ref arg.m_wErrorCode);
		}

	}

	/// <summary>
	/// Carries a building key, a cash value, and a byte flag, all sent in that order.
	/// </summary>
	[System.Serializable]
	public class CGS_BUILDING_UPGRADE_REQ : ReaL.Protocol
	{
		public long m_nBuildingDBKey;
		public int m_nNeedCashPoint;
		/// <summary>
		/// This is a byte rather than a bool, so Compare tests it as an exact numeric match.
		/// </summary>
		public byte m_bIsTutorial;

		public static CGS_BUILDING_UPGRADE_REQ CreateInstance()
		{
			return (CGS_BUILDING_UPGRADE_REQ)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.CGS_BUILDING_UPGRADE_REQ, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ";
			}
			public override ReaL.Protocol Create()
			{
				return new CGS_BUILDING_UPGRADE_REQ();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUILDING_UPGRADE_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Zeroes all three fields. For example, after Init, Compare against a new default object
		/// returns true.
		/// </summary>
		public static void Init(CGS_BUILDING_UPGRADE_REQ self)
		{
			self.m_nBuildingDBKey = 0;
			self.m_nNeedCashPoint = 0;
			self.m_bIsTutorial = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_BUILDING_UPGRADE_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_BUILDING_UPGRADE_REQ arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
			m_nNeedCashPoint = arg.m_nNeedCashPoint;
			m_bIsTutorial = arg.m_bIsTutorial;
		}

		/// <summary>
		/// Example with keys 5 and 5, cash 10 and 20, and flags 0 and 0. The result goes from true
		/// to true, then false at the cash test, and stays false after the flag test.
		/// </summary>
		public bool Compare(CGS_BUILDING_UPGRADE_REQ arg)
		{
			bool result = true;
			result &= m_nBuildingDBKey == arg.m_nBuildingDBKey;
			result &= m_nNeedCashPoint == arg.m_nNeedCashPoint;
			result &= m_bIsTutorial == arg.m_bIsTutorial;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_BUILDING_UPGRADE_REQ dummy = this;
			Read(packet, ref dummy);
		}

		/// <summary>
		/// Writes the order long, then int, then byte. Read below depends on exactly this order.
		/// </summary>
		public static void Write(ReaL.Packet packet, CGS_BUILDING_UPGRADE_REQ arg)
		{
			Write(packet, arg.m_nBuildingDBKey);
			Write(packet, arg.m_nNeedCashPoint);
			Write(packet, arg.m_bIsTutorial);
		}

		/// <summary>
		/// Each ref targets a field of arg, so the values land directly on the object ReadPacket
		/// passed in.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref CGS_BUILDING_UPGRADE_REQ arg)
		{
			Read(packet, ref arg.m_nBuildingDBKey);
			Read(packet, ref arg.m_nNeedCashPoint);
			Read(packet, ref arg.m_bIsTutorial);
		}

	}

	/// <summary>
	/// Pairs an int counter with a nested UserPointInfo. The nested object is created with the
	/// field initializer, so it is never null after construction.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_UPGRADE_ACK : ReaL.Protocol
	{
		public int m_nRemainSec;
		/// <summary>
		/// The initializer is what lets Init, CopyFrom, Compare, and Read call members on this
		/// field without a null check.
		/// </summary>
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();

		public static GSC_BUILDING_UPGRADE_ACK CreateInstance()
		{
			return (GSC_BUILDING_UPGRADE_ACK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_UPGRADE_ACK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_UPGRADE_ACK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_UPGRADE_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Resets the int directly and hands the nested object to its own Init, keeping the same
		/// instance.
		/// </summary>
		public static void Init(GSC_BUILDING_UPGRADE_ACK self)
		{
			self.m_nRemainSec = 0;
			self.m_kUserPoint.Init();
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_UPGRADE_ACK.Factory.Instance();
		}

		/// <summary>
		/// Calls CopyFrom on the existing nested object instead of assigning the reference. The two
		/// messages therefore keep separate UserPointInfo instances after the copy.
		/// </summary>
		public void CopyFrom(GSC_BUILDING_UPGRADE_ACK arg)
		{
			m_nRemainSec = arg.m_nRemainSec;
			m_kUserPoint.CopyFrom(arg.m_kUserPoint);
		}

		public bool Compare(GSC_BUILDING_UPGRADE_ACK arg)
		{
			bool result = true;
			result &= m_nRemainSec == arg.m_nRemainSec;
			// Equality of the nested part is whatever UserPointInfo.Compare decides. It is
			// combined with &= like the other fields.
			result &= m_kUserPoint.Compare(arg.m_kUserPoint);
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_UPGRADE_ACK dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, GSC_BUILDING_UPGRADE_ACK arg)
		{
			Write(packet, arg.m_nRemainSec);
			// The nested struct writes itself after the int. The layout is the int followed by
			// UserPointInfo's own fields.
			UserPointInfo.Write(packet, arg.m_kUserPoint);
		}

		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_UPGRADE_ACK arg)
		{
			Read(packet, ref arg.m_nRemainSec);
			// The nested field is passed by ref into UserPointInfo.Read, in the same position
			// Write used.
			UserPointInfo.Read(packet, ref arg.m_kUserPoint);
		}

	}

	/// <summary>
	/// Same three-field layout as GSC_BUILDING_UPGRADE_NAK's twin for moves: short, then long, then
	/// int.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_UPGRADE_NAK : ReaL.Protocol
	{
		public short m_wErrorCode;
		/// <summary>
		/// Init and CopyFrom treat this like the other fields. The this. prefix used in some
		/// members is purely stylistic.
		/// </summary>
		public long m_nAccountID;
		public int m_nTransactionID;

		public static GSC_BUILDING_UPGRADE_NAK CreateInstance()
		{
			return (GSC_BUILDING_UPGRADE_NAK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_UPGRADE_NAK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_UPGRADE_NAK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_UPGRADE_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_BUILDING_UPGRADE_NAK self)
		{
			self.m_wErrorCode = 0;
			self.m_nAccountID = 0;
			self.m_nTransactionID = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_UPGRADE_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_BUILDING_UPGRADE_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
			this.m_nAccountID = arg.m_nAccountID;
			this.m_nTransactionID = arg.m_nTransactionID;
		}

		/// <summary>
		/// Example with error 3 and 3, accounts 7 and 8, and transactions 1 and 1. The account test
		/// turns the result false, and the transaction test is still evaluated.
		/// </summary>
		public bool Compare(GSC_BUILDING_UPGRADE_NAK arg)
		{
			bool result = true;
			result &= m_wErrorCode == arg.m_wErrorCode;
			result &= this.m_nAccountID == arg.m_nAccountID;
			result &= this.m_nTransactionID == arg.m_nTransactionID;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_UPGRADE_NAK dummy = this;
			Read(packet, ref dummy);
		}

		/// <summary>
		/// The order is short, long, int. Read must match it exactly.
		/// </summary>
		public static void Write(ReaL.Packet packet, GSC_BUILDING_UPGRADE_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
			Write(packet, arg.m_nAccountID);
			Write(packet, arg.m_nTransactionID);
		}

		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_UPGRADE_NAK arg)
		{
			Read(packet, ref arg.m_wErrorCode);
			Read(packet, ref arg.m_nAccountID);
			Read(packet, ref arg.m_nTransactionID);
		}

	}

	/// <summary>
	/// Carries a building key and a NetFloatPos that is created by the field initializer, so it is
	/// present before any Read.
	/// </summary>
	[System.Serializable]
	public class CGS_BUILDING_MOVE_REQ : ReaL.Protocol
	{
		public long m_nBuildingDBKey;
		/// <summary>
		/// Reset, copied, compared, and serialized only through NetFloatPos's own Init, CopyFrom,
		/// Compare, Write, and Read.
		/// </summary>
		public WD_Struct.NetFloatPos m_kPos = new WD_Struct.NetFloatPos();

		public static CGS_BUILDING_MOVE_REQ CreateInstance()
		{
			return (CGS_BUILDING_MOVE_REQ)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.CGS_BUILDING_MOVE_REQ, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_BUILDING_MOVE_REQ";
			}
			public override ReaL.Protocol Create()
			{
				return new CGS_BUILDING_MOVE_REQ();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUILDING_MOVE_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_BUILDING_MOVE_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(CGS_BUILDING_MOVE_REQ self)
		{
			self.m_nBuildingDBKey = 0;
			// Resets the existing position object in place instead of allocating a new one.
			self.m_kPos.Init();
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_BUILDING_MOVE_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_BUILDING_MOVE_REQ arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
			// Copies into this message's own NetFloatPos, so later changes to arg's position do
			// not affect it.
			m_kPos.CopyFrom(arg.m_kPos);
		}

		public bool Compare(CGS_BUILDING_MOVE_REQ arg)
		{
			bool result = true;
			result &= m_nBuildingDBKey == arg.m_nBuildingDBKey;
			result &= m_kPos.Compare(arg.m_kPos);
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_BUILDING_MOVE_REQ dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, CGS_BUILDING_MOVE_REQ arg)
		{
			Write(packet, arg.m_nBuildingDBKey);
			// The key comes first, then the position's fields as NetFloatPos.Write lays them out.
			NetFloatPos.Write(packet, arg.m_kPos);
		}

		public static void Read(ReaL.Packet packet, ref CGS_BUILDING_MOVE_REQ arg)
		{
			Read(packet, ref arg.m_nBuildingDBKey);
			NetFloatPos.Read(packet, ref arg.m_kPos);
		}

	}

	/// <summary>
	/// Carries only the building key. Its Write and Read handle a single long.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_MOVE_ACK : ReaL.Protocol
	{
		public long m_nBuildingDBKey;

		public static GSC_BUILDING_MOVE_ACK CreateInstance()
		{
			return (GSC_BUILDING_MOVE_ACK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_MOVE_ACK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_MOVE_ACK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_MOVE_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_BUILDING_MOVE_ACK self)
		{
			self.m_nBuildingDBKey = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_MOVE_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_BUILDING_MOVE_ACK arg)
		{
			this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
		}

		/// <summary>
		/// With a single field, this reduces to one equality test on the key.
		/// </summary>
		public bool Compare(GSC_BUILDING_MOVE_ACK arg)
		{
			bool result = true;
			result &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_MOVE_ACK dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, GSC_BUILDING_MOVE_ACK arg)
		{
			Write(packet, arg.m_nBuildingDBKey);
		}

		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_MOVE_ACK arg)
		{
			Read(packet, ref arg.m_nBuildingDBKey);
		}

	}

	/// <summary>
	/// Field for field the same as GSC_BUILDING_UPGRADE_NAK. It differs only in enum ID and
	/// repository_id, which decide how the broker tells the two apart.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_MOVE_NAK : ReaL.Protocol
	{
		public short m_wErrorCode;
		public long m_nAccountID;
		public int m_nTransactionID;

		public static GSC_BUILDING_MOVE_NAK CreateInstance()
		{
			return (GSC_BUILDING_MOVE_NAK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_MOVE_NAK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_MOVE_NAK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_MOVE_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_BUILDING_MOVE_NAK self)
		{
			self.m_wErrorCode = 0;
			self.m_nAccountID = 0;
			self.m_nTransactionID = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_MOVE_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_BUILDING_MOVE_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
			this.m_nAccountID = arg.m_nAccountID;
			this.m_nTransactionID = arg.m_nTransactionID;
		}

		/// <summary>
		/// Uses the same &amp;= pattern, so all three fields are compared even after a mismatch.
		/// </summary>
		public bool Compare(GSC_BUILDING_MOVE_NAK arg)
		{
			bool result = true;
			result &= m_wErrorCode == arg.m_wErrorCode;
			result &= this.m_nAccountID == arg.m_nAccountID;
			result &= this.m_nTransactionID == arg.m_nTransactionID;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_MOVE_NAK dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, GSC_BUILDING_MOVE_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
			Write(packet, arg.m_nAccountID);
			Write(packet, arg.m_nTransactionID);
		}

		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_MOVE_NAK arg)
		{
			Read(packet, ref arg.m_wErrorCode);
			Read(packet, ref arg.m_nAccountID);
			Read(packet, ref arg.m_nTransactionID);
		}

	}

	/// <summary>
	/// Sends only a building key, so its payload after the ReaL.Protocol part is a single long.
	/// </summary>
	[System.Serializable]
	public class CGS_BUILDING_STATE_CHANGE_REQ : ReaL.Protocol
	{
		public long m_nBuildingDBKey;

		public static CGS_BUILDING_STATE_CHANGE_REQ CreateInstance()
		{
			return (CGS_BUILDING_STATE_CHANGE_REQ)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.CGS_BUILDING_STATE_CHANGE_REQ, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ";
			}
			public override ReaL.Protocol Create()
			{
				return new CGS_BUILDING_STATE_CHANGE_REQ();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUILDING_STATE_CHANGE_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(CGS_BUILDING_STATE_CHANGE_REQ self)
		{
			self.m_nBuildingDBKey = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_BUILDING_STATE_CHANGE_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_BUILDING_STATE_CHANGE_REQ arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
		}

		public bool Compare(CGS_BUILDING_STATE_CHANGE_REQ arg)
		{
			bool result = true;
			result &= m_nBuildingDBKey == arg.m_nBuildingDBKey;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_BUILDING_STATE_CHANGE_REQ dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, CGS_BUILDING_STATE_CHANGE_REQ arg)
		{
			Write(packet, arg.m_nBuildingDBKey);
		}

		public static void Read(ReaL.Packet packet, ref CGS_BUILDING_STATE_CHANGE_REQ arg)
		{
			Read(packet, ref arg.m_nBuildingDBKey);
		}

	}

	/// <summary>
	/// Bundles three nested WD_Struct objects, each created by its field initializer. Every
	/// operation below delegates to those objects in a fixed order.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_STATE_CHANGE_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Comes first in Init, CopyFrom, Compare, Write, and Read alike.
		/// </summary>
		public WD_Struct.BuildingInfo m_kBuildingInfo = new WD_Struct.BuildingInfo();
		public WD_Struct.UserLevelInfo m_kUserLevel = new WD_Struct.UserLevelInfo();
		public WD_Struct.UserPointInfo m_kPointInfo = new WD_Struct.UserPointInfo();

		public static GSC_BUILDING_STATE_CHANGE_ACK CreateInstance()
		{
			return (GSC_BUILDING_STATE_CHANGE_ACK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_STATE_CHANGE_ACK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_STATE_CHANGE_ACK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_STATE_CHANGE_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Resets each nested object in place, in the same order used everywhere else in this
		/// class.
		/// </summary>
		public static void Init(GSC_BUILDING_STATE_CHANGE_ACK self)
		{
			self.m_kBuildingInfo.Init();
			self.m_kUserLevel.Init();
			self.m_kPointInfo.Init();
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_STATE_CHANGE_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_BUILDING_STATE_CHANGE_ACK arg)
		{
			// Copies all three nested objects into this message's existing instances, so no
			// reference is shared with arg.
			m_kBuildingInfo.CopyFrom(arg.m_kBuildingInfo);
			m_kUserLevel.CopyFrom(arg.m_kUserLevel);
			m_kPointInfo.CopyFrom(arg.m_kPointInfo);
		}

		public bool Compare(GSC_BUILDING_STATE_CHANGE_ACK arg)
		{
			bool result = true;
			result &= m_kBuildingInfo.Compare(arg.m_kBuildingInfo);
			result &= m_kUserLevel.Compare(arg.m_kUserLevel);
			result &= m_kPointInfo.Compare(arg.m_kPointInfo);
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_STATE_CHANGE_ACK dummy = this;
			Read(packet, ref dummy);
		}

		/// <summary>
		/// The order is BuildingInfo, then UserLevelInfo, then UserPointInfo. Read depends on this
		/// order, since each part's fields follow the previous part's fields.
		/// </summary>
		public static void Write(ReaL.Packet packet, GSC_BUILDING_STATE_CHANGE_ACK arg)
		{
			BuildingInfo.Write(packet, arg.m_kBuildingInfo);
			UserLevelInfo.Write(packet, arg.m_kUserLevel);
			UserPointInfo.Write(packet, arg.m_kPointInfo);
		}

		/// <summary>
		/// Each nested Read receives its field by ref, in the same order as Write above.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_STATE_CHANGE_ACK arg)
		{
			BuildingInfo.Read(packet, ref arg.m_kBuildingInfo);
			UserLevelInfo.Read(packet, ref arg.m_kUserLevel);
			UserPointInfo.Read(packet, ref arg.m_kPointInfo);
		}

	}

	/// <summary>
	/// Carries a single error code, with the same layout as GCS_CREATE_BUILDING_NAK but a different
	/// ID and repository_id.
	/// </summary>
	[System.Serializable]
	public class GSC_BUILDING_STATE_CHANGE_NAK : ReaL.Protocol
	{
		public short m_wErrorCode;

		public static GSC_BUILDING_STATE_CHANGE_NAK CreateInstance()
		{
			return (GSC_BUILDING_STATE_CHANGE_NAK)Factory.Instance().getProtocol();
		}

		#region Factory
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public Factory() { }
			public static Factory selfInstance = null;
			/// <summary>
			/// Until this runs, CreateInstance throws and factoryObject returns null for this
			/// class.
			/// </summary>
			public static void Init()
			{
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", (int)ProtocolID.GSC_BUILDING_STATE_CHANGE_NAK, new Factory());
			}
			public static new Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK";
			}
			public override ReaL.Protocol Create()
			{
				return new GSC_BUILDING_STATE_CHANGE_NAK();
			}
		}
		#endregion
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_STATE_CHANGE_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_BUILDING_STATE_CHANGE_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_BUILDING_STATE_CHANGE_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_BUILDING_STATE_CHANGE_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}

		public bool Compare(GSC_BUILDING_STATE_CHANGE_NAK arg)
		{
			bool result = true;
			result &= m_wErrorCode == arg.m_wErrorCode;
			return result;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_BUILDING_STATE_CHANGE_NAK dummy = this;
			Read(packet, ref dummy);
		}

		public static void Write(ReaL.Packet packet, GSC_BUILDING_STATE_CHANGE_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
		}

		/// <summary>
		/// Reads the one short written by Write. An empty or short packet behaves however the ReaL
		/// Read overload handles it.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref GSC_BUILDING_STATE_CHANGE_NAK arg)
		{
			Read(packet, ref arg.m_wErrorCode);
		}

	}
}
