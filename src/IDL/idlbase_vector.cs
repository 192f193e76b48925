/*
 * Provides four list wrappers, holding bytes, strings, ints and longs, each with copying,
 * element-wise comparison and packet serialization. Write puts an int count and then each element
 * through Protocol.Write. Read clears the target, reads that count and then that many elements, so
 * both sides must agree on element type and order. An empty list is written as a count of 0 and
 * read back empty.
 */
using System;
using System.Collections.Generic;
using ReaL;
using IDL;

namespace IDL
{

[Serializable]
public class ByteList
{
	public List<byte>		elementVector = new List<byte>();

	//////////////////////////////////////////////////////////////////
	public ByteList()
	{
		Init();
	}
	
	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(ByteList arg)
	{
		// Init empties this list first, so CopyFrom replaces rather than appends; passing this
		// same list as arg leaves it empty.
		this.Init();
		foreach (byte orgValue in arg.elementVector)
		{
			byte newValue = (byte)0;
			newValue = orgValue;
			this.elementVector.Add(newValue);
		}
	}
	
	//동일한지
	public bool Compare(ByteList arg)
	{
		// Lists of different lengths are unequal at once; otherwise elements are compared by
		// position, so [1,2] and [2,1] differ.
		if(this.elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}

		bool isEquals = true;
		
		for(int i = 0;i < this.elementVector.Count; i++)
		{
			byte srcValue = this.elementVector[i];
			byte dstValue = arg.elementVector[i];
			isEquals &= srcValue == dstValue;
		}
		
		return isEquals;
	}

	public static void Write(Packet packet, ByteList arg)
	{
		Protocol.Write(packet, arg.elementVector.Count);
		for(int i = 0;i < arg.elementVector.Count; i++)
		{
			byte valueOfVector = arg.elementVector[i];
			Protocol.Write(packet, valueOfVector);
		}


	}


	public static void Read(Packet packet, ref ByteList arg)
	{
		int vectorSize = 0;
		// Clearing first means a reused list holds only this packet's elements; a count of 0 or
		// less reads nothing and leaves it empty.
		arg.elementVector.Clear();
		Protocol.Read(packet, ref vectorSize);
		for(int i = 0;i < vectorSize; i++)
		{
			byte valueOfVector = 0;
			Protocol.Read(packet, ref valueOfVector);
			arg.elementVector.Add(valueOfVector);
		}
		
	}

}

[Serializable]
public class StringList
{
	public List<string>		elementVector = new List<string>();

	//////////////////////////////////////////////////////////////////
	public StringList()
	{
		Init();
	}
	
	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(StringList arg)
	{
		this.Init();
		foreach (string orgValue in arg.elementVector)
		{
			// Strings are immutable, so sharing the references still gives an independent copy.
			string newValue = string.Empty;
			newValue = orgValue;
			this.elementVector.Add(newValue);
		}
	}
	
	//동일한지
	public bool Compare(StringList arg)
	{
		if(this.elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}

		bool isEquals = true;
		
		for(int i = 0;i < this.elementVector.Count; i++)
		{
			string srcValue = this.elementVector[i];
			string dstValue = arg.elementVector[i];
			// String == compares contents, so distinct string objects with equal text count as
			// equal, as do two nulls.
			isEquals &= srcValue == dstValue;
		}
		
		return isEquals;
	}

	public static void Write(Packet packet, StringList arg)
	{
		Protocol.Write(packet, arg.elementVector.Count);
		for(int i = 0;i < arg.elementVector.Count; i++)
		{
			string valueOfVector = arg.elementVector[i];
			Protocol.Write(packet, valueOfVector);
		}


	}


	public static void Read(Packet packet, ref StringList arg)
	{
		int vectorSize = 0;
		arg.elementVector.Clear();
		Protocol.Read(packet, ref vectorSize);
		for(int i = 0;i < vectorSize; i++)
		{
			string valueOfVector = string.Empty;
			Protocol.Read(packet, ref valueOfVector);
			arg.elementVector.Add(valueOfVector);
		}
		
	}

}

[Serializable]
public class LongList
{
	/// <summary>
	/// Elements are int, so each one uses the int overload of Protocol.Write and Read; LongLongList
	/// uses long.
	/// </summary>
	public List<int>		elementVector = new List<int>();

	//////////////////////////////////////////////////////////////////
	public LongList()
	{
		Init();
	}
	
	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(LongList arg)
	{
		this.Init();
		foreach (int orgValue in arg.elementVector)
		{
			int newValue = 0;
			newValue = orgValue;
			this.elementVector.Add(newValue);
		}
	}
	
	//동일한지
	public bool Compare(LongList arg)
	{
		if(this.elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}

		bool isEquals = true;
		
		for(int i = 0;i < this.elementVector.Count; i++)
		{
			int srcValue = this.elementVector[i];
			int dstValue = arg.elementVector[i];
			isEquals &= srcValue == dstValue;
		}
		
		return isEquals;
	}

	public static void Write(Packet packet, LongList arg)
	{
		Protocol.Write(packet, arg.elementVector.Count);
		for(int i = 0;i < arg.elementVector.Count; i++)
		{
			int valueOfVector = arg.elementVector[i];
			Protocol.Write(packet, valueOfVector);
		}


	}


	public static void Read(Packet packet, ref LongList arg)
	{
		int vectorSize = 0;
		arg.elementVector.Clear();
		Protocol.Read(packet, ref vectorSize);
		for(int i = 0;i < vectorSize; i++)
		{
			int valueOfVector = 0;
			Protocol.Read(packet, ref valueOfVector);
			arg.elementVector.Add(valueOfVector);
		}
		
	}

}

[Serializable]
public class LongLongList
{
	public List<long>		elementVector = new List<long>();

	//////////////////////////////////////////////////////////////////
	public LongLongList()
	{
		Init();
	}
	
	public void Init()
	{
		elementVector.Clear();
	}

	public void CopyFrom(LongLongList arg)
	{
		this.Init();
		foreach (long orgValue in arg.elementVector)
		{
			long newValue = 0L;
			newValue = orgValue;
			this.elementVector.Add(newValue);
		}
	}
	
	//동일한지
	public bool Compare(LongLongList arg)
	{
		if(this.elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}

		bool isEquals = true;
		
		for(int i = 0;i < this.elementVector.Count; i++)
		{
			long srcValue = this.elementVector[i];
			long dstValue = arg.elementVector[i];
			isEquals &= srcValue == dstValue;
		}
		
		return isEquals;
	}

	public static void Write(Packet packet, LongLongList arg)
	{
		Protocol.Write(packet, arg.elementVector.Count);
		for(int i = 0;i < arg.elementVector.Count; i++)
		{
			long valueOfVector = arg.elementVector[i];
			Protocol.Write(packet, valueOfVector);
		}


	}


	public static void Read(Packet packet, ref LongLongList arg)
	{
		int vectorSize = 0;
		arg.elementVector.Clear();
		// The element count is an int here too, even though the elements are long.
		Protocol.Read(packet, ref vectorSize);
		for(int i = 0;i < vectorSize; i++)
		{
			long valueOfVector = 0L;
			Protocol.Read(packet, ref valueOfVector);
			arg.elementVector.Add(valueOfVector);
		}
		
	}

}

} //namespace
