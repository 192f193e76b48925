/*
 * Holds the entities kept for undoing placements.
 */
using System.Collections.Generic;

public class UndoPlacementList
{
	public List< EntitySystem.Entity >	UndoList	= new List< EntitySystem.Entity >();
}
