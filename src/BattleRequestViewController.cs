/*
 * Runs a countdown on a battle-request prompt. Each enable starts from AutoDenyTime truncated to
 * an int, and Update lowers the number once per second with a fade-out tween. The number turns red
 * at 2 or below, and OnClickDeny is called once the count passes zero.
 */
using UnityEngine;

public class BattleRequestViewController : MonoBehaviour 
{
	public UILabel Title1;
	public UILabel Title2;
	public UILabel AllowText;
	public UILabel DenyText;

	public UILabel LabelCounter;

	[HideInInspector]
	public string m_szAttackerNick;//공격자 유저 닉네임

	public float AutoDenyTime = 5.0f;
	float DecreaseTime = 1.0f;
	int CurrentNum = 5;
	
	// Update is called once per frame
	void Update () 
	{
		DecreaseTime -= Time.deltaTime;

		// Example: with AutoDenyTime 5 the label shows 5 to 0, and deny runs on the sixth tick,
		// about six seconds after enabling.
		if (DecreaseTime <= 0.0f)
		{
			CurrentNum--;
			DecreaseTime = 1.0f;
			if (CurrentNum >= 0)
			{
				LabelCounter.text = CurrentNum.ToString();
				LabelCounter.alpha = 1.0f;
				TweenAlpha alpha = LabelCounter.gameObject.AddComponent<TweenAlpha>();
				alpha.from = 1.0f;
				alpha.to = 0.0f;

				if (CurrentNum <= 2)
				{
					LabelCounter.color = Color.red;
				}
			}
			else
			{
				OnClickDeny(null);
			}
			
		}
	}

	void OnEnable()
	{
		DecreaseTime = 1.0f;
		CurrentNum = (int)AutoDenyTime;
		LabelCounter.color = Color.white;
		LabelCounter.text = CurrentNum.ToString();
		LabelCounter.alpha = 1.0f;
		TweenAlpha alpha = LabelCounter.gameObject.AddComponent<TweenAlpha>();
		alpha.from = 1.0f;
		alpha.to = 0.0f;
	}

	void OnClickAllow(GameObject btn)
	{
	}
	
	void OnClickDeny(GameObject btn)
	{
	}
}
