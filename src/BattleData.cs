/*
 * Defines the turn events exchanged during a battle, one subclass per kind. Each subclass reports
 * its kind through GetEventType. Its ToByteArray writes a one-byte type tag and then its fields
 * into a TurnDataArray, and hands the result to an IDL.ByteList. Deserialize starts at the first
 * field, so the tag must already have been read by whoever picked the subclass. Within each class,
 * the order and types of the fields in Write and Read must match exactly, or every field after a
 * mismatch is read from the wrong bytes.
 */
using UnityEngine;
using System;

using GameCore;
using IDL;


// 턴 이벤트 베이스 클래스
public class TurnEventBase
{
    /// <summary>
    /// The base reports None; each subclass returns its own EventType field.
    /// </summary>
    public virtual TurnEventType GetEventType() { return TurnEventType.None; }

    /// <summary>
    /// The base writes nothing, so an event that does not override this adds no bytes, not even a
    /// tag.
    /// </summary>
    public virtual void ToByteArray(ref IDL.ByteList kList) { }

    /// <summary>
    /// The base reads nothing and leaves the stream position unchanged.
    /// </summary>
    public virtual void Deserialize(TurnDataArray kArray) { }
}

// 유닛 생성후 어떤 유닛인지 클라이언트로 알려주는 패킷
public class TurnEvent_Generation : TurnEventBase
{
    /// <summary>
    /// GetEventType returns this field, but ToByteArray writes the constant tag. Reassigning the
    /// field changes only what GetEventType reports.
    /// </summary>
    public TurnEventType EventType = TurnEventType.UnitGeneration;
    public int UnitIndex;
    public byte UnitLevel;
    public Vector3 Position;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        // The tag is cast to Byte, so it always takes one byte on the wire.
        kArray.Write((Byte)TurnEventType.UnitGeneration);
        kArray.Write(UnitIndex);
        kArray.Write(UnitLevel);
        kArray.Write(Position);

        // Only after every field has been written are the assembled bytes passed to the caller's
        // list.
        kArray.ToByteList(ref kList);
    }
    /// <summary>
    /// Reads in the same order the fields were written: index, level, position.
    /// </summary>
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out UnitIndex);
        kArray.Read(out UnitLevel);
        kArray.Read(out Position);
    }
}

// 수비병사 생성 패킷
public class TurnEvent_UseDefenceSkill : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UseDefenceSkill;

    public int HeroIndex;		// 소환할 건물의 인덱스
    public int SkillIndex;		// 그건물이 갖고 있는 소환스킬의 인덱스
    public Vector3 Position;	// 소환위치

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        // The tag is followed by the hero index, the skill index and the position, in that order.
        kArray.Write((Byte)TurnEventType.UseDefenceSkill);
        kArray.Write(HeroIndex);
        kArray.Write(SkillIndex);
        kArray.Write(Position);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        // The order must stay hero index, skill index, position to mirror ToByteArray.
        kArray.Read(out HeroIndex);
        kArray.Read(out SkillIndex);
        kArray.Read(out Position);
    }
}


/// <summary>
/// Carries a unit key, a skill position, a move position, a skill index and a direction, serialized
/// in that order.
/// </summary>
public class TurnEvent_UnitMove : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UnitMove;

    public long UniqueKey;
    public Vector3 SkillPosition;
    public Vector3 MovePosition;
    public int SkillIndex;
    public Vector3 Direction;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.UnitMove);
        // The key is a long, so the long overloads of Write and Read are used here.
        kArray.Write(UniqueKey);
        kArray.Write(SkillPosition);
        kArray.Write(MovePosition);
        kArray.Write(SkillIndex);
        kArray.Write(Direction);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        // Reads the two Vector3 values, then the int, then the final Vector3, exactly as written.
        kArray.Read(out UniqueKey);
        kArray.Read(out SkillPosition);
        kArray.Read(out MovePosition);
        kArray.Read(out SkillIndex);
        kArray.Read(out Direction);
    }
}

// 유닛 공격 패킷
public class TurnEvent_UnitAttack : TurnEventBase
{
    /// <summary>
    /// Identifies both the acting unit and its target by long keys.
    /// </summary>
    public TurnEventType EventType = TurnEventType.UnitAttack;

    public long UniqueKey;
    public long EnemyKey;
    public int SkillIndex;
    public Vector3 Position;
    public Vector3 Direction;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.UnitAttack);
        // The attacker key goes first and the enemy key second; swapping them would swap the roles
        // on the reading side.
        kArray.Write(UniqueKey);
        kArray.Write(EnemyKey);
        kArray.Write(SkillIndex);
        kArray.Write(Position);
        kArray.Write(Direction);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out UniqueKey);
        kArray.Read(out EnemyKey);
        kArray.Read(out SkillIndex);
        kArray.Read(out Position);
        kArray.Read(out Direction);
    }
}

// 유닛 액티브 스킬 사용 패킷
public class TurnEvent_UseSkill : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UnitUseSkill;

    /// <summary>
    /// This key is an int, unlike the long keys of the move and attack events, so it takes the int
    /// overloads.
    /// </summary>
    public int UniqueKey;
    /// <summary>
    /// Because this is a short, it is written and read with the short overloads.
    /// </summary>
    public short SkillSlotNum;		// 사용할 스킬 슬롯 번호

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.UnitUseSkill);
        // The int key is followed by the short slot number.
        kArray.Write(UniqueKey);
        kArray.Write(SkillSlotNum);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out UniqueKey);
        kArray.Read(out SkillSlotNum);
    }
}

