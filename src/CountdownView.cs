/*
 * Counts Seconds down by frame time once CounterStart is called and shows the truncated whole
 * seconds. While stopped, including after reaching zero, it moves itself to the "Hide" layer on
 * every frame. OnCounterView moves it back to "GUI".
 */
using UnityEngine;

public class CountdownView : MonoBehaviour {
	
	public bool IsStart = false; 
	public float Seconds = 0;
	public UILabel TimeText;
	
	// Use this for initialization
	void Start () {
		
		TimeText.text = ((int)Seconds).ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(IsStart)
		{
			if(Seconds <= 0.0f)
			{
				IsStart = false;
			}
			else
			{
				Seconds -= Time.deltaTime;
			}
			TimeText.text = ((int)Seconds).ToString();
		}
		else
		{
			TimeText.text = ((int)Seconds).ToString();
			OffCounterView();
		}
	}
	
	public void CounterStart()
	{
		IsStart = true;
	}
	
	public void OffCounterView()
	{
		NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Hide"));
	}
	
	public void OnCounterView()
	{
		NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("GUI"));
	}
}
