/*
 * Registers the DirtyFlag and SystemDateTime protocol factories with ProtocolBroker.
 */
using ReaL;


public class idlbase_Init 
{
	static public void Init()
	{
		IDL.DirtyFlag.Factory.Init();
		IDL.SystemDateTime.Factory.Init();
	}
}
