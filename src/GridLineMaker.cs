/*
 * Draws a unit grid of LineRenderer copies under GridParent once, at Start, with rows stepping
 * toward -Z and columns toward +X from LeftTopPos.
 */
using UnityEngine;
using GameCore;

public class GridLineMaker : MonoBehaviour 
{
	
	private const float LineWidthFix = 0.01f;
	public GameObject LinePrefab;
	public GameObject GridParent;
	public Vector3 LeftTopPos = new Vector3(0, 0, 0);
	public GameCore.SizeI GridSize;

	
	void Start()
	{
		MakeLine(LinePrefab, LeftTopPos, GridSize);

	}

	void Update()
	{

	}

	void MakeLine(GameObject line, Vector3 LeftTop, SizeI Size)
	{
		// Height+1 rows close the grid: a 3-wide, 2-high grid gets rows at z, z-1 and z-2, then 4
		// columns. LineWidthFix stretches each row slightly past both ends.
		for(int i = 0; i < Size.Height+1; i++)
		{
			GameObject newLine = Instantiate(line, line.transform.position, line.transform.rotation) as GameObject;
			newLine.GetComponent<LineRenderer>().SetPosition(0, new Vector3(LeftTop.x - LineWidthFix, LeftTop.y, LeftTop.z - i));
			newLine.GetComponent<LineRenderer>().SetPosition(1, new Vector3(LeftTop.x + Size.Width + LineWidthFix, LeftTop.y, LeftTop.z - i));
			newLine.transform.parent = GridParent.transform;
		}

		for(int i = 0; i < Size.Width+1; i++)
		{
			GameObject newLine = Instantiate(line, line.transform.position, line.transform.rotation) as GameObject;
			newLine.GetComponent<LineRenderer>().SetPosition(0, new Vector3(LeftTop.x + i, LeftTop.y, LeftTop.z));
			newLine.GetComponent<LineRenderer>().SetPosition(1, new Vector3(LeftTop.x + i, LeftTop.y, LeftTop.z - Size.Height));
			newLine.transform.parent = GridParent.transform;
		}
	}
}
