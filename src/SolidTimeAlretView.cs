/*
 * Alert view with a description label. It is shown or hidden either by toggling its object or by
 * moving it between the GUI and Hide layers.
 */
using UnityEngine;

public class SolidTimeAlretView : MonoBehaviour {

    public UILabel Label_Desc;
    public TweenAlpha _TweenAlpha;

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Skips the move in remodeling mode and while the hero lobby menu is open. Otherwise it moves
    /// the object and its children to the GUI layer and resets the alpha tween when one is
    /// assigned.
    /// </summary>
    public void SetLayer_GUI()
    {
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
            return;

        if (TownMaster.Instance.TownMainView.NowBaseMenuType == TownMainViewController.BaseMenuType.HeroLobby)
            return;

        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("GUI"));

        if(_TweenAlpha != null)
        {
            _TweenAlpha.Reset();
        }
    }

    public void SetLayer_Hide()
    {
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Hide"));
    }

    public void SettingView(string WantMsg)
    {
        if(Label_Desc != null)
        {
            Label_Desc.text = WantMsg;
        }
    }
}
