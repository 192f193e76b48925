/*
 * A serializable sprite reference with its open and closed sprite names.
 */
using UnityEngine;

[System.Serializable]
class RewardBox
{
    public UISprite Obj_Open;
    public string OpenSprite;
    public string CloseSprite;
}
