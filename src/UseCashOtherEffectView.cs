/*
 * Plays a result effect for a single item: it sets the item sprite and name, shows the panel,
 * plays the animator state for this effect, and restarts the scale tween. It then registers
 * CloseUseCashEffect as the back action. Closing hides only Obj_Panel.
 */
using UnityEngine;

public class UseCashOtherEffectView : MonoBehaviour 
{
    public GameObject Obj_Panel;
    public TweenScale _TweenScale;
    public Animator _Animator;

    public UISprite Spr_ItemImage;
    public UILabel Label_ItemName;

	private void Start() 
    {
	
	}
	
	private void Update() 
    {
	
	}

    public void PlayUseCashEffect(int itemNameIndex, string atlasName, string spriteName)
    {
        TownMaster.Instance.SetSpriteImage(ref Spr_ItemImage, spriteName, atlasName);
        Label_ItemName.text = TableManager.GetItemNameByNameIndex(itemNameIndex);

        Obj_Panel.SetActive(true);

        _Animator.Play("Panel (Get Effect_Other)");



        // Reset before Play restarts the tween from its first frame on each call.
        _TweenScale.Reset();
        _TweenScale.Play(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUseCashEffect");
    }

    public void CloseUseCashEffect()
    {
        Obj_Panel.SetActive(false);
    }
}
