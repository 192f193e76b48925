/*
 * Stores a start position, an end position and a callback that takes a list of Vector3 points; the
 * constructor only assigns them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QueuePath
{
    public Vector3 startPos;
    public Vector3 endPos;
    public Action<List<Vector3>> storeRef;
    public QueuePath(Vector3 sPos, Vector3 ePos, Action<List<Vector3>> theRefMethod)
    {
        this.startPos = sPos;
        this.endPos = ePos;
        this.storeRef = theRefMethod;
    }
}
