/*
 * Turns this object about its local up axis as the camera zooms, reading orthographic size or
 * field of view.
 */
using UnityEngine;

public class RotateObjByFOVValue : MonoBehaviour {
	public enum Direction
	{
		Dir_Left = 0,
		Dir_Right,
	}

	public Camera TargetCamera;
	public float RotateAmountPerFOV = 10.0f;

	public Direction ZoomInDir;
	private float PrevFOV;

	void Start () 
	{
		if(null == TargetCamera)
		{
			TargetCamera = Camera.main;
		}

		PrevFOV = GetFOV();
	}

	float GetFOV()
	{
		float fRet;
		if(TargetCamera.isOrthoGraphic)
		{
			fRet = TargetCamera.orthographicSize;
		}
		else
		{
			fRet = TargetCamera.fieldOfView;
		}

		return fRet;
	}
	
	void Update () 
	{
		float fNowFOV = GetFOV();
		// Changes under 0.01 return before PrevFOV is updated, so slow drift accumulates until it
		// passes the threshold.
		if(Mathf.Abs(fNowFOV - PrevFOV) < 0.01f)
			return;

		// Example: field of view 60 to 58 at 10 per unit gives 20; with Dir_Left the object
		// rotates by -20, with Dir_Right by 20.
		float fDegree = Mathf.Abs(fNowFOV - PrevFOV) * RotateAmountPerFOV;
		if(ZoomInDir == Direction.Dir_Right)
			fDegree = -fDegree;

		if(fNowFOV > PrevFOV)
		{
			transform.Rotate(Vector3.up, fDegree);
		}
		else
		{
			transform.Rotate(Vector3.up, -fDegree);
		}
		
		PrevFOV = fNowFOV;
	}
}
