/*
 * Defines ten message classes over ReaL.Protocol. Four carry only a signed 16-bit error code and
 * two carry nothing. One carries two long identities and one carries a single long. One carries a
 * LongLongList plus an int, and one carries an int plus a UserPointInfo block. Every class follows
 * one path: WritePacket writes the base Protocol part and then its static Write adds the fields in
 * a fixed order, while ReadPacket calls the static Read to take those fields back in that order
 * onto the same object. Each nested Factory registers with ProtocolBroker under "ProtocolHero"
 * with an id from PROTOCOL_HERO_PROTOCOL, and CreateInstance and factoryObject rely on that
 * registration. The two nested WD_Struct objects are reset, copied, compared and read through
 * their own methods instead of being replaced.
 */
using System;
using ReaL;
using WD_Struct;
namespace WD_ProtocolHero
{
    /// <summary>
    /// [Serializable] marks the class for .NET runtime serialization, which is separate from the
    /// Packet path below. On the wire this message is the base part followed by m_wErrorCode.
    /// </summary>
    [Serializable]
    public class GSC_CHANGE_LEADER_NAK : global::ReaL.Protocol 
    {
        /// <summary>
        /// This is a short, so the error code has to fit in -32768..32767.
        /// </summary>
        public short m_wErrorCode = 0;
        public static GSC_CHANGE_LEADER_NAK CreateInstance()
        {
            // Gets the instance through the registered factory and casts it to this type. This
            // needs Factory.Init to have run first.
            return (GSC_CHANGE_LEADER_NAK)GSC_CHANGE_LEADER_NAK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            // This override writes a marker to the console on every call. Factory.Create builds
            // the same type without that output.
            System.Console.Write("ProtocolCreate");
            return new GSC_CHANGE_LEADER_NAK();
        }
        public override string repository_id()
        {
            // This string must stay identical to Factory.repository_id below, because both name
            // the same message.
            return "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK";
        }
        
		/// <summary>
		/// Forwards to the static overload, so a caller holding only a Protocol reference resets
		/// the subclass field through this override.
		/// </summary>
		public override void Init()
		{
			Init(this);
		}
		
		/// <summary>
		/// Sets the same default that the field initializer gives, so a reused object looks like a
		/// newly built one.
		/// </summary>
		public static void Init(GSC_CHANGE_LEADER_NAK self)
		{
			self.m_wErrorCode = 0;
		}
		
        /// <summary>
        /// Returns whatever Factory.Init stored, which is null before registration.
        /// </summary>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_CHANGE_LEADER_NAK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_CHANGE_LEADER_NAK arg)
		{
			// arg is not checked, so a null argument throws NullReferenceException.
			this.m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_CHANGE_LEADER_NAK arg)
		{
			bool result = true;			
			// '&=' on bool does not short-circuit, so every field is compared even after a
			// mismatch.
			result &= (this.m_wErrorCode == arg.m_wErrorCode);
			return result;
		}
		
