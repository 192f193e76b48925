/*
 * Holds the emoticon prefabs that units show in speech bubbles and hands out one at random, or
 * null when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EmoticonManager
{
	public static EmoticonManager Instance { get { return ObjectManager.Instance.mEmoticonManager; } }
	
	// 부대워들이 말풍선에 표현할 이모티콘들
	public List<GameObject> TouchEmoticons = new List<GameObject>();
	
	public GameObject GetEmoticonPrefabRandomly() // 유닛 말풍선 표시용 랜덤함수
	{
		if (TouchEmoticons.Count == 0) return null;
		return TouchEmoticons[UnityEngine.Random.Range(0, TouchEmoticons.Count)];
	}
}