// 유닛 오토모드 변경 패킷
public class TurnEvent_ChangeAutoMode : TurnEventBase
{
    /// <summary>
    /// Carries a team and an on/off flag, both packed into single bytes.
    /// </summary>
    public TurnEventType EventType = TurnEventType.HeroAutoMode;

    public TeamType Team;
    public bool IsAutoMode;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.HeroAutoMode);
        // Attacker is sent as 1 and any other team as 0.
        kArray.Write((Byte)(Team == TeamType.Attacker ? 1 : 0));
        // The flag is sent as a byte of 1 or 0, not through the bool overload.
        kArray.Write((Byte)(IsAutoMode ? 1 : 0));

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        byte btmp;
        kArray.Read(out btmp);
        // Only 1 maps back to Attacker; every other byte becomes Defender. Any team other than
        // Attacker therefore arrives as Defender.
        Team = (btmp == 1 ? TeamType.Attacker : TeamType.Defender);

        kArray.Read(out btmp);
        // Any byte other than 1 reads as false.
        IsAutoMode = (btmp == 1 ? true : false);
    }
}


// 이모티콘 패킷
public class TurnEvent_UseEmoticon : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UseEmoticon;

    public TeamType Team;
    public int EmoticonIndex;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.UseEmoticon);
        // The team uses the same 1/0 byte encoding as the auto-mode event.
        kArray.Write((Byte)(Team == TeamType.Attacker ? 1 : 0));
        kArray.Write(EmoticonIndex);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        byte btmp;
        kArray.Read(out btmp);
        // Decodes the team as in the auto-mode event: 1 gives Attacker, anything else Defender.
        Team = (btmp == 1 ? TeamType.Attacker : TeamType.Defender);

        // The emoticon index follows the team byte as an int.
        kArray.Read(out EmoticonIndex);
    }
}


// 유닛 유저 컨트롤 패킷
public class TurnEvent_UserControlMode : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UserControl;

    public long UniqueKey;
    public bool IsUserControlMode;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        // This event's tag is UserControl.
        kArray.Write((Byte)TurnEventType.UserControl);
        kArray.Write(UniqueKey);
        // The bool goes through Write's bool overload, so Read must use the bool overload too.
        kArray.Write(IsUserControlMode);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out UniqueKey);
        kArray.Read(out IsUserControlMode);
    }
}

// 호위 지역 설정 패킷
public class TurnEvent_SecurityArea : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.SetSecurityArea;

    public long UniqueKey;
    /// <summary>
    /// This flag is sent between the key and the position.
    /// </summary>
    public bool Set;
    public Vector3 Position;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.SetSecurityArea);
        kArray.Write(UniqueKey);
        // Written through the bool overload, matching the Read of Set below.
        kArray.Write(Set);
        kArray.Write(Position);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out UniqueKey);
        kArray.Read(out Set);
        kArray.Read(out Position);
    }
}

public class TurnEvent_UseBalloon : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.UseBalloon;

    /// <summary>
    /// Both this and UnitCount are single bytes on the wire, which limits them to 0 through 255.
    /// </summary>
    public byte BalloonNumber;
    public byte UnitCount;	// length
    public int UnitIndex;		// 유닛 타입
    public byte UnitLevel;		// 레벨
    public Vector3 Position;	// 떨어지는 지점의 좌표 (벌룬의 기준좌표들3)

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.UseBalloon);
        // The number and count bytes come before the int unit index, then the level byte, then the
        // position.
        kArray.Write(BalloonNumber);
        kArray.Write(UnitCount);
        kArray.Write(UnitIndex);
        kArray.Write(UnitLevel);
        kArray.Write(Position);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        // Must read byte, byte, int, byte, Vector3 in exactly that order.
        kArray.Read(out BalloonNumber);
        kArray.Read(out UnitCount);
        kArray.Read(out UnitIndex);
        kArray.Read(out UnitLevel);
        kArray.Read(out Position);
    }
}


/// <summary>
/// Announces a gauge by index, a one-byte type and a position.
/// </summary>
public class TurnEvent_MakeCrystalGauge : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.MakeCrystalGauge;

    public int GaugeIndex;
    public byte GaugeType;
    public Vector3 GaugePosition;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.MakeCrystalGauge);
        // The int index comes first, then the byte type, then the Vector3 position.
        kArray.Write(GaugeIndex);
        kArray.Write(GaugeType);
        kArray.Write(GaugePosition);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out GaugeIndex);
        kArray.Read(out GaugeType);
        kArray.Read(out GaugePosition);
    }
}

/// <summary>
/// Adds an amount to a gauge identified by the same index a MakeCrystalGauge event sent.
/// </summary>
public class TurnEvent_GainCrystalGauge : TurnEventBase
{
    public TurnEventType EventType = TurnEventType.GainCrystalGauge;

    public int GaugeIndex;
    /// <summary>
    /// The amount is a float, so the float overloads of Write and Read carry it.
    /// </summary>
    public float GainAmount;

    public override TurnEventType GetEventType() { return EventType; }

    public override void ToByteArray(ref IDL.ByteList kList)
    {
        TurnDataArray kArray = new TurnDataArray();

        kArray.Write((Byte)TurnEventType.GainCrystalGauge);
        kArray.Write(GaugeIndex);
        kArray.Write(GainAmount);

        kArray.ToByteList(ref kList);
    }
    public override void Deserialize(TurnDataArray kArray)
    {
        kArray.Read(out GaugeIndex);
        kArray.Read(out GainAmount);
    }
}
