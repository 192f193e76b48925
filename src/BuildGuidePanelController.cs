/*
 * Places four guide arrows around a build panel: SettingPanelSize sets the panel to a fixed scale
 * and moves each arrow outward along local X or Z by the given size.
 */
using UnityEngine;

public class BuildGuidePanelController : MonoBehaviour 
{
	private Vector3 originSize;
	public GameObject TopArrow;
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject BottomArrow;
	public float FixSize = 0.1f;


	// Use this for initialization
	void Awake ()
	{
		originSize = transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SettingPanelSize( float SizeX, float SizeY)
	{
		transform.localScale = new Vector3(0.5f, 1, 0.5f);

		// Each arrow sits 8 units plus the size from the centre, so SizeX 2 puts the left arrow at
		// -10 and the right one at 10.
		LeftArrow.transform.localPosition = new Vector3(-(8 + SizeX), 0.3f, 0);
		RightArrow.transform.localPosition = new Vector3(8 + SizeX, 0.3f, 0);
		TopArrow.transform.localPosition = new Vector3(0, 0.3f, (8 + SizeY));
		BottomArrow.transform.localPosition = new Vector3(0, 0.3f, -(8 + SizeY));
	}
}
