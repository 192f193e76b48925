/*
 * Stores WWWAsyncCallback values by string key; Add locks the dictionary and throws on a duplicate
 * key, while WWWCallbacks returns it unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWAsyncProcess
{
    private Dictionary<string, WWWAsyncCallback>    wwwCallbacks = new Dictionary<string, WWWAsyncCallback>(); 

    public WWWAsyncProcess()
    {

    }

    public Dictionary<string, WWWAsyncCallback> WWWCallbacks { get { return wwwCallbacks;}}

    public void Add(string key, WWWAsyncCallback value)
    {
        lock (wwwCallbacks)
        {
            wwwCallbacks.Add(key, value);
        }
    }
}
