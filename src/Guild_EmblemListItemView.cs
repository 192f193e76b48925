using UnityEngine;

/// <summary>
/// One emblem part (nation, background, frame or mark) to pick in the guild emblem editor; the
/// empty nation entry means "no nation".
/// </summary>
public class Guild_EmblemListItemView : MonoBehaviour
{
    public EmblemListItemType EmblemType;
    public byte Index;
    public bool IsEmptyNation = false;

    public UISprite Spr_Img;
    public UIButtonMessage Msg_SelectImg;
    public GameObject Obj_Select;

    public void Selected()
    {
        if (Obj_Select != null)
            Obj_Select.SetActive(true);
    }

    public void DisSelected()
    {
        if (Obj_Select != null)
            Obj_Select.SetActive(false);
    }
}
