/*
 * An empty class whose only member is a parameterless constructor.
 */
using UnityEngine;

#pragma warning disable
public class ChangeMemberClass
{
	public ChangeMemberClass() {}
}
#pragma warning restore
