/*
 * Holds two index values, an int and a long, for a button object.
 */
using UnityEngine;

public class ButtonObjectController : MonoBehaviour {

    public int BtnIndex;
    public long BtnIndex2;
}
