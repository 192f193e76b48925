/*
 * Derives from DefaultBuilding and adds no behaviour, since Start and Update are empty.
 */
using UnityEngine;

public class AltarBuilding : DefaultBuilding
{
	void Start()
	{
	}

	void Update()
	{
	}
}
