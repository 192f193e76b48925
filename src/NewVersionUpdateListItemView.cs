/*
 * Holds the label of one row in the new-version update list.
 */
using UnityEngine;

public class NewVersionUpdateListItemView : MonoBehaviour
{
	public UILabel	Label_Content;
}
