/*
 * Defines guild-event network messages and a dispatcher that sends a received message to a typed
 * handler. Each message class holds its fields and writes and reads them to a ReaL.Packet in a
 * fixed order. Each also has a nested Factory that registers it with ReaL.ProtocolBroker under the
 * "ProtocolServerGuildEvent" group and its own numeric slot. A Factory's Init must run before
 * CreateInstance or factoryObject is used, because both read the static instance Init stores. On
 * receipt, ProtocolParse matches the message's repository_id string, casts the message to its
 * concrete class and calls the matching virtual Parse method, passing the caller's T context along
 * unchanged.
 */
using System;
using System.Collections.Generic;

using ReaL;

/// <summary>
/// Generic dispatcher for the guild-event messages. T is whatever context the caller wants handed
/// to each handler, such as a session object. Derive from it and override only the Parse methods
/// you care about.
/// </summary>
public class ProtocolServerGuildEvent_Parser<T> {
	/// <summary>
	/// Returns false only when the repository_id matches no case. A recognised id returns true even
	/// if its handler was not overridden and just logged "no parser".
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg) {
		bool ret = true;
		// Dispatch is by exact, case-sensitive string match against the ids that the message
		// classes return from repository_id(). Renaming a class's id string without updating the
		// matching case here sends that message to the default branch.
		switch (protocol.repository_id()) {
			case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ":
			// This cast succeeds because CGES_USER_REGISTER_REQ.repository_id() returns exactly
			// this case label. Any object reporting this id while being another type would throw
			// InvalidCastException here.
			ParseCGES_USER_REGISTER_REQ((WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK":
			ParseCGES_USER_REGISTER_ACK((WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK":
			ParseCGES_USER_REGISTER_NAK((WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC":
			ParseGESC_USER_REGISTER_BRC((WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF":
			ParseCGES_USER_GUILD_OUT_NTF((WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC":
			ParseGESC_USER_GUILD_OUT_BRC((WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF":
			ParseCGES_USER_GUILD_KICK_NTF((WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC":
			ParseGESC_USER_GUILD_KICK_BRC((WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF":
			ParseCGES_USER_GUILD_ACCEPT_NTF((WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC":
			ParseGESC_USER_GUILD_ACCEPT_BRC((WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF":
			ParseCGES_USER_GUILD_CHAT_NTF((WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC":
			ParseGESC_USER_GUILD_CHAT_BRC((WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF":
			ParseCGES_USER_WRITE_UNIT_NTF((WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC":
			ParseGESC_USER_WRITE_UNIT_BRC((WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF":
			ParseCGES_USER_GUILD_REPLY_NTF((WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC":
			ParseGESC_USER_GUILD_REPLY_BRC((WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF":
			ParseCGES_GUILD_BATTLE_START_NTF((WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC":
			ParseGESC_GUILD_BATTLE_START_BRC((WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF":
			ParseCGES_GUILD_BATTLE_END_NTF((WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF)protocol, arg);
				break;
			case "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC":
			ParseGESC_GUILD_BATTLE_END_BRC((WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC)protocol, arg);
				break;
			// Unknown ids are logged to the console and reported through the return value rather
			// than thrown, so the caller decides how to treat them.
			default:
				Console.WriteLine("no parser " + protocol.repository_id());
				ret = false;
				break;
		}

		return ret;
	}
	
	/// <summary>
	/// Default handler that only logs. Each Parse method below follows the same pattern, so an
	/// un-overridden message is silently accepted apart from the console line.
	/// </summary>
	public virtual void ParseCGES_USER_REGISTER_REQ(WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_REGISTER_ACK(WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_REGISTER_NAK(WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_REGISTER_BRC(WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_GUILD_OUT_NTF(WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_GUILD_OUT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_GUILD_KICK_NTF(WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_GUILD_KICK_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_GUILD_ACCEPT_NTF(WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_GUILD_ACCEPT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_GUILD_CHAT_NTF(WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_GUILD_CHAT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_WRITE_UNIT_NTF(WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_WRITE_UNIT_BRC(WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_USER_GUILD_REPLY_NTF(WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_USER_GUILD_REPLY_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_GUILD_BATTLE_START_NTF(WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_GUILD_BATTLE_START_BRC(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCGES_GUILD_BATTLE_END_NTF(WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGESC_GUILD_BATTLE_END_BRC(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC protocol, T arg) {
		Console.WriteLine("no parser " + protocol.repository_id());
	}

};

namespace WD_ProtocolGuildEvent {
	/// <summary>
	/// Client-to-server registration request carrying a user id, a guild id, a nickname and a key
	/// string.
	/// </summary>
	[System.SerializableAttribute]
	public class CGES_USER_REGISTER_REQ : ReaL.Protocol {
		public int m_nUserIdentity;
		public int m_nGuildIdentity;
		/// <summary>
		/// Strings start as string.Empty rather than null, so Compare and Write see a value even if
		/// the sender never sets them.
		/// </summary>
		public string m_szUserNick = string.Empty;
		public string m_szKey = string.Empty;

		public CGES_USER_REGISTER_REQ() {}

		/// <summary>
		/// Obtains an instance through the registered factory's getProtocol(). It throws
		/// NullReferenceException if Factory.Init has not yet run, since Instance() would return
		/// null.
		/// </summary>
		public static CGES_USER_REGISTER_REQ CreateInstance() {
			return (CGES_USER_REGISTER_REQ)CGES_USER_REGISTER_REQ.Factory.Instance().getProtocol();
		}

		#region Create instance
		/// <summary>
		/// Virtual creation hook that builds a fresh, default-valued message. It writes
		/// "ProtocolCreate" to the console on every call, unlike Factory.Create.
		/// </summary>
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new CGES_USER_REGISTER_REQ();
		}
		

		/// <summary>
		/// This string must stay identical to the Factory's repository_id and to the case label in
		/// ProtocolParse, or dispatch and factory lookup stop agreeing.
		/// </summary>
		public override string repository_id() {
			return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		/// <summary>
		/// Static reset used by the instance Init. It puts every field back to the same values a
		/// new object starts with, so a reused message carries nothing from its previous use.
		/// </summary>
		public static void Init(CGES_USER_REGISTER_REQ self) {
			self.m_nUserIdentity = 0;
			self.m_nGuildIdentity = 0;
			self.m_szUserNick = string.Empty;
			self.m_szKey = string.Empty;
		}

		/// <summary>
		/// Returns the static factory, which is null until Factory.Init has been called.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject() {
			return CGES_USER_REGISTER_REQ.Factory.Instance();
		}

		/// <summary>
		/// Field-by-field copy. The string fields end up referring to the same string objects as
		/// arg.
		/// </summary>
		public void CopyFrom(CGES_USER_REGISTER_REQ arg) {
			m_nUserIdentity = arg.m_nUserIdentity;
			m_nGuildIdentity = arg.m_nGuildIdentity;
			m_szUserNick = arg.m_szUserNick;
			m_szKey = arg.m_szKey;

		}

		/// <summary>
		/// Uses &amp;= rather than returning early, so every field is compared. String == compares
		/// contents ordinally, so null and string.Empty count as different.
		/// </summary>
		public bool Compare(CGES_USER_REGISTER_REQ arg) {
			bool ret = true;

			ret &= m_nUserIdentity == arg.m_nUserIdentity;
			ret &= m_nGuildIdentity == arg.m_nGuildIdentity;
			ret &= m_szUserNick == arg.m_szUserNick;
			ret &= m_szKey == arg.m_szKey;
			return ret;
		}

		/// <summary>
		/// The cast to Protocol makes overload resolution pick the base-class static Write, which
		/// handles the shared Protocol part. The unqualified Write then resolves to this class's
		/// more specific static overload for the fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			// A local copy of this is needed because C# does not allow this to be passed by ref
			// inside a class. Read only fills fields in place, so the object itself is what gets
			// populated.
			CGES_USER_REGISTER_REQ self = this;
			Read(packet, ref self);
		}

		/// <summary>
		/// Field order here is the wire order and must match Read exactly: user id, guild id, nick,
		/// key. Swapping two int fields would still read without error but give each value to the
		/// wrong field.
		/// </summary>
		public static void Write(ReaL.Packet packet, CGES_USER_REGISTER_REQ arg) {
			Protocol.Write(packet, arg.m_nUserIdentity);
			Protocol.Write(packet, arg.m_nGuildIdentity);
			Protocol.Write(packet, arg.m_szUserNick);
			Protocol.Write(packet, arg.m_szKey);
		}

		/// <summary>
		/// Reads into arg's fields directly by ref, in the same order Write emitted them.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref CGES_USER_REGISTER_REQ arg) {
			Protocol.Read(packet, ref arg.m_nUserIdentity);
			Protocol.Read(packet, ref arg.m_nGuildIdentity);
			Protocol.Read(packet, ref arg.m_szUserNick);
			Protocol.Read(packet, ref arg.m_szKey);
		}
		#endregion ProtocolHelper


		/// <summary>
		/// Per-message factory that also serves as the singleton registered with ProtocolBroker.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			/// <summary>
			/// Holds the factory object that registration returns. It stays null until Init runs,
			/// and Instance, factoryObject and CreateInstance all depend on it.
			/// </summary>
			public static CGES_USER_REGISTER_REQ.Factory selfInstance = null;

			public static void Init() {
				// Registers under group "ProtocolServerGuildEvent" in slot 0. Each class here uses
				// its own slot, 0 through 5 in declaration order, and the result is cast back to
				// this factory type.
				selfInstance = (CGES_USER_REGISTER_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 0, new CGES_USER_REGISTER_REQ.Factory());
			}

			public static CGES_USER_REGISTER_REQ.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ";}
			/// <summary>
			/// Plain construction without the console output that the message's own Create override
			/// produces.
			/// </summary>
			public override ReaL.Protocol Create() { return new CGES_USER_REGISTER_REQ(); }
		}
	} // end of CGES_USER_REGISTER_REQ

	/// <summary>
	/// Serializable list of strings, written to the wire as a count followed by that many strings.
	/// </summary>
	[System.SerializableAttribute]
	public class StringList {
		/// <summary>
		/// Created once with the object and only cleared and refilled afterwards, never replaced,
		/// so outside references to the list stay attached to this StringList.
		/// </summary>
		public List<string> elementVector = new List<string>();

		/// <summary>
		/// Init only clears the list, so a new StringList starts with zero elements.
		/// </summary>
		public StringList() {
			Init();
		}

		public void Init() {
			elementVector.Clear();
		}

		/// <summary>
		/// Clears this list and then appends each of arg's strings, so afterwards the two
		/// StringLists hold separate List objects with equal contents. For example, copying
		/// ["x","y"] onto a list holding ["z"] leaves ["x","y"].
		/// </summary>
		public void CopyFrom(StringList arg) {
			Init();
			foreach (string e in arg.elementVector) {
				string new_e = string.Empty;
				new_e = e;
				elementVector.Add(new_e);
			}
		}

		public bool Compare(StringList arg) {
			// Comparing counts first keeps the indexed loop below from reading past the end of the
			// shorter list.
			if (elementVector.Count != arg.elementVector.Count)
				return false;

			bool ret = true;

			// Checks every position without stopping early. ["a","b"] against ["a","c"] gives true
			// and then false, so the result is false.
			for(int i = 0 ; i < elementVector.Count ; ++i) {
				string left = elementVector[i];
				string right = arg.elementVector[i];
				ret &= (left == right);
			}

			return ret;
		}

		/// <summary>
		/// Writes the element count and then each element in index order. ["a","b"] becomes the int
		/// 2, then "a", then "b".
		/// </summary>
		public static void Write(ReaL.Packet packet, StringList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for(int i = 0 ; i < arg.elementVector.Count ; ++i) {
				string element = arg.elementVector[i];
				ReaL.Protocol.Write(packet, element);
			}
		}

		public static void Read(ReaL.Packet packet, ref StringList arg) {
			int i;
			int _length = 0;
			// Clears first so the decoded list replaces the old contents instead of being appended
			// to them.
			arg.elementVector.Clear();;
			ReaL.Protocol.Read(packet, ref _length);
			i = 0;
			// Reads exactly as many strings as the decoded count. A count of zero or a negative
			// count skips the loop and leaves the list empty.
			while (i < _length) {
				// A fresh local string is read for each element, so each list entry gets its own
				// decoded value.
				string _value = string.Empty;
				ReaL.Protocol.Read(packet, ref _value);
				arg.elementVector.Add(_value);
				i++;
				}
		}
	} // end of StringList

	/// <summary>
	/// Response message whose only payload is a StringList of chat lines, named m_kChatList.
	/// </summary>
	[System.SerializableAttribute]
	public class CGES_USER_REGISTER_ACK : ReaL.Protocol {
		public StringList m_kChatList = new StringList();

		public CGES_USER_REGISTER_ACK() {}

		public static CGES_USER_REGISTER_ACK CreateInstance() {
			return (CGES_USER_REGISTER_ACK)CGES_USER_REGISTER_ACK.Factory.Instance().getProtocol();
		}

		#region Create instance
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new CGES_USER_REGISTER_ACK();
		}
		

		public override string repository_id() {
			return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		/// <summary>
		/// Resets by clearing the existing StringList rather than allocating a new one.
		/// </summary>
		public static void Init(CGES_USER_REGISTER_ACK self) {
			self.m_kChatList.Init();
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return CGES_USER_REGISTER_ACK.Factory.Instance();
		}

		public void CopyFrom(CGES_USER_REGISTER_ACK arg) {
			// Goes through StringList.CopyFrom, so this message gets its own copy of the elements
			// instead of sharing arg's List.
			m_kChatList.CopyFrom(arg.m_kChatList);

		}

		public bool Compare(CGES_USER_REGISTER_ACK arg) {
			bool ret = true;

			ret &= m_kChatList.Compare(arg.m_kChatList);
			return ret;
		}

		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			CGES_USER_REGISTER_ACK self = this;
			Read(packet, ref self);
		}

		public static void Write(ReaL.Packet packet, CGES_USER_REGISTER_ACK arg) {
			// The payload is the StringList's count-prefixed encoding with nothing before or after
			// it.
			StringList.Write(packet, arg.m_kChatList);
		}

		public static void Read(ReaL.Packet packet, ref CGES_USER_REGISTER_ACK arg) {
			// Passes the field by ref. StringList.Read only clears and fills the existing list, so
			// the field keeps pointing at the same object.
			StringList.Read(packet, ref arg.m_kChatList);
		}
		#endregion ProtocolHelper


		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			public static CGES_USER_REGISTER_ACK.Factory selfInstance = null;

			public static void Init() {
				selfInstance = (CGES_USER_REGISTER_ACK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 1, new CGES_USER_REGISTER_ACK.Factory());
			}

			public static CGES_USER_REGISTER_ACK.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK";}
			public override ReaL.Protocol Create() { return new CGES_USER_REGISTER_ACK(); }
		}
	} // end of CGES_USER_REGISTER_ACK

	/// <summary>
	/// Negative-reply message carrying a single short error code.
	/// </summary>
	[System.SerializableAttribute]
	public class CGES_USER_REGISTER_NAK : ReaL.Protocol {
		/// <summary>
		/// Declared as short, so the short overloads of Protocol.Write and Protocol.Read are the
		/// ones chosen. Changing the type selects different overloads on both sides.
		/// </summary>
		public short m_wErrorCode;

		public CGES_USER_REGISTER_NAK() {}

		public static CGES_USER_REGISTER_NAK CreateInstance() {
			return (CGES_USER_REGISTER_NAK)CGES_USER_REGISTER_NAK.Factory.Instance().getProtocol();
		}

		#region Create instance
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new CGES_USER_REGISTER_NAK();
		}
		

		public override string repository_id() {
			return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		public static void Init(CGES_USER_REGISTER_NAK self) {
			self.m_wErrorCode = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return CGES_USER_REGISTER_NAK.Factory.Instance();
		}

		public void CopyFrom(CGES_USER_REGISTER_NAK arg) {
			m_wErrorCode = arg.m_wErrorCode;

		}

		public bool Compare(CGES_USER_REGISTER_NAK arg) {
			bool ret = true;

			ret &= m_wErrorCode == arg.m_wErrorCode;
			return ret;
		}

		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			CGES_USER_REGISTER_NAK self = this;
			Read(packet, ref self);
		}

		public static void Write(ReaL.Packet packet, CGES_USER_REGISTER_NAK arg) {
			// The only field, so the payload after the base Protocol part is this single value.
			Protocol.Write(packet, arg.m_wErrorCode);
		}

		public static void Read(ReaL.Packet packet, ref CGES_USER_REGISTER_NAK arg) {
			Protocol.Read(packet, ref arg.m_wErrorCode);
		}
		#endregion ProtocolHelper


		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			public static CGES_USER_REGISTER_NAK.Factory selfInstance = null;

			public static void Init() {
				// Slot 2 in the "ProtocolServerGuildEvent" group.
				selfInstance = (CGES_USER_REGISTER_NAK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 2, new CGES_USER_REGISTER_NAK.Factory());
			}

			public static CGES_USER_REGISTER_NAK.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK";}
			public override ReaL.Protocol Create() { return new CGES_USER_REGISTER_NAK(); }
		}
	} // end of CGES_USER_REGISTER_NAK

	/// <summary>
	/// Message carrying only a user nickname, registered in slot 3.
	/// </summary>
	[System.SerializableAttribute]
	public class GESC_USER_REGISTER_BRC : ReaL.Protocol {
		/// <summary>
		/// Starts as string.Empty, matching what Init restores.
		/// </summary>
		public string m_szUserNick = string.Empty;

		public GESC_USER_REGISTER_BRC() {}

		public static GESC_USER_REGISTER_BRC CreateInstance() {
			return (GESC_USER_REGISTER_BRC)GESC_USER_REGISTER_BRC.Factory.Instance().getProtocol();
		}

		#region Create instance
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new GESC_USER_REGISTER_BRC();
		}
		

		public override string repository_id() {
			return "WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		public static void Init(GESC_USER_REGISTER_BRC self) {
			self.m_szUserNick = string.Empty;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return GESC_USER_REGISTER_BRC.Factory.Instance();
		}

		public void CopyFrom(GESC_USER_REGISTER_BRC arg) {
			m_szUserNick = arg.m_szUserNick;

		}

		public bool Compare(GESC_USER_REGISTER_BRC arg) {
			bool ret = true;

			ret &= m_szUserNick == arg.m_szUserNick;
			return ret;
		}

		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			GESC_USER_REGISTER_BRC self = this;
			Read(packet, ref self);
		}

		public static void Write(ReaL.Packet packet, GESC_USER_REGISTER_BRC arg) {
			// Single string payload. Read must consume exactly one string to stay in step with
			// this.
			Protocol.Write(packet, arg.m_szUserNick);
		}

		public static void Read(ReaL.Packet packet, ref GESC_USER_REGISTER_BRC arg) {
			Protocol.Read(packet, ref arg.m_szUserNick);
		}
		#endregion ProtocolHelper


		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			public static GESC_USER_REGISTER_BRC.Factory selfInstance = null;

			public static void Init() {
				selfInstance = (GESC_USER_REGISTER_BRC.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 3, new GESC_USER_REGISTER_BRC.Factory());
			}

			public static GESC_USER_REGISTER_BRC.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC";}
			public override ReaL.Protocol Create() { return new GESC_USER_REGISTER_BRC(); }
		}
	} // end of GESC_USER_REGISTER_BRC

	/// <summary>
	/// Carries a user id and a guild id, written and read in that order.
	/// </summary>
	[System.SerializableAttribute]
	public class CGES_USER_GUILD_OUT_NTF : ReaL.Protocol {
		public int m_nUserIdentity;
		public int m_nGuildIdentity;

		public CGES_USER_GUILD_OUT_NTF() {}

		public static CGES_USER_GUILD_OUT_NTF CreateInstance() {
			return (CGES_USER_GUILD_OUT_NTF)CGES_USER_GUILD_OUT_NTF.Factory.Instance().getProtocol();
		}

		#region Create instance
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new CGES_USER_GUILD_OUT_NTF();
		}
		

		public override string repository_id() {
			return "WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		public static void Init(CGES_USER_GUILD_OUT_NTF self) {
			self.m_nUserIdentity = 0;
			self.m_nGuildIdentity = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return CGES_USER_GUILD_OUT_NTF.Factory.Instance();
		}

		public void CopyFrom(CGES_USER_GUILD_OUT_NTF arg) {
			m_nUserIdentity = arg.m_nUserIdentity;
			m_nGuildIdentity = arg.m_nGuildIdentity;

		}

		public bool Compare(CGES_USER_GUILD_OUT_NTF arg) {
			bool ret = true;

			ret &= m_nUserIdentity == arg.m_nUserIdentity;
			ret &= m_nGuildIdentity == arg.m_nGuildIdentity;
			return ret;
		}

		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			CGES_USER_GUILD_OUT_NTF self = this;
			Read(packet, ref self);
		}

		public static void Write(ReaL.Packet packet, CGES_USER_GUILD_OUT_NTF arg) {
			// User id is written before guild id. Read uses the same order, and both are ints, so
			// a mismatch would go undetected.
			Protocol.Write(packet, arg.m_nUserIdentity);
			Protocol.Write(packet, arg.m_nGuildIdentity);
		}

		public static void Read(ReaL.Packet packet, ref CGES_USER_GUILD_OUT_NTF arg) {
			Protocol.Read(packet, ref arg.m_nUserIdentity);
			Protocol.Read(packet, ref arg.m_nGuildIdentity);
		}
		#endregion ProtocolHelper


		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			public static CGES_USER_GUILD_OUT_NTF.Factory selfInstance = null;

			public static void Init() {
				// Slot 4 in the "ProtocolServerGuildEvent" group.
				selfInstance = (CGES_USER_GUILD_OUT_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 4, new CGES_USER_GUILD_OUT_NTF.Factory());
			}

			public static CGES_USER_GUILD_OUT_NTF.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF";}
			public override ReaL.Protocol Create() { return new CGES_USER_GUILD_OUT_NTF(); }
		}
	} // end of CGES_USER_GUILD_OUT_NTF

	/// <summary>
	/// Message carrying a single int id, registered in slot 5.
	/// </summary>
	[System.SerializableAttribute]
	public class GESC_USER_GUILD_OUT_BRC : ReaL.Protocol {
		/// <summary>
		/// The only field, and the only value this message puts in its payload. Init resets it to
		/// 0.
		/// </summary>
		public int m_nOutIdentity;

		public GESC_USER_GUILD_OUT_BRC() {}

		public static GESC_USER_GUILD_OUT_BRC CreateInstance() {
			return (GESC_USER_GUILD_OUT_BRC)GESC_USER_GUILD_OUT_BRC.Factory.Instance().getProtocol();
		}

		#region Create instance
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new GESC_USER_GUILD_OUT_BRC();
		}
		

		public override string repository_id() {
			return "WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC";
		}
		#endregion Create instance

		#region ProtocolHelper
		public override void Init() { Init(this) ; }
		public static void Init(GESC_USER_GUILD_OUT_BRC self) {
			self.m_nOutIdentity = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return GESC_USER_GUILD_OUT_BRC.Factory.Instance();
		}

		public void CopyFrom(GESC_USER_GUILD_OUT_BRC arg) {
			m_nOutIdentity = arg.m_nOutIdentity;

		}

		public bool Compare(GESC_USER_GUILD_OUT_BRC arg) {
			bool ret = true;

			ret &= m_nOutIdentity == arg.m_nOutIdentity;
			return ret;
		}

		public override void WritePacket(ReaL.Packet packet) {
			Protocol.Write(packet, (Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			GESC_USER_GUILD_OUT_BRC self = this;
			Read(packet, ref self);
		}

		public static void Write(ReaL.Packet packet, GESC_USER_GUILD_OUT_BRC arg) {
			// One int written after the base Protocol part. Read below takes the same single int.
			Protocol.Write(packet, arg.m_nOutIdentity);
		}

		public static void Read(ReaL.Packet packet, ref GESC_USER_GUILD_OUT_BRC arg) {
			Protocol.Read(packet, ref arg.m_nOutIdentity);
		}
		#endregion ProtocolHelper


		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;

			public Factory() { }
			public static GESC_USER_GUILD_OUT_BRC.Factory selfInstance = null;

			public static void Init() {
				// Slot 5, the last slot used by the classes declared here.
				selfInstance = (GESC_USER_GUILD_OUT_BRC.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolServerGuildEvent", 5, new GESC_USER_GUILD_OUT_BRC.Factory());
			}

			public static GESC_USER_GUILD_OUT_BRC.Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {return "WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC";}
			public override ReaL.Protocol Create() { return new GESC_USER_GUILD_OUT_BRC(); }
		}
	} // end of GESC_USER_GUILD_OUT_BRC


} // end of WD_ProtocolGuildEvent
