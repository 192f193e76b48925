using UnityEngine;

/// <summary>
/// The notice banner of the battle scene. It starts hidden; NewBattleMaster wakes and starts it
/// with the other battle UI parts.
/// </summary>
public class NewBattle_BattleNotice : MonoBehaviour
{
    public GameObject Obj_Notice;
    public UILabel Label_Notice;

    public void Awake2()
    {
        if (Obj_Notice != null)
            Obj_Notice.SetActive(false);
    }

    public void Start2()
    {
        if (Label_Notice != null)
            Label_Notice.text = string.Empty;
    }
}
