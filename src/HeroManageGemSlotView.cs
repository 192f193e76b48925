/// <summary>
/// The gem slots of the hero manage gem screen.
/// </summary>
public class HeroManageGemSlotView : GemSettingSlotView
{
}
