/*
 * Holds the accept button's message component for a shield warning window.
 */
using UnityEngine;

public class ShieldWarnningWindowView : MonoBehaviour {

    public UIButtonMessage AcceptBtnMessage;

}
