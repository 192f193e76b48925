/*
 * Starts each mole controller that is not already in use, once when the object wakes and again
 * whenever the Q key is released.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;

public class MiniGamePunchMoleView : MonoBehaviour 
{
	public int killCount = 0;

	public List<MiniGameMoleController> List_Moles = new List<MiniGameMoleController>();

	public void Init()
	{
		// Moles are collected from the scene only when none were assigned in the inspector.
		if(List_Moles.Count == 0)
		{
			MiniGameMoleController[] mole = FindObjectsOfType<MiniGameMoleController>();

			foreach(MiniGameMoleController elem in mole)
			{
				List_Moles.Add(elem);
			}
		}
	}

	public void GameStart()
	{
		foreach(MiniGameMoleController elem in List_Moles)
		{
			if(elem.isUsed == false)
			{
				elem.GameStart();
			}
		}
	}

	void Awake()
	{
		Init();
		GameStart();
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Q) == true)
		{
			GameStart();
		}
	}
}
