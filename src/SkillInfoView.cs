/*
 * Data holder for one skill slot: its index, whether it is a buff, and its selection and active
 * flags.
 */
using UnityEngine;

public class SkillInfoView : MonoBehaviour {
    public bool             IsBuff;
    public UIImageButton    SkillBtn;
    public UISprite         SelectImage;
    public bool             IsSelect;
    public int              SkillIndex;
    public bool             IsActive = true;
}
