/*
 * Opens the roulette panel and starts the spin. ShowResult waits two seconds before it shows the
 * result panel, whose OK and Retry buttons send their messages to this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TBL;

public class MiniGameRouletteGameView : MonoBehaviour 
{
	public GameObject			Obj_Result;
	public UIButtonMessage		Message_OK;
	public UIButtonMessage		Message_Retry;

	public MiniGameView			_MiniGameView;
	public MinigameRouletteController Roulette;

	public void ReqReward()
	{
	}

	public void StartRouletteGame()
	{
		if(Roulette != null)
		{
			ReqReward();
			Roulette.StartGame(0, 0);
		}
	}

	public void StopRouletteGame()
	{
		Roulette.StopRoulette();
	}

	public void OpenUI()
	{
		StartRouletteGame();

		gameObject.SetActive(true);
	}

	public void Retry()
	{
		// Going back through the hall runs its point check again before OpenUI restarts the spin.
		Obj_Result.SetActive(false);

		// Retry restarts through the view's StartRoulette.
		_MiniGameView.StartRoulette();
	}

	public IEnumerator ShowResult()
	{
		yield return new WaitForSeconds(2f);

		if(Obj_Result != null)
		{
			if(Message_OK != null && Message_Retry != null)
			{
				Message_OK.target = gameObject;
				Message_Retry.target = gameObject;
			}

			Obj_Result.SetActive(true);
		}
	}

	public void CloseUI()
	{
		gameObject.SetActive(false);

		if(Obj_Result != null)
		{
			Obj_Result.SetActive(false);
		}
	}
}
