/*
 * Defines serializable hero message classes derived from ReaL.Protocol, each holding a few integer
 * fields and converting them to and from a ReaL Packet in a fixed field order. Every class nests a
 * Factory that registers itself with ProtocolBroker under the group "ProtocolHero" with a
 * per-class index and keeps the returned factory in a static field. CreateInstance and
 * factoryObject both go through that stored factory, so Factory.Init has to run before either is
 * used. Init zeroes the fields, and CopyFrom, Compare and the static Read and Write helpers all
 * cover the same fields.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
[Serializable]
public class CGS_HERO_LEVEUP_REQ : ReaL.Protocol
{
public Int64 m_nHeroIdentity;
public Int32 m_nReqSoul;

/// <summary>
/// Obtains the object through the registered factory's getProtocol rather than through new.
/// selfInstance stays null until Factory.Init runs, so calling this earlier throws
/// NullReferenceException.
/// </summary>
public static CGS_HERO_LEVEUP_REQ CreateInstance() { return (CGS_HERO_LEVEUP_REQ)WD_ProtocolHero.CGS_HERO_LEVEUP_REQ.Factory.Instance().getProtocol(); }

public class Factory : ProtocolFactory
{
public static Int64 count;
public Factory() : base() { }
public static Factory selfInstance = null;
/// <summary>
/// Keeps the value returned by registProtocolFactory, cast back to Factory, and registers at index
/// 0 within "ProtocolHero"; the ACK and NAK classes below use 1 and 2.
/// </summary>
public static void Init() { selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "ProtocolHero", 0, new CGS_HERO_LEVEUP_REQ.Factory() ); }
public static Factory Instance() { return selfInstance; }
public override string repository_id(){ return "WD_ProtocolHero.CGS_HERO_LEVEUP_REQ"; }
public override ReaL.Protocol Create() { return new CGS_HERO_LEVEUP_REQ(); }
}

/// <summary>
/// Unlike Factory.Create, this instance Create writes "ProtocolCreate" to the console before
/// returning a new object.
/// </summary>
public override ReaL.Protocol Create() { System.Console.Write("ProtocolCreate"); return new CGS_HERO_LEVEUP_REQ(); }
public override string repository_id() { return "WD_ProtocolHero.CGS_HERO_LEVEUP_REQ"; }
/// <summary>
/// Resets both fields to zero through the static Init, which leaves the object in the same state as
/// a freshly constructed one.
/// </summary>
public override void Init() { Init(this); }
public static void Init( CGS_HERO_LEVEUP_REQ self )
{
self.m_nHeroIdentity = (Int64)0;
self.m_nReqSoul = (Int32)0;
}

public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

public void CopyFrom( CGS_HERO_LEVEUP_REQ arg )
{
    this.m_nHeroIdentity = arg.m_nHeroIdentity;
    this.m_nReqSoul = arg.m_nReqSoul;
}

/// <summary>
/// Uses &amp;= rather than &amp;&amp;, so every field comparison runs; the result is true only when
/// all fields are equal.
/// </summary>
public bool Compare( CGS_HERO_LEVEUP_REQ arg )
{
    bool result = true;
    result &= this.m_nHeroIdentity == arg.m_nHeroIdentity;
    result &= this.m_nReqSoul == arg.m_nReqSoul;
    return result;
}

/// <summary>
/// Writes the base ReaL.Protocol part first, then this class's own fields through the static Write.
/// </summary>
public override void WritePacket( Packet packet )
{
	ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
	Write( packet, this );
}

public override void ReadPacket( Packet packet )
{
    // Copies this into a local because Read takes its target by ref, and this cannot be passed by
    // ref inside a class.
    CGS_HERO_LEVEUP_REQ self = this;
	Read( packet, ref self );
}

/// <summary>
/// The field order and widths, Int64 then Int32, must match Read below exactly, or every value
/// after the first difference is read from the wrong position.
/// </summary>
public static void Write( Packet packet, CGS_HERO_LEVEUP_REQ arg )
{            ReaL.Protocol.Write(packet, (Int64)arg.m_nHeroIdentity); 
            ReaL.Protocol.Write(packet, (Int32)arg.m_nReqSoul); 
}

public static void Read( Packet packet, ref CGS_HERO_LEVEUP_REQ arg )
{
            ReaL.Protocol.Read(packet, ref arg.m_nHeroIdentity);
            ReaL.Protocol.Read(packet, ref arg.m_nReqSoul);
}



}
}
namespace WD_ProtocolHero
{
[Serializable]
public class GCS_HERO_LEVEUP_ACK : ReaL.Protocol
{
public Int16 m_nHeroLevel;
public Int32 m_nHeroSoul;
public Int32 m_nTotalSoul;

public static GCS_HERO_LEVEUP_ACK CreateInstance() { return (GCS_HERO_LEVEUP_ACK)WD_ProtocolHero.GCS_HERO_LEVEUP_ACK.Factory.Instance().getProtocol(); }

public class Factory : ProtocolFactory
{
public static Int64 count;
public Factory() : base() { }
public static Factory selfInstance = null;
/// <summary>
/// Registers at index 1 in "ProtocolHero"; the repository_id here keeps the GCS prefix that
/// ProtocolParse matches.
/// </summary>
public static void Init() { selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "ProtocolHero", 1, new GCS_HERO_LEVEUP_ACK.Factory() ); }
public static Factory Instance() { return selfInstance; }
public override string repository_id(){ return "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK"; }
public override ReaL.Protocol Create() { return new GCS_HERO_LEVEUP_ACK(); }
}

public override ReaL.Protocol Create() { System.Console.Write("ProtocolCreate"); return new GCS_HERO_LEVEUP_ACK(); }
public override string repository_id() { return "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK"; }
public override void Init() { Init(this); }
public static void Init( GCS_HERO_LEVEUP_ACK self )
{
self.m_nHeroLevel = (Int16)0;
self.m_nHeroSoul = (Int32)0;
self.m_nTotalSoul = (Int32)0;
}

public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

public void CopyFrom( GCS_HERO_LEVEUP_ACK arg )
{
    this.m_nHeroLevel = arg.m_nHeroLevel;
    this.m_nHeroSoul = arg.m_nHeroSoul;
    this.m_nTotalSoul = arg.m_nTotalSoul;
}

public bool Compare( GCS_HERO_LEVEUP_ACK arg )
{
    bool result = true;
    result &= this.m_nHeroLevel == arg.m_nHeroLevel;
    result &= this.m_nHeroSoul == arg.m_nHeroSoul;
    result &= this.m_nTotalSoul == arg.m_nTotalSoul;
    return result;
}

public override void WritePacket( Packet packet )
{
	ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
	Write( packet, this );
}

public override void ReadPacket( Packet packet )
{
    GCS_HERO_LEVEUP_ACK self = this;
	Read( packet, ref self );
}

/// <summary>
/// Writes an Int16 level followed by two Int32 values, and Read must take the same three values in
/// the same order.
/// </summary>
public static void Write( Packet packet, GCS_HERO_LEVEUP_ACK arg )
{            ReaL.Protocol.Write(packet, (Int16)arg.m_nHeroLevel); 
            ReaL.Protocol.Write(packet, (Int32)arg.m_nHeroSoul); 
            ReaL.Protocol.Write(packet, (Int32)arg.m_nTotalSoul); 
}

public static void Read( Packet packet, ref GCS_HERO_LEVEUP_ACK arg )
{
            ReaL.Protocol.Read(packet, ref arg.m_nHeroLevel);
            ReaL.Protocol.Read(packet, ref arg.m_nHeroSoul);
            ReaL.Protocol.Read(packet, ref arg.m_nTotalSoul);
}



}
}
namespace WD_ProtocolHero
{
[Serializable]
public class GCS_HERO_LEVEUP_NAK : ReaL.Protocol
{
public Int16 m_wErrorCode;

public static GCS_HERO_LEVEUP_NAK CreateInstance() { return (GCS_HERO_LEVEUP_NAK)WD_ProtocolHero.GCS_HERO_LEVEUP_NAK.Factory.Instance().getProtocol(); }

public class Factory : ProtocolFactory
{
public static Int64 count;
public Factory() : base() { }
public static Factory selfInstance = null;
/// <summary>
/// Index 2 completes the level-up triple of indices 0, 1 and 2.
/// </summary>
public static void Init() { selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "ProtocolHero", 2, new GCS_HERO_LEVEUP_NAK.Factory() ); }
public static Factory Instance() { return selfInstance; }
public override string repository_id(){ return "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK"; }
public override ReaL.Protocol Create() { return new GCS_HERO_LEVEUP_NAK(); }
}

public override ReaL.Protocol Create() { System.Console.Write("ProtocolCreate"); return new GCS_HERO_LEVEUP_NAK(); }
public override string repository_id() { return "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK"; }
public override void Init() { Init(this); }
public static void Init( GCS_HERO_LEVEUP_NAK self )
{
self.m_wErrorCode = (Int16)0;
}

public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

public void CopyFrom( GCS_HERO_LEVEUP_NAK arg )
{
    this.m_wErrorCode = arg.m_wErrorCode;
}

public bool Compare( GCS_HERO_LEVEUP_NAK arg )
{
    bool result = true;
    result &= this.m_wErrorCode == arg.m_wErrorCode;
    return result;
}

public override void WritePacket( Packet packet )
{
	ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
	Write( packet, this );
}

public override void ReadPacket( Packet packet )
{
    GCS_HERO_LEVEUP_NAK self = this;
	Read( packet, ref self );
}

/// <summary>
/// Only the Int16 error code follows the base protocol part that WritePacket writes first.
/// </summary>
public static void Write( Packet packet, GCS_HERO_LEVEUP_NAK arg )
{            ReaL.Protocol.Write(packet, (Int16)arg.m_wErrorCode); 
}

public static void Read( Packet packet, ref GCS_HERO_LEVEUP_NAK arg )
{
            ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
}



}
}
