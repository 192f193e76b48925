/*
 * Declares nine ReaL.Protocol message classes for the "ProtocolHero" group, each carrying a small
 * fixed payload of longs, a short or nested WD_Struct objects. Each class pairs Init (zeroes the
 * scalars and resets nested objects), CopyFrom, Compare, and static Write/Read that move the
 * payload to and from a ReaL.Packet in one fixed field order. WritePacket emits the base part and
 * then the payload, while ReadPacket fills only the payload. Each nested Factory registers with
 * ReaL.ProtocolBroker under "ProtocolHero" with its own number, 33 through 41 in declaration
 * order, and caches the result in a static field. CreateInstance and factoryObject read that
 * cache, so Factory.Init must run first.
 */
namespace WD_ProtocolHero
{
	// ŠÔŒü@‰Šú—LŽÒŽæ“¾
	[global::System.Serializable]
	public class CGS_REGISTER_KEEPER_REQ : ReaL.Protocol
	{
		/// <summary>
		/// Write and Read handle both longs in declaration order, BDBaseIndex first. A new field
		/// has to be added to Init, CopyFrom, Compare, Write and Read together, or the two ends
		/// fall out of step.
		/// </summary>
		public long	m_nBDBaseIndex;	// ‰ïŽÐ‚Ì“oò•¨ƒCƒ“ƒfƒbƒNƒX
		public long	m_nHeroIdentity;	// •R–¤‰ÂŽ‚Ã‚¯‰\ŽÒID

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  CGS_REGISTER_KEEPER_REQ () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static CGS_REGISTER_KEEPER_REQ CreateInstance()
		{
			// Asks the factory cached by Factory.Init for an object and casts it to this type;
			// before Factory.Init runs, Instance() is null and this line throws
			// NullReferenceException.
			return ( CGS_REGISTER_KEEPER_REQ )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			// Instance-level creation prints a console marker, then returns a new object with
			// default fields; nothing from this instance is copied into it.
			global::System.Console.Write("ProtocolCreate");
		    return new CGS_REGISTER_KEEPER_REQ();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			// Factory.repository_id returns the same text, and string-switch dispatch like
			// ProtocolLogin_Parser's matches it exactly, so both copies must change together.
			return "WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			// Routes to the static overload, so the instance and static entry points reset the
			// same fields.
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( CGS_REGISTER_KEEPER_REQ self )
		{
			// Only the two payload longs are reset; the base ReaL.Protocol part is left as it is.
			self.m_nBDBaseIndex = (long)0;
			self.m_nHeroIdentity = (long)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			// Returns the cached static factory: null before Factory.Init, and the same object for
			// every message of this type afterwards.
			return CGS_REGISTER_KEEPER_REQ.Factory.Instance();
		}

		public void CopyFrom( CGS_REGISTER_KEEPER_REQ arg )
		{
			// A null arg throws NullReferenceException on the first read, before any field of this
			// message changes.
			m_nBDBaseIndex = arg.m_nBDBaseIndex;
			m_nHeroIdentity = arg.m_nHeroIdentity;
		}
		
		public bool Compare( CGS_REGISTER_KEEPER_REQ arg )
		{
			bool bResult = true;
			// &= evaluates every comparison without short-circuiting, and all must hold for true.
			// For example, equal BDBaseIndex but different HeroIdentity gives true & false =
			// false.
			bResult &= m_nBDBaseIndex == (long)arg.m_nBDBaseIndex;
			bResult &= m_nHeroIdentity == (long)arg.m_nHeroIdentity;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			// Base part first, then the payload in the order the static Write emits it.
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			CGS_REGISTER_KEEPER_REQ.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			// Read wants its target by ref, and `this` cannot be passed by ref in a class, so a
			// local copy of the reference is used; the field reads still land in this object. No
			// base part is read here, unlike WritePacket.
			CGS_REGISTER_KEEPER_REQ self = this;
			CGS_REGISTER_KEEPER_REQ.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, CGS_REGISTER_KEEPER_REQ arg )
		{
			// BDBaseIndex then HeroIdentity. Read consumes the same order, and swapping lines on
			// only one side would exchange the two values without any error.
			ReaL.Protocol.Write( packet, arg.m_nBDBaseIndex );
			ReaL.Protocol.Write( packet, arg.m_nHeroIdentity );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref CGS_REGISTER_KEEPER_REQ arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nBDBaseIndex );
			ReaL.Protocol.Read( packet, ref arg.m_nHeroIdentity );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static CGS_REGISTER_KEEPER_REQ.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Registers a new Factory with the broker under "ProtocolHero", number 33, and
				// caches what comes back. A non-Factory result would throw InvalidCastException,
				// and a second call overwrites the cache.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 33, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				// No lazy creation: this stays null until Init has run.
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				// Same result as the message's own Create, without the console marker.
				return new CGS_REGISTER_KEEPER_REQ();
			}
		}
	}
	// •½Œû@‰Šú—LŽÒŽæ“¾¬Œ÷
	[global::System.Serializable]
	public class GSC_REGISTER_KEEPER_ACK : ReaL.Protocol
	{
		public long	m_nBDBaseIndex;	// ‰ïŽÐ‚Ì“oò•¨ƒCƒ“ƒfƒbƒNƒX
		public long	m_nRegisterHeroIdentity;	// ‰Šú—LŽÒŽæ“¾‚µ‚½Šè‚µ—LƒnƒCƒ‰ƒCƒgID
		public long	m_nDeleteHeroIdentity;	// íœ‚³‚ê‚½•R–¤ƒnƒCƒ‰ƒCƒgID
		/// <summary>
		/// Allocated with the message, so Init, CopyFrom, Compare and Write use it without null
		/// checks. HeroInfo.Read receives the field by ref and is able to assign a different object
		/// to it.
		/// </summary>
		public WD_Struct.HeroInfo m_KeeperInfo = new WD_Struct.HeroInfo();

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_REGISTER_KEEPER_ACK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_REGISTER_KEEPER_ACK CreateInstance()
		{
			// Depends on this type's Factory.Init, registered as number 34, in the same way as the
			// request above.
			return ( GSC_REGISTER_KEEPER_ACK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_REGISTER_KEEPER_ACK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_REGISTER_KEEPER_ACK self )
		{
			self.m_nBDBaseIndex = (long)0;
			self.m_nRegisterHeroIdentity = (long)0;
			self.m_nDeleteHeroIdentity = (long)0;
			// The nested info is reset through its own Init; the field keeps the same reference.
			self.m_KeeperInfo.Init();
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_REGISTER_KEEPER_ACK.Factory.Instance();
		}

		public void CopyFrom( GSC_REGISTER_KEEPER_ACK arg )
		{
			m_nBDBaseIndex = arg.m_nBDBaseIndex;
			m_nRegisterHeroIdentity = arg.m_nRegisterHeroIdentity;
			m_nDeleteHeroIdentity = arg.m_nDeleteHeroIdentity;
			// arg's HeroInfo reference is not taken over; its contents are passed to CopyFrom on
			// this message's own HeroInfo.
			this.m_KeeperInfo.CopyFrom((WD_Struct.HeroInfo)arg.m_KeeperInfo);
		}
		
		public bool Compare( GSC_REGISTER_KEEPER_ACK arg )
		{
			bool bResult = true;
			bResult &= m_nBDBaseIndex == (long)arg.m_nBDBaseIndex;
			bResult &= m_nRegisterHeroIdentity == (long)arg.m_nRegisterHeroIdentity;
			bResult &= m_nDeleteHeroIdentity == (long)arg.m_nDeleteHeroIdentity;
			// The nested Compare still runs after a mismatch in a long, because &= never
			// short-circuits.
			bResult &= this.m_KeeperInfo.Compare((WD_Struct.HeroInfo)arg.m_KeeperInfo);
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			GSC_REGISTER_KEEPER_ACK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_REGISTER_KEEPER_ACK self = this;
			// Same by-ref local as the other messages; after Read, m_KeeperInfo holds whatever
			// HeroInfo.Read leaves in the field.
			GSC_REGISTER_KEEPER_ACK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_REGISTER_KEEPER_ACK arg )
		{
			// Three longs and the keeper info in this fixed order; the reader must consume exactly the same.
			ReaL.Protocol.Write( packet, arg.m_nBDBaseIndex );
			ReaL.Protocol.Write( packet, arg.m_nRegisterHeroIdentity );
			ReaL.Protocol.Write( packet, arg.m_nDeleteHeroIdentity );
			WD_Struct.HeroInfo.Write(packet, (WD_Struct.HeroInfo)arg.m_KeeperInfo);
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_REGISTER_KEEPER_ACK arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nBDBaseIndex );
			ReaL.Protocol.Read( packet, ref arg.m_nRegisterHeroIdentity );
			ReaL.Protocol.Read( packet, ref arg.m_nDeleteHeroIdentity );
			// Mirrors Write: three longs, then the keeper info by ref, so HeroInfo.Read can fill
			// it or replace it.
			WD_Struct.HeroInfo.Read(packet, ref arg.m_KeeperInfo);
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_REGISTER_KEEPER_ACK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 34, next after the keeper request's 33.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 34, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new GSC_REGISTER_KEEPER_ACK();
			}
		}
	}
	// ŽÐ•s@‰Šú—LŽÒŽæ“¾¸”s
	[global::System.Serializable]
	public class GSC_REGISTER_KEEPER_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Write and Read pass this field straight to ReaL.Protocol, whose overload is chosen by
		/// the field's type, so changing short here changes what both ends send and expect.
		/// </summary>
		public short	m_wErrorCode;	// ƒGƒ‰[R[ƒh

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_REGISTER_KEEPER_NAK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_REGISTER_KEEPER_NAK CreateInstance()
		{
			// Uses the factory cached by Factory.Init for number 35; it is null until then.
			return ( GSC_REGISTER_KEEPER_NAK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_REGISTER_KEEPER_NAK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_REGISTER_KEEPER_NAK self )
		{
			self.m_wErrorCode = (short)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_REGISTER_KEEPER_NAK.Factory.Instance();
		}

		public void CopyFrom( GSC_REGISTER_KEEPER_NAK arg )
		{
			// Copies the one short; a null arg throws NullReferenceException.
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare( GSC_REGISTER_KEEPER_NAK arg )
		{
			bool bResult = true;
			// With one field, the result is simply whether the two error codes are equal.
			bResult &= m_wErrorCode == (short)arg.m_wErrorCode;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			GSC_REGISTER_KEEPER_NAK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_REGISTER_KEEPER_NAK self = this;
			GSC_REGISTER_KEEPER_NAK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_REGISTER_KEEPER_NAK arg )
		{
			// After the base part, the packet holds only this one short.
			ReaL.Protocol.Write( packet, arg.m_wErrorCode );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_REGISTER_KEEPER_NAK arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_REGISTER_KEEPER_NAK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 35 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 35, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new GSC_REGISTER_KEEPER_NAK();
			}
		}
	}
	// ‰Šú—LŽÒŽæ“¾Ä‹‹‚à
	[global::System.Serializable]
	public class CGS_CANCEL_KEEPER_REQ : ReaL.Protocol
	{
		/// <summary>
		/// Sole payload: Init zeroes it, and Write and Read carry it as one long.
		/// </summary>
		public long	m_nHeroIdentity;	// •R–¤‰ÂŽ‚Ã‚¯‰\ŽÒID

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  CGS_CANCEL_KEEPER_REQ () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static CGS_CANCEL_KEEPER_REQ CreateInstance()
		{
			// Throws NullReferenceException if called before Factory.Init has stored number 36's
			// factory.
			return ( CGS_CANCEL_KEEPER_REQ )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new CGS_CANCEL_KEEPER_REQ();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( CGS_CANCEL_KEEPER_REQ self )
		{
			self.m_nHeroIdentity = (long)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_CANCEL_KEEPER_REQ.Factory.Instance();
		}

		public void CopyFrom( CGS_CANCEL_KEEPER_REQ arg )
		{
			// Single-field copy; a null arg throws before anything changes.
			m_nHeroIdentity = arg.m_nHeroIdentity;
		}
		
		public bool Compare( CGS_CANCEL_KEEPER_REQ arg )
		{
			bool bResult = true;
			bResult &= m_nHeroIdentity == (long)arg.m_nHeroIdentity;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			CGS_CANCEL_KEEPER_REQ.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			CGS_CANCEL_KEEPER_REQ self = this;
			// Fills m_nHeroIdentity of this object through the by-ref local.
			CGS_CANCEL_KEEPER_REQ.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, CGS_CANCEL_KEEPER_REQ arg )
		{
			ReaL.Protocol.Write( packet, arg.m_nHeroIdentity );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref CGS_CANCEL_KEEPER_REQ arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nHeroIdentity );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static CGS_CANCEL_KEEPER_REQ.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 36 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 36, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new CGS_CANCEL_KEEPER_REQ();
			}
		}
	}
	// ‰Šú—LŽÒŽæ“¾¬Œ÷i•¡”j
	[global::System.Serializable]
	public class GSC_CANCEL_KEEPER_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Serialized before m_KeeperInfo and read back in that order.
		/// </summary>
		public long m_nBDBaseIndex;
		public WD_Struct.HeroInfo m_KeeperInfo = new WD_Struct.HeroInfo();

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_CANCEL_KEEPER_ACK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_CANCEL_KEEPER_ACK CreateInstance()
		{
			// Relies on Factory.Init having stored number 37's factory; otherwise this throws
			// NullReferenceException.
			return ( GSC_CANCEL_KEEPER_ACK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_CANCEL_KEEPER_ACK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_CANCEL_KEEPER_ACK self )
		{
			// The int literal 0 converts implicitly to long; the nested info is reset in place
			// through its own Init.
			self.m_nBDBaseIndex = 0;
			self.m_KeeperInfo.Init();
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_CANCEL_KEEPER_ACK.Factory.Instance();
		}

		public void CopyFrom( GSC_CANCEL_KEEPER_ACK arg )
		{
			this.m_nBDBaseIndex = arg.m_nBDBaseIndex;
			// Copies the long, then hands arg's keeper info to CopyFrom on this message's own
			// HeroInfo instead of sharing arg's object.
			this.m_KeeperInfo.CopyFrom((WD_Struct.HeroInfo)arg.m_KeeperInfo);
		}
		
		public bool Compare( GSC_CANCEL_KEEPER_ACK arg )
		{
			bool bResult = true;
			bResult &= this.m_nBDBaseIndex == arg.m_nBDBaseIndex;
			// Both checks always run; the result is true only if the long and the nested Compare
			// both match.
			bResult &= this.m_KeeperInfo.Compare((WD_Struct.HeroInfo)arg.m_KeeperInfo);
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			GSC_CANCEL_KEEPER_ACK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_CANCEL_KEEPER_ACK self = this;
			GSC_CANCEL_KEEPER_ACK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_CANCEL_KEEPER_ACK arg )
		{
			// Order on the wire: the long, then the HeroInfo payload. Read must take them in the
			// same sequence.
			ReaL.Protocol.Write(packet, arg.m_nBDBaseIndex);
			WD_Struct.HeroInfo.Write(packet, (WD_Struct.HeroInfo)arg.m_KeeperInfo);
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_CANCEL_KEEPER_ACK arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nBDBaseIndex);
			// By ref, so HeroInfo.Read can fill or replace this message's keeper info.
			WD_Struct.HeroInfo.Read(packet, ref arg.m_KeeperInfo);
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_CANCEL_KEEPER_ACK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 37 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 37, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				// Same text as the message's own repository_id.
				return "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new GSC_CANCEL_KEEPER_ACK();
			}
		}
	}
	// ‰Šú—LŽÒŽæ“¾ŽÐ”s
	[global::System.Serializable]
	public class GSC_CANCEL_KEEPER_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Laid out like GSC_REGISTER_KEEPER_NAK and GSC_HERO_RECOVERY_NAK: one short is the whole
		/// payload.
		/// </summary>
		public short	m_wErrorCode;	// ƒGƒ‰[R[ƒh

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_CANCEL_KEEPER_NAK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_CANCEL_KEEPER_NAK CreateInstance()
		{
			// Needs number 38's factory to be registered first; otherwise Instance() is null.
			return ( GSC_CANCEL_KEEPER_NAK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_CANCEL_KEEPER_NAK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_CANCEL_KEEPER_NAK self )
		{
			self.m_wErrorCode = (short)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_CANCEL_KEEPER_NAK.Factory.Instance();
		}

		public void CopyFrom( GSC_CANCEL_KEEPER_NAK arg )
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare( GSC_CANCEL_KEEPER_NAK arg )
		{
			bool bResult = true;
			// True only when the two shorts are equal.
			bResult &= m_wErrorCode == (short)arg.m_wErrorCode;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			GSC_CANCEL_KEEPER_NAK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_CANCEL_KEEPER_NAK self = this;
			// Reads the short into this object through the by-ref local; no base part is read.
			GSC_CANCEL_KEEPER_NAK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_CANCEL_KEEPER_NAK arg )
		{
			ReaL.Protocol.Write( packet, arg.m_wErrorCode );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_CANCEL_KEEPER_NAK arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_CANCEL_KEEPER_NAK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 38 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 38, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new GSC_CANCEL_KEEPER_NAK();
			}
		}
	}
	// •R–¤‰ÂŽÀ‘•
	[global::System.Serializable]
	public class CGS_HERO_RECOVERY_REQ : ReaL.Protocol
	{
		/// <summary>
		/// Sole payload, one long; Init resets it to 0.
		/// </summary>
		public long	m_nHeroIdentity;	// ” PâŽ“oŒ^‚ÌID

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  CGS_HERO_RECOVERY_REQ () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static CGS_HERO_RECOVERY_REQ CreateInstance()
		{
			// Relies on Factory.Init having registered number 39.
			return ( CGS_HERO_RECOVERY_REQ )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new CGS_HERO_RECOVERY_REQ();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_HERO_RECOVERY_REQ";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( CGS_HERO_RECOVERY_REQ self )
		{
			self.m_nHeroIdentity = (long)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_HERO_RECOVERY_REQ.Factory.Instance();
		}

		public void CopyFrom( CGS_HERO_RECOVERY_REQ arg )
		{
			// A null arg throws before the field is changed.
			m_nHeroIdentity = arg.m_nHeroIdentity;
		}
		
		public bool Compare( CGS_HERO_RECOVERY_REQ arg )
		{
			bool bResult = true;
			bResult &= m_nHeroIdentity == (long)arg.m_nHeroIdentity;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			// Base part, then the one long from the static Write.
			CGS_HERO_RECOVERY_REQ.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			CGS_HERO_RECOVERY_REQ self = this;
			CGS_HERO_RECOVERY_REQ.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, CGS_HERO_RECOVERY_REQ arg )
		{
			ReaL.Protocol.Write( packet, arg.m_nHeroIdentity );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref CGS_HERO_RECOVERY_REQ arg)
		{
			// Must stay in step with Write above: one long, nothing else.
			ReaL.Protocol.Read( packet, ref arg.m_nHeroIdentity );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static CGS_HERO_RECOVERY_REQ.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 39 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 39, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.CGS_HERO_RECOVERY_REQ";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new CGS_HERO_RECOVERY_REQ();
			}
		}
	}
	// •R–¤‰ÂŽÀ‘•¬Œ÷
	[global::System.Serializable]
	public class GSC_HERO_RECOVERY_ACK : ReaL.Protocol
	{
		/// <summary>
		/// The entire payload is this nested object, allocated with the message so Init, CopyFrom,
		/// Compare and Write can call into it without null checks.
		/// </summary>
		public WD_Struct.UserPointInfo	m_kUserPoint = new WD_Struct.UserPointInfo();	// ŽæŽC‚Ås‚Á‚½ƒ|ƒCƒ“ƒg‘‚Ì‘S•”

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_HERO_RECOVERY_ACK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_HERO_RECOVERY_ACK CreateInstance()
		{
			// Uses number 40's cached factory, which is null before its Factory.Init runs.
			return ( GSC_HERO_RECOVERY_ACK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_HERO_RECOVERY_ACK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_HERO_RECOVERY_ACK self )
		{
			// There are no scalar fields here, so resetting means calling the nested object's own
			// Init.
			self.m_kUserPoint.Init();
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_HERO_RECOVERY_ACK.Factory.Instance();
		}

		public void CopyFrom( GSC_HERO_RECOVERY_ACK arg )
		{
			// Hands arg's point info to CopyFrom on this message's own object; a null arg throws
			// NullReferenceException.
			m_kUserPoint.CopyFrom( arg.m_kUserPoint );
		}
		
		public bool Compare( GSC_HERO_RECOVERY_ACK arg )
		{
			bool bResult = true;
			// The result is exactly the nested Compare's result.
			bResult &= m_kUserPoint.Compare( arg.m_kUserPoint );
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			// Base part, then the nested point info from the static Write.
			GSC_HERO_RECOVERY_ACK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_HERO_RECOVERY_ACK self = this;
			GSC_HERO_RECOVERY_ACK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_HERO_RECOVERY_ACK arg )
		{
			// The nested object alone forms the payload after the base part.
			WD_Struct.UserPointInfo.Write( packet, arg.m_kUserPoint );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_HERO_RECOVERY_ACK arg)
		{
			// By ref, so UserPointInfo.Read can fill the existing object or assign a new one to
			// the field.
			WD_Struct.UserPointInfo.Read( packet, ref arg.m_kUserPoint );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_HERO_RECOVERY_ACK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 40 under "ProtocolHero".
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 40, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				// Matches the instance-level repository_id; the two strings must stay identical.
				return "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new GSC_HERO_RECOVERY_ACK();
			}
		}
	}
	// •R–¤‰ÂŽÀ‘•Ž¸”s
	[global::System.Serializable]
	public class GSC_HERO_RECOVERY_NAK : ReaL.Protocol
	{
		/// <summary>
		/// One short is the whole payload; Init resets it to 0.
		/// </summary>
		public short	m_wErrorCode;	// ƒGƒ‰[R[ƒh

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  GSC_HERO_RECOVERY_NAK () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static GSC_HERO_RECOVERY_NAK CreateInstance()
		{
			// Needs number 41's factory cached by Factory.Init; before that, Instance() is null.
			return ( GSC_HERO_RECOVERY_NAK )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new GSC_HERO_RECOVERY_NAK();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( GSC_HERO_RECOVERY_NAK self )
		{
			self.m_wErrorCode = (short)0;
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_HERO_RECOVERY_NAK.Factory.Instance();
		}

		public void CopyFrom( GSC_HERO_RECOVERY_NAK arg )
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare( GSC_HERO_RECOVERY_NAK arg )
		{
			bool bResult = true;
			// True only when both error codes are equal.
			bResult &= m_wErrorCode == (short)arg.m_wErrorCode;
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			// Base part, then the single short.
			GSC_HERO_RECOVERY_NAK.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			GSC_HERO_RECOVERY_NAK self = this;
			// Same by-ref local pattern; the short lands in this object.
			GSC_HERO_RECOVERY_NAK.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static new void Write( ReaL.Packet packet, GSC_HERO_RECOVERY_NAK arg )
		{
			ReaL.Protocol.Write( packet, arg.m_wErrorCode );
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public new static void Read(ReaL.Packet packet, ref GSC_HERO_RECOVERY_NAK arg)
		{
			// Reads only the short and nothing for the base part.
			ReaL.Protocol.Read( packet, ref arg.m_wErrorCode );
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static GSC_HERO_RECOVERY_NAK.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 41, the last in the consecutive run 33 to 41 in this namespace.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolHero", 41, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				// Returns a fresh message without the console marker printed by the instance-level
				// Create.
				return new GSC_HERO_RECOVERY_NAK();
			}
		}
	}
}
