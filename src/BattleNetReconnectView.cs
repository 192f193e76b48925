/*
 * Toggles a reconnect label; Instance is read from NewBattleMaster, and the label text is set only
 * when Start2, which is not a Unity callback, is called explicitly.
 */
using UnityEngine;

public class BattleNetReconnectView : MonoBehaviour {
    public UILabel Label_Text;

    public static BattleNetReconnectView Instance { get { return NewBattleMaster.Instance.Inst_ReconnectView; } }
    
    public void Awake2() {
        
    }

    public void Start2() {
        Label_Text.text = TableManager.GetETCString( 350000143 );
    }

    public void ShowText( bool bShow ) {
        gameObject.SetActive( bShow );
    }
}
