/*
 * Type lookup for the WD_Define group with no entries: Init registers nothing, and GetType always
 * logs the name and returns null.
 */
using System.Collections.Generic;
using ReaL;

public class WD_Define_Init {
    private static Dictionary<string, int> protocalTypeMap_;

    public WD_Define_Init() { 
    }

    public static void Init() {
    }

    public static System.Type GetType(string type_name) {
        System.Type type = null;
        switch (type_name) {
        }
        System.Console.WriteLine("no type " + type_name);
        return type;
    }
}
