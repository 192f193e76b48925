/// <summary>
/// One bonus reward slot of the stage entry window: the item's picture and count, the item it
/// stands for (-1 when empty), its count and its kind (0 gold, 1 mana stone: resources shown with
/// a count; 2 hero, 3 stone: items).
/// </summary>
[System.Serializable]
public class StageAddRewardItemInfo
{
    public UISprite Spr_RewardItem;
    public UILabel Label_RewardItemCount;
    public int RewardItemIndex = -1;
    public int RewardItemCount;
    public int RewardItemKind;
}