        /// <summary>
        /// This is the per-message factory kept by the broker under this message's id. Its
        /// selfInstance holds the value registProtocolFactory returned, cast to Factory.
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            /// <summary>
            /// This static field is declared per factory, but no shown code reads or changes it.
            /// </summary>
            public static long count = 0;
            public Factory()
            {
            }
            public static Factory selfInstance = null;
            public static void Init()
            {
                // Init must run before CreateInstance or factoryObject is used. Until then
                // selfInstance is null and Instance() returns null, so CreateInstance would throw
                // a NullReferenceException on getProtocol().
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_CHANGE_LEADER_NAK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_CHANGE_LEADER_NAK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // The base Protocol part is written before this message's own fields, so the fields
            // always follow it in the packet.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            // Read takes its target by ref, and 'this' cannot be passed by ref, so a local alias
            // is used. The fields are filled on this same object.
            GSC_CHANGE_LEADER_NAK self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_CHANGE_LEADER_NAK arg)
        {
            // Write and Read must handle the same fields in the same order. Adding or reordering a
            // field on one side only shifts every later value.
            Protocol.Write(packet, arg.m_wErrorCode);
        }
        public static void Read(Packet packet, ref GSC_CHANGE_LEADER_NAK arg)
        {
            // Mirrors Write with one 16-bit value. The value is stored straight into the field of
            // the ref target, which is this object when ReadPacket calls it.
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A request carrying two long identities. Both are 0 after construction and after Init.
    /// </summary>
    [Serializable]
    public class CGS_REGISTER_ALTAR_HERO_REQ : global::ReaL.Protocol 
    {
        public long m_nBuildingIdentity = 0;
        public long m_nHeroIdentity = 0;
        public static CGS_REGISTER_ALTAR_HERO_REQ CreateInstance()
        {
            // Same precondition as every CreateInstance here: Factory.Init first, or Instance() is
            // null and the call throws NullReferenceException.
            return (CGS_REGISTER_ALTAR_HERO_REQ)CGS_REGISTER_ALTAR_HERO_REQ.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new CGS_REGISTER_ALTAR_HERO_REQ();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(CGS_REGISTER_ALTAR_HERO_REQ self)
		{
			// Puts both identities back to 0, the values the field initializers give, so a reused
			// object starts as a fresh one.
			self.m_nBuildingIdentity = 0;
			self.m_nHeroIdentity = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_REGISTER_ALTAR_HERO_REQ.Factory.Instance();
        }
		
		public void CopyFrom(CGS_REGISTER_ALTAR_HERO_REQ arg)
		{
			// Copies both longs, so afterwards Compare against arg returns true. A null arg
			// throws.
			this.m_nBuildingIdentity = arg.m_nBuildingIdentity;
			this.m_nHeroIdentity = arg.m_nHeroIdentity;
		}
		
		public bool Compare(CGS_REGISTER_ALTAR_HERO_REQ arg)
		{
			bool result = true;			
			// Example: building 7 and hero 9 against building 7 and hero 8 gives true then false,
			// so the result is false.
			result &= (this.m_nBuildingIdentity == arg.m_nBuildingIdentity);
			result &= (this.m_nHeroIdentity == arg.m_nHeroIdentity);
			return result;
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
                // Must be registered before CreateInstance; otherwise Instance() returns null.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_CGS_REGISTER_ALTAR_HERO_REQ, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ";
            }
            public override ReaL.Protocol Create()
            {
                return new CGS_REGISTER_ALTAR_HERO_REQ();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // Base part first, then the two longs from the static Write.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            // Uses a local alias so Read can take the object by ref, as in every message here.
            CGS_REGISTER_ALTAR_HERO_REQ self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, CGS_REGISTER_ALTAR_HERO_REQ arg)
        {
            // The building id goes on the wire before the hero id, and Read must take them in that
            // order.
            Protocol.Write(packet, arg.m_nBuildingIdentity);
            Protocol.Write(packet, arg.m_nHeroIdentity);
        }
        public static void Read(Packet packet, ref CGS_REGISTER_ALTAR_HERO_REQ arg)
        {
            // If a sender put the hero id first, these two reads would swap the values and raise
            // no error, because both fields are longs.
            Protocol.Read(packet, ref arg.m_nBuildingIdentity);
            Protocol.Read(packet, ref arg.m_nHeroIdentity);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A reply with no fields. It is told apart only by its factory registration and its
    /// repository_id string.
    /// </summary>
    [Serializable]
    public class GSC_REGISTER_ALTAR_HERO_ACK : global::ReaL.Protocol 
    {
        public static GSC_REGISTER_ALTAR_HERO_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, because Instance() is
            // then null.
            return (GSC_REGISTER_ALTAR_HERO_ACK)GSC_REGISTER_ALTAR_HERO_ACK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_REGISTER_ALTAR_HERO_ACK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		/// <summary>
		/// Nothing to reset, but it keeps the same Init shape as the other messages.
		/// </summary>
		public static void Init(GSC_REGISTER_ALTAR_HERO_ACK self)
		{
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_REGISTER_ALTAR_HERO_ACK.Factory.Instance();
        }
		
		/// <summary>
		/// Has no effect and never touches arg, so a null argument is harmless here.
		/// </summary>
		public void CopyFrom(GSC_REGISTER_ALTAR_HERO_ACK arg)
		{
		}
		
		/// <summary>
		/// With no fields, any two instances compare equal.
		/// </summary>
		public bool Compare(GSC_REGISTER_ALTAR_HERO_ACK arg)
		{
			bool result = true;			
			return result;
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
                // Uses this class's own PROTOCOL_HERO_PROTOCOL member, cast to int, as the id
                // passed to the broker.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_REGISTER_ALTAR_HERO_ACK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_REGISTER_ALTAR_HERO_ACK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_REGISTER_ALTAR_HERO_ACK self = this;
            Read(packet, ref self);
        }
        /// <summary>
        /// Empty because the message has no fields. WritePacket still writes the base Protocol
        /// part.
        /// </summary>
        public static void Write(Packet packet, GSC_REGISTER_ALTAR_HERO_ACK arg)
        {
        }
        /// <summary>
        /// Reads nothing, so ReadPacket consumes no bytes beyond what the base part accounts for.
        /// </summary>
        public static void Read(Packet packet, ref GSC_REGISTER_ALTAR_HERO_ACK arg)
        {
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// An error reply whose only payload after the base part is a short code. The code is 0 by
    /// default and after Init.
    /// </summary>
    [Serializable]
    public class GSC_REGISTER_ALTAR_HERO_NAK : global::ReaL.Protocol 
    {
        public short m_wErrorCode = 0;
        public static GSC_REGISTER_ALTAR_HERO_NAK CreateInstance()
        {
            // Before Factory.Init stores selfInstance, this throws NullReferenceException.
            return (GSC_REGISTER_ALTAR_HERO_NAK)GSC_REGISTER_ALTAR_HERO_NAK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_REGISTER_ALTAR_HERO_NAK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(GSC_REGISTER_ALTAR_HERO_NAK self)
		{
			self.m_wErrorCode = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_REGISTER_ALTAR_HERO_NAK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_REGISTER_ALTAR_HERO_NAK arg)
		{
			// A null arg throws here, since the field is read without a check.
			this.m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_REGISTER_ALTAR_HERO_NAK arg)
		{
			bool result = true;			
			// For example, codes 2 and 2 keep result true, and 2 and 5 make it false.
			result &= (this.m_wErrorCode == arg.m_wErrorCode);
			return result;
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
                // The broker's return value is what Instance() returns later. If that value is not
                // a Factory, the cast throws InvalidCastException.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_REGISTER_ALTAR_HERO_NAK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_REGISTER_ALTAR_HERO_NAK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_REGISTER_ALTAR_HERO_NAK self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_REGISTER_ALTAR_HERO_NAK arg)
        {
            // The error code is the only field on the wire.
            Protocol.Write(packet, arg.m_wErrorCode);
        }
        public static void Read(Packet packet, ref GSC_REGISTER_ALTAR_HERO_NAK arg)
        {
            // Reads the one short into the ref target, which ReadPacket points at this object.
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A request with a single long identity after the base part. It is 0 by default and after
    /// Init.
    /// </summary>
    [Serializable]
    public class CGS_CANCEL_ALTAR_HERO_REQ : global::ReaL.Protocol 
    {
        public long m_nBuildingIdentity = 0;
        public static CGS_CANCEL_ALTAR_HERO_REQ CreateInstance()
        {
            // Needs Factory.Init to have run, or this throws NullReferenceException.
            return (CGS_CANCEL_ALTAR_HERO_REQ)CGS_CANCEL_ALTAR_HERO_REQ.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new CGS_CANCEL_ALTAR_HERO_REQ();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(CGS_CANCEL_ALTAR_HERO_REQ self)
		{
			// Restores the identity to 0, matching the field initializer.
			self.m_nBuildingIdentity = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_CANCEL_ALTAR_HERO_REQ.Factory.Instance();
        }
		
		public void CopyFrom(CGS_CANCEL_ALTAR_HERO_REQ arg)
		{
			// Copies the single long. A null arg throws NullReferenceException.
			this.m_nBuildingIdentity = arg.m_nBuildingIdentity;
		}
		
		public bool Compare(CGS_CANCEL_ALTAR_HERO_REQ arg)
		{
			bool result = true;			
			// Example: 40 against 40 gives true, and 40 against 41 gives false.
			result &= (this.m_nBuildingIdentity == arg.m_nBuildingIdentity);
			return result;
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
                // Registers under PROTOCOL_CGS_CANCEL_ALTAR_HERO_REQ, cast to int. CreateInstance
                // and factoryObject return through the stored value.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_CGS_CANCEL_ALTAR_HERO_REQ, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ";
            }
            public override ReaL.Protocol Create()
            {
                return new CGS_CANCEL_ALTAR_HERO_REQ();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            CGS_CANCEL_ALTAR_HERO_REQ self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, CGS_CANCEL_ALTAR_HERO_REQ arg)
        {
            // One long field only. Read below must stay in step with it.
            Protocol.Write(packet, arg.m_nBuildingIdentity);
        }
        public static void Read(Packet packet, ref CGS_CANCEL_ALTAR_HERO_REQ arg)
        {
            // Takes back the one long that Write put after the base part.
            Protocol.Read(packet, ref arg.m_nBuildingIdentity);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A reply with no fields, so the base part written by WritePacket is its whole packet content.
    /// </summary>
    [Serializable]
    public class GSC_CANCEL_ALTAR_HERO_ACK : global::ReaL.Protocol 
    {
        public static GSC_CANCEL_ALTAR_HERO_ACK CreateInstance()
        {
            // Throws NullReferenceException before Factory.Init, since Instance() is still null.
            return (GSC_CANCEL_ALTAR_HERO_ACK)GSC_CANCEL_ALTAR_HERO_ACK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_CANCEL_ALTAR_HERO_ACK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		/// <summary>
		/// There is no state to reset, so nothing changes.
		/// </summary>
		public static void Init(GSC_CANCEL_ALTAR_HERO_ACK self)
		{
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_CANCEL_ALTAR_HERO_ACK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_CANCEL_ALTAR_HERO_ACK arg)
		{
		}
		
		public bool Compare(GSC_CANCEL_ALTAR_HERO_ACK arg)
		{
			// True for any argument, null included, because no field is compared.
			bool result = true;			
			return result;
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
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_CANCEL_ALTAR_HERO_ACK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_CANCEL_ALTAR_HERO_ACK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // The base part is all that gets written, because the static Write below adds nothing.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_CANCEL_ALTAR_HERO_ACK self = this;
            // The alias only satisfies Read's ref parameter, and Read takes nothing from the
            // packet.
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_CANCEL_ALTAR_HERO_ACK arg)
        {
        }
        public static void Read(Packet packet, ref GSC_CANCEL_ALTAR_HERO_ACK arg)
        {
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// An error reply carrying a short code after the base part. The code is 0 by default and after
    /// Init.
    /// </summary>
    [Serializable]
    public class GSC_CANCEL_ALTAR_HERO_NAK : global::ReaL.Protocol 
    {
        public short m_wErrorCode = 0;
        public static GSC_CANCEL_ALTAR_HERO_NAK CreateInstance()
        {
            // Factory.Init has to come first, or this throws NullReferenceException.
            return (GSC_CANCEL_ALTAR_HERO_NAK)GSC_CANCEL_ALTAR_HERO_NAK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_CANCEL_ALTAR_HERO_NAK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(GSC_CANCEL_ALTAR_HERO_NAK self)
		{
			self.m_wErrorCode = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_CANCEL_ALTAR_HERO_NAK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_CANCEL_ALTAR_HERO_NAK arg)
		{
			// A null arg throws, as nothing checks it.
			this.m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_CANCEL_ALTAR_HERO_NAK arg)
		{
			bool result = true;			
			// Worked case: -3 against -3 keeps true, and -3 against 3 gives false.
			result &= (this.m_wErrorCode == arg.m_wErrorCode);
			return result;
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
                // Registers with its own enum member as the id and keeps the broker's result for
                // Instance().
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_CANCEL_ALTAR_HERO_NAK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_CANCEL_ALTAR_HERO_NAK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_CANCEL_ALTAR_HERO_NAK self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_CANCEL_ALTAR_HERO_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }
        public static void Read(Packet packet, ref GSC_CANCEL_ALTAR_HERO_NAK arg)
        {
            // One short read into the ref target, in the same place Write put it.
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A request carrying a WD_Struct.LongLongList followed by an int. The list's own static Write
    /// and Read decide how it is encoded.
    /// </summary>
    [Serializable]
    public class CGS_HERO_DECOMPOSITION_REQ : global::ReaL.Protocol 
    {
        /// <summary>
        /// The list instance is created once here. Init, CopyFrom and Read work on it through its
        /// own methods rather than replacing the field.
        /// </summary>
        public LongLongList m_kHeros = new WD_Struct.LongLongList();
        /// <summary>
        /// Signed 32-bit. It is 0 by default and reset to 0 by Init.
        /// </summary>
        public int m_nNeedCashPoint = 0;
        public static CGS_HERO_DECOMPOSITION_REQ CreateInstance()
        {
            // Requires Factory.Init beforehand. Otherwise Instance() is null and this throws
            // NullReferenceException.
            return (CGS_HERO_DECOMPOSITION_REQ)CGS_HERO_DECOMPOSITION_REQ.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new CGS_HERO_DECOMPOSITION_REQ();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(CGS_HERO_DECOMPOSITION_REQ self)
		{
			// Clears the list in place instead of assigning a new one, so existing references to
			// m_kHeros stay valid.
			self.m_kHeros.Init();
			// The int is reset after the list, giving the same state a new object has.
			self.m_nNeedCashPoint = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_HERO_DECOMPOSITION_REQ.Factory.Instance();
        }
		
		public void CopyFrom(CGS_HERO_DECOMPOSITION_REQ arg)
		{
			// Copies the contents into this object's own list, so the two messages do not share
			// one list instance.
			this.m_kHeros.CopyFrom(arg.m_kHeros);
			// arg and arg.m_kHeros must be non-null, since both are dereferenced.
			this.m_nNeedCashPoint = arg.m_nNeedCashPoint;
		}
		
		public bool Compare(CGS_HERO_DECOMPOSITION_REQ arg)
		{
			bool result = true;			
			// Equality of the list is left to LongLongList.Compare.
			result &= this.m_kHeros.Compare(arg.m_kHeros);
			// Example: equal lists with cash 10 against 20 make result false, even though the list
			// check passed.
			result &= (this.m_nNeedCashPoint == arg.m_nNeedCashPoint);
			return result;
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
                // Registers under PROTOCOL_CGS_HERO_DECOMPOSITION_REQ, cast to int, and keeps the
                // broker's return value.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_CGS_HERO_DECOMPOSITION_REQ, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ";
            }
            public override ReaL.Protocol Create()
            {
                return new CGS_HERO_DECOMPOSITION_REQ();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // Base part, then the list, then the int.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            CGS_HERO_DECOMPOSITION_REQ self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, CGS_HERO_DECOMPOSITION_REQ arg)
        {
            // The list is serialized before the int. Read must take the list first, or the cash
            // value would be read from list bytes.
            WD_Struct.LongLongList.Write(packet, arg.m_kHeros);
            Protocol.Write(packet, arg.m_nNeedCashPoint);
        }
        public static void Read(Packet packet, ref CGS_HERO_DECOMPOSITION_REQ arg)
        {
            // Fills the existing list through its own Read, in the same order Write used.
            WD_Struct.LongLongList.Read(packet, ref arg.m_kHeros);
            // Read only after the list, so that it starts where the list's bytes end.
            Protocol.Read(packet, ref arg.m_nNeedCashPoint);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// A reply carrying an int followed by a WD_Struct.UserPointInfo block. The block's own static
    /// Write and Read handle its encoding.
    /// </summary>
    [Serializable]
    public class GSC_HERO_DECOMPOSITION_ACK : global::ReaL.Protocol 
    {
        /// <summary>
        /// Signed 32-bit. It is 0 by default and after Init, and it is the first field after the
        /// base part.
        /// </summary>
        public int m_nAddSoul = 0;
        /// <summary>
        /// Like the hero list, this nested struct object is reset, copied and read in place rather
        /// than replaced.
        /// </summary>
        public WD_Struct.UserPointInfo m_kTotalPoint = new WD_Struct.UserPointInfo();
        public static GSC_HERO_DECOMPOSITION_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not stored selfInstance.
            return (GSC_HERO_DECOMPOSITION_ACK)GSC_HERO_DECOMPOSITION_ACK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_HERO_DECOMPOSITION_ACK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		/// <summary>
		/// Zeroes the int and leaves the nested block's reset to UserPointInfo.Init, keeping the
		/// same block instance.
		/// </summary>
		public static void Init(GSC_HERO_DECOMPOSITION_ACK self)
		{
			self.m_nAddSoul = 0;
			self.m_kTotalPoint.Init();
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_HERO_DECOMPOSITION_ACK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_HERO_DECOMPOSITION_ACK arg)
		{
			// The int is assigned directly, and the block is copied through its own CopyFrom. A
			// null arg throws on this line.
			this.m_nAddSoul = arg.m_nAddSoul;
			this.m_kTotalPoint.CopyFrom(arg.m_kTotalPoint);
		}
		
		public bool Compare(GSC_HERO_DECOMPOSITION_ACK arg)
		{
			bool result = true;			
			// The result is false if either part differs. For example, 5 against 5 with differing
			// blocks gives false.
			result &= (this.m_nAddSoul == arg.m_nAddSoul);
			result &= this.m_kTotalPoint.Compare(arg.m_kTotalPoint);
			return result;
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
                // Uses this class's own enum member, cast to int, as the broker id.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_HERO_DECOMPOSITION_ACK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_HERO_DECOMPOSITION_ACK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // Base part, then the int and the point block from the static Write.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_HERO_DECOMPOSITION_ACK self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_HERO_DECOMPOSITION_ACK arg)
        {
            // The soul amount comes first, then the point block. Read mirrors this order.
            Protocol.Write(packet, arg.m_nAddSoul);
            WD_Struct.UserPointInfo.Write(packet, arg.m_kTotalPoint);
        }
        public static void Read(Packet packet, ref GSC_HERO_DECOMPOSITION_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nAddSoul);
            // The block is read through UserPointInfo.Read with the field passed by ref, right
            // after the int.
            WD_Struct.UserPointInfo.Read(packet, ref arg.m_kTotalPoint);
        }
    };
}//namespace WD_ProtocolHero

namespace WD_ProtocolHero
{
    /// <summary>
    /// An error reply with a short code as its only payload after the base part.
    /// </summary>
    [Serializable]
    public class GSC_HERO_DECOMPOSITION_NAK : global::ReaL.Protocol 
    {
        /// <summary>
        /// Signed 16-bit. It is 0 by default and after Init.
        /// </summary>
        public short m_wErrorCode = 0;
        public static GSC_HERO_DECOMPOSITION_NAK CreateInstance()
        {
            // Before Factory.Init, Instance() is null and this throws NullReferenceException.
            return (GSC_HERO_DECOMPOSITION_NAK)GSC_HERO_DECOMPOSITION_NAK.Factory.Instance().getProtocol();
        }
        public override global::ReaL.Protocol Create() 
        {
            System.Console.Write("ProtocolCreate");
            return new GSC_HERO_DECOMPOSITION_NAK();
        }
        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK";
        }
        
		public override void Init()
		{
			Init(this);
		}
		
		public static void Init(GSC_HERO_DECOMPOSITION_NAK self)
		{
			self.m_wErrorCode = 0;
		}
		
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_HERO_DECOMPOSITION_NAK.Factory.Instance();
        }
		
		public void CopyFrom(GSC_HERO_DECOMPOSITION_NAK arg)
		{
			// arg is dereferenced without a check, so null throws NullReferenceException.
			this.m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_HERO_DECOMPOSITION_NAK arg)
		{
			bool result = true;			
			// Example: 9 against 9 keeps result true, and 9 against 10 makes it false.
			result &= (this.m_wErrorCode == arg.m_wErrorCode);
			return result;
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
                // Registers under PROTOCOL_GSC_HERO_DECOMPOSITION_NAK, cast to int, and stores
                // what the broker returns.
                selfInstance = (Factory)(ProtocolBroker.registProtocolFactory("ProtocolHero", (int)PROTOCOL_HERO_PROTOCOL.PROTOCOL_GSC_HERO_DECOMPOSITION_NAK, new Factory()));
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK";
            }
            public override ReaL.Protocol Create()
            {
                return new GSC_HERO_DECOMPOSITION_NAK();
            }
        }
        public override void WritePacket(global::ReaL.Packet packet)
        {
            // The base part goes first, and the code follows from the static Write.
            Protocol.Write(packet, this);
            Write(packet, this);
        }
        public override void ReadPacket(global::ReaL.Packet packet)
        {
            GSC_HERO_DECOMPOSITION_NAK self = this;
            Read(packet, ref self);
        }
        public static void Write(Packet packet, GSC_HERO_DECOMPOSITION_NAK arg)
        {
            // The error code is the only payload after the base part.
            Protocol.Write(packet, arg.m_wErrorCode);
        }
        public static void Read(Packet packet, ref GSC_HERO_DECOMPOSITION_NAK arg)
        {
            // Reads the one short into the ref target, which ReadPacket makes this object.
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }
    };
}//namespace WD_ProtocolHero
