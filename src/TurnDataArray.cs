/*
 * Serializes and deserializes turn events through one byte array. The typed Write overloads append
 * each value's BitConverter bytes at mWriteCount, growing the array when needed. The typed Read
 * overloads consume the same sizes from mReadCount, so values must be read back in the order and
 * types they were written. ReadTurnData loads a ByteList, reads a leading type byte, builds the
 * matching TurnEventBase subclass and lets it deserialize the rest from this buffer.
 */
using UnityEngine;
using System;
using IDL;

public class TurnDataArray
{
    public int mWriteCount = 0;
    public int mReadCount = 0;

    /// <summary>
    /// Starts at 1024 bytes; ToArray returns this whole array, including any unwritten tail,
    /// whereas ToByteList copies only the first mWriteCount bytes.
    /// </summary>
    public byte[] mByteList = new byte[1024];

    public TurnDataArray()
    {
    }

    public byte[] ToArray()
    {
        return mByteList;
    }

    public void ToByteList(ref ByteList kList)
    {
        for (int i = 0; i < mWriteCount; i++)
        {
            kList.elementVector.Add(mByteList[i]);
        }
    }

    public void SetData(byte[] data)
    {
        // Resets both cursors, then copies data in as if it had been written, so reading restarts
        // at byte 0.
        mReadCount = mWriteCount = 0;
        Write(data, data.Length);
    }

    void Write(byte[] data, int size)
    {
        // When capacity would run out, the array grows to exactly mWriteCount + size with no
        // slack. For example, with 1024 bytes allocated and 1022 written, a 4-byte write grows it
        // to 1026.
        if (mByteList.GetLength(0) <= mWriteCount + size)
        {
            System.Array.Resize(ref mByteList, mWriteCount + size);
        }

        for (int i = 0; i < size; i++)
        {
            mByteList[mWriteCount + i] = data[i];
        }

        mWriteCount += size;
    }

    public  void Write(bool bValue)
    {
        byte byTemp = 0;

        if (bValue)
            byTemp = 1;

        Write(byTemp);
    }

    public void Write(byte byValue)
    {
        // The byte is widened to a short, and only the first of its two bytes is copied; that byte
        // holds the value on little-endian machines.
        Write(System.BitConverter.GetBytes((short)byValue), 1);
    }

    public void Write(short sValue)
    {
        Write(System.BitConverter.GetBytes(sValue), 2);
    }

    public void Write(int iValue)
    {
        Write(System.BitConverter.GetBytes(iValue), 4);
    }

    public void Write(long iValue)
    {
        Write(System.BitConverter.GetBytes(iValue), 8);
    }

    public void Write(float fValue)
    {
        Write(System.BitConverter.GetBytes(fValue), 4);
    }

    /// <summary>
    /// Only x and z are stored (8 bytes in all); y is dropped, and Read(out Vector3) returns y as
    /// 0.
    /// </summary>
    public void Write(Vector3 kVec)
    {
        Write(System.BitConverter.GetBytes(kVec.x), 4);
        Write(System.BitConverter.GetBytes(kVec.z), 4);
    }

    //read

    public bool Read(out byte[] buffer, int nSize)
    {
        buffer = new byte[nSize];
        // Array.Copy throws when the array ends before nSize bytes. Every Read returns true;
        // failures surface only as exceptions.
        Array.Copy(mByteList, mReadCount, buffer, 0, nSize);

        mReadCount += nSize;

        return true;
    }

    public bool Read(out bool bValue)
    {
        byte[] buffer;
        int nSize = 1;

        Read(out buffer, nSize);

        // Only a stored 1 reads back as true; any other byte value gives false.
        if(buffer[0] == 1)
            bValue = true;
        else
            bValue = false;

        return true;
    }

    public bool Read(out byte byValue)
    {
        byte[] buffer;
        int nSize = 1;

        Read(out buffer, nSize);
        byValue = buffer[0];

        return true;
    }

    public bool Read(out short sValue)
    {
        byte[] buffer;
        int nSize = 2;

        Read(out buffer, nSize);
        sValue = System.BitConverter.ToInt16(buffer, 0);

        return true;
    }

    public bool Read(out int iValue)
    {
        byte[] buffer;
        int nSize = 4;

        Read(out buffer, nSize);
        iValue = System.BitConverter.ToInt32(buffer, 0);

        return true;
    }

    public bool Read(out long iValue)
    {
        byte[] buffer;
        int nSize = 8;

        Read(out buffer, nSize);
        iValue = System.BitConverter.ToInt64(buffer, 0);

        return true;
    }

    public bool Read(out float fValue)
    {
        byte[] buffer;
        int nSize = 4;

        Read(out buffer, nSize);
        fValue = System.BitConverter.ToSingle(buffer, 0);

        return true;
    }

    public bool Read(out Vector3 kVec)
    {
        kVec = Vector3.zero;

        Read(out kVec.x);
        Read(out kVec.z);

        return true;
    }

    public TurnEventBase ReadTurnData(ByteList kList)
    {
        // The first byte is the event type; an unknown type returns null without reading further.
        // Otherwise the event's Deserialize continues from offset 1.
        SetData(kList.elementVector.ToArray());

        byte eType;
        Read(out eType);

        TurnEventBase kBase = MakeTurnEvent((TurnEventType)eType);
        if (kBase == null)
            return null;

        kBase.Deserialize(this);

        return kBase;
    }

    TurnEventBase MakeTurnEvent(TurnEventType eType)
    {
        // Maps each of the ten known TurnEventType values to a new instance of its event class.
        if (eType == TurnEventType.UnitGeneration)
            return new TurnEvent_Generation();
        else if (eType == TurnEventType.UseDefenceSkill)
            return new TurnEvent_UseDefenceSkill();
        else if (eType == TurnEventType.UnitMove)
            return new TurnEvent_UnitMove();
        else if (eType == TurnEventType.UnitAttack)
            return new TurnEvent_UnitAttack();
        else if (eType == TurnEventType.UnitUseSkill)
            return new TurnEvent_UseSkill();
        else if (eType == TurnEventType.HeroAutoMode)
            return new TurnEvent_ChangeAutoMode();
        else if (eType == TurnEventType.UseEmoticon)
            return new TurnEvent_UseEmoticon();
        else if (eType == TurnEventType.UserControl)
            return new TurnEvent_UserControlMode();
        else if (eType == TurnEventType.SetSecurityArea)
            return new TurnEvent_SecurityArea();
        else if (eType == TurnEventType.UseBalloon)
            return new TurnEvent_UseBalloon();
        
        return null;
    }
};
