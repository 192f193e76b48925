/*
 * Counts a minutes-and-seconds countdown down by frame time while IsStart is set. It writes "M:SS"
 * into TimeText and the fraction of time left into TimeSlider. The slider's total comes from the
 * inspector values in Start, or later from SettingTotalTime.
 */
using UnityEngine;

public class CountdownTimer : MonoBehaviour 
{

	public UILabel	TimeText;
	public UISlider	TimeSlider;
	
	public ProductViewController _ProductViewController;
	public GameObject _ProductItemParameterBtn;
	
	public bool IsStart = false;	
	public float	Seconds = 0;
	public float	Minutes = 0;
	
	public float SliderCountTotal = 0;
	public float SliderCountNow = 0;
	// Use this for initialization
	void Start () 
	{	
		SettingTotalTime( Minutes, Seconds);	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(IsStart)
		{
			// When the seconds run out a minute is borrowed; the timer stops once no whole
			// minute remains.
			if(Seconds <= 0.0f)
			{
				if(Minutes >= 1.0f)
				{
					Minutes --;
					Seconds = 59.0f;
				}
				else
				{
				IsStart = false;
				}
			}
			else
			{
				Seconds -= Time.deltaTime;
			}
			// Rounding keeps the padding consistent with the "f0" text: 9.4 seconds shows "0:09",
			// while 9.6 rounds to 10 and needs no extra zero.
			if(Mathf.Round(Seconds) <= 9)
			{
				TimeText.text = Minutes.ToString("f0")+":0" + Seconds.ToString("f0");
			}
			else
			{
				TimeText.text = Minutes.ToString("f0")+":" + Seconds.ToString("f0");
			}
			
			// Example: 1 minute 30 seconds left of a 2:00 total gives 90/120, so the slider reads
			// 0.75.
			SliderCountNow = Seconds + Minutes*60 ;
			if(TimeSlider != null)
			{
				SliderControl( SliderCountNow / SliderCountTotal );
			}
		}
		else
		{
			
		}
	}

	void SliderControl(float Value)
	{
		// Clamped to 1, so a remaining time above the stored total still shows a full bar.
		TimeSlider.sliderValue = Mathf.Min(Value, 1.0f);
	}

	/// <summary>
	/// Writes the current values without ticking; for example, 2 minutes and 5.2 seconds gives
	/// "2:05".
	/// </summary>
	public void RefreshTime()
	{
		if(Seconds <= 0.0f)
		{
			TimeText.text = Minutes.ToString("f0")+":0" + Seconds.ToString("f0");
		}
		
		if(Mathf.Round(Seconds) <= 9)
		{
			TimeText.text = Minutes.ToString("f0")+":0" + Seconds.ToString("f0");
		}
		else
		{
			TimeText.text = Minutes.ToString("f0")+":" + Seconds.ToString("f0");
		}	
	}
	
	/// <summary>
	/// Call this again if Minutes or Seconds change after Start, so that the slider fraction uses
	/// the new duration.
	/// </summary>
	public void SettingTotalTime(float _Minute, float _Seconds)
	{
		SliderCountTotal = _Seconds + _Minute * 60;	
	}
	
	public void SettingNowTime(float _Minute, float _Seconds)
	{
		SliderCountNow = _Seconds + _Minute * 60;	
	}
}
