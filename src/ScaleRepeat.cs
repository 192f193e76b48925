/*
 * Bounces this object's uniform local scale between MinScale.x and MaxScale.x by Speed per frame.
 * Only the x components of the limits are read, and all three axes get the same value.
 */
using UnityEngine;

public class ScaleRepeat : MonoBehaviour {
	
	private bool ReverseFlag = false;
	
	public float Speed = 0.01f;
	public Vector3 MinScale = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 MaxScale = new Vector3(1.0f, 1.0f, 1.0f);
	private float	ScaleValue = 1.0f;
	
	// Use this for initialization
	void Start () {
		ScaleValue = MinScale.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(ReverseFlag)
		{
			ScaleValue -= Speed;
			if(ScaleValue <= MinScale.x)
			{
				ReverseFlag = false;
			}
		}
		else
		{
			ScaleValue += Speed;
			if(ScaleValue >= MaxScale.x)
			{
				ReverseFlag = true;
			}
		}
		
		this.gameObject.transform.localScale = new Vector3(ScaleValue, ScaleValue, ScaleValue);
	}
}
