/*
 * Holds the label that SurveillanceTestWindowView fills with each row's text.
 */
using UnityEngine;

public class SurveillanceTestListItemView : MonoBehaviour {
    public UILabel Label_Content;
}
