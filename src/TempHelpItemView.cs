using UnityEngine;

/// <summary>
/// Data holder for a help list entry.
/// </summary>
public class TempHelpItemView : MonoBehaviour {
    public string HelpTitle;
    /// <summary>
    /// Number stays a string as it is sent on click.
    /// </summary>
    public string Number;//클릭시 보낼 컨텐츠 넘버
}
