/*
 * Pairs a path name with a scene object, serializable for editing.
 */
using UnityEngine;

[System.Serializable]
public class LinkObject
{
	public string PathName;
	public GameObject pathObject = null;
}
