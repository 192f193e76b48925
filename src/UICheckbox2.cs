/// <summary>
/// The checkbox the battle's soldier and special-team buttons carry: NGUI's checkbox (Set,
/// isChecked, radio group by root), under the name those buttons' prefabs use.
/// </summary>
public class UICheckbox2 : UICheckbox
{
}
