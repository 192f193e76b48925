// Stands in for the NGUI 2.x layout and camera parts: UIGrid (lays out its children), UICamera (event
// camera; hoveredObject is the object under the pointer), UIAnchor, UIStretch and UIViewport.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// Cells per line; 0 puts every child on one line.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
	/// Set to lay the children out again on the next Update.
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// Places the children cell by cell from the grid's origin: along x then down for Horizontal,
	/// down then along x for Vertical. Sorted grids go by child name.
	public void Reposition()
	{
		Transform t = transform;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
		}
		if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < children.Count; ++i)
		{
			int line = (maxPerLine > 0) ? i / maxPerLine : 0;
			int cell = (maxPerLine > 0) ? i % maxPerLine : i;
			Transform child = children[i];
			float z = child.localPosition.z;
			child.localPosition = (arrangement == Arrangement.Horizontal)
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
		}
	}
}

public class UICamera : MonoBehaviour
{
	static List<UICamera> mList = new List<UICamera>();

	/// The object under the pointer, or null when the pointer is over no interface object.
	public static GameObject hoveredObject;
	/// The game's addition: false stops the event cameras from handling input.
	public static bool doUpdate = true;

	/// The camera of the first active event camera.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in mList)
				if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.camera;
			return null;
		}
	}

	void Awake()
	{
		mList.Add(this);
	}

	void OnDestroy()
	{
		mList.Remove(this);
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
