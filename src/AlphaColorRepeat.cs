/*
 * Pulses the alpha of this object's material colour once per frame while its RGB stays fixed at
 * _Color. By default alpha bounces between MinAlpha and MaxAlpha by Speed per frame. In
 * AlphaRemove mode it fades from 1 to 0 while the parent's "Take 001" clip is idle, then replays
 * the clip and restarts at 1.
 */
using UnityEngine;

public class AlphaColorRepeat : MonoBehaviour {
	
	private bool ReverseFlag = false;
	public float Speed = 0.01f;
	
	public bool AlphaRemove = false;
	public Animation Ani;
	
	public float MinAlpha = 0.3f;
	public float MaxAlpha = 0.9f;
	public float Alpha = 0.5f;
	
	public Color _Color =  new Color(255, 255, 255, 1);
	
	void Start () 
	{
		// Fade-out mode needs an Animation on the parent; if there is none, the component falls
		// back to the bounce mode.
		if(AlphaRemove)
		{
			Alpha = 1.0f;
			
			Ani = transform.parent.GetComponent<Animation>();
			if(Ani == null)
			{
				AlphaRemove = false;
			}
		}
	}
	
	void AlphaDown()
	{
		Alpha -= Speed;
	}
	
	void Update () {
		if(AlphaRemove)
		{
			if(!Ani.IsPlaying("Take 001"))
			{
				AlphaDown();
				if(Alpha <= 0.0f)
				{
					Ani.Play("Take 001");
					Alpha = 1.0f;
				}
			}
		}
		else if(ReverseFlag)
		{
			Alpha -= Speed;
			if(Alpha <= MinAlpha)
			{
				ReverseFlag = false;
			}
		}
		else
		{
			Alpha += Speed;
			if(Alpha >= MaxAlpha)
			{
				ReverseFlag = true;
			}
		}
		
		renderer.material.SetColor("_Color", new Color(_Color.r, _Color.g, _Color.b, Alpha));	
	}
}
