/*
 * Dispatches a received protocol by repository id to an overridable handler for its type, passing
 * an argument of type T along. ProtocolParse logs and returns false for ids it does not know.
 */
using System;
using System.Collections.Generic;
using ReaL;

public class idlbase_Parser<T> 
{
	static Dictionary<string, int> rl = null;
	
	public bool ProtocolParse(Protocol protocol, T arg)
	{
		bool isProcessed = true;
		switch (protocol.repository_id())
		{
			case "IDL.DirtyFlag": 
				ParseDirtyFlag((IDL.DirtyFlag)protocol, arg);
				break;
			case "IDL.SystemDateTime": 
				ParseSystemDateTime((IDL.SystemDateTime)protocol, arg);
				break;
			default:
				Console.WriteLine("no parser " + protocol.repository_id());
				isProcessed = false;
				break;
		}//switch
		return isProcessed;
	}

	/// <summary>
	/// The base handlers only log; subclasses override the ones they handle.
	/// </summary>
	virtual public void ParseDirtyFlag(IDL.DirtyFlag protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	virtual public void ParseSystemDateTime(IDL.SystemDateTime protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
}
