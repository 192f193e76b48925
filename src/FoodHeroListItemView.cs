using UnityEngine;

/// <summary>
/// A hero offered as material in the old hero mixing window: a hall of heroes item whose select
/// button is Msg_Select.
/// </summary>
public class FoodHeroListItemView : HallOfHeroListItemView
{
    public UIButtonMessage Msg_Select;
}
