/*
 * Holds the town view type a control opens, plus a close-button flag; the building notice icons
 * write its ViewType.
 */
using UnityEngine;

public class ChangeViewParameter : MonoBehaviour {

    public TownMainViewController.ViewType ViewType;
    public bool IsCloseButton;

}
