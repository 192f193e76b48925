/*
 * Holds the UI references of a hero stone display and switches class effect objects so that at
 * most one is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroStone : MonoBehaviour
{
	public	UILabel			Label_Title		= null;
	public	UILabel			Label_HeroClass	= null;
	public	UISprite		Spr_HeroType	= null;

	public	Transform		HeroPrefab_Parent = null;
		
	public	List<GameObject>	List_ClassEffect = new List<GameObject>();
	
	/// <summary>
	/// ClassEffect를 클리어 시킨다.
	/// </summary>
	public void ClearClassEffect()
	{
		if (List_ClassEffect.Count <= 0)
		{
			return;
		}

		for (short i = 0; i < List_ClassEffect.Count; i++)
		{
			List_ClassEffect[i].SetActive(false);
		}
	}

	/// <summary>
	/// WantClass is 1-based. WantClass 2 shows List_ClassEffect[1] and hides the rest, while 0 or a
	/// value past the list hides them all.
	/// </summary>
	public void SettingClassEffect(short WantClass)
	{
		if (List_ClassEffect.Count <= 0)
		{
			return;
		}
		
		for (short i = 0; i < List_ClassEffect.Count; i++)
		{
			if (i == WantClass - (short)1)
			{
				List_ClassEffect[i].SetActive(true);
			}
			else
			{
				List_ClassEffect[i].SetActive(false);
			}
		}
	}
}
