/// <summary>
/// A hero in the dismantle and mixing lists: a hall of heroes item with its own name and type
/// labels.
/// </summary>
public class DeCompositionHeroListItemView : HallOfHeroListItemView
{
    public UILabel Label_HeroName;
    public UILabel Label_HeroTypeName;
}
