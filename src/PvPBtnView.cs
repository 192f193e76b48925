/*
 * Holds one PvP list button, its NPC settings, and a label that SetInformation fills with the
 * given user ID.
 */
using UnityEngine;

public class PvPBtnView : MonoBehaviour {
    public UILabel UserID;

    public string NPCName = string.Empty;
    public bool IsNPCUser = false;
    public int NPCIndex = 0;

    public UIImageButton Button;

    public void SetInformation(string userID)
    {
        UserID.text = userID;
    }
}
