/// <summary>
/// A tab checkbox of the game's views: an NGUI checkbox whose isChecked the views set to pick
/// the default tab.
/// </summary>
public class UiCheckboxController : UICheckbox
{
}
