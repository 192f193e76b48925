/*
 * Dispatcher for the WD_Define group with no cases: ProtocolParse always logs the protocol's
 * repository id and returns false, whatever it is given.
 */
using System.Collections.Generic;

public class WD_Define_Parser<T> {
    private static Dictionary<string, int> protocalTypeMap_;

    public WD_Define_Parser() { 
    }

    public  bool ProtocolParse(ReaL.Protocol protocol, T arg) {
        bool errorState = true;

        switch (protocol.repository_id()) {
        }
        System.Console.WriteLine("no parser " + protocol.repository_id());
        errorState = false;

        return errorState;
    }
}
