/*
 * Plays a result effect. It sets the result sprite and item name, shows the panel, starts the
 * named animator state, and restarts the scale tween. It then registers CloseUseCashEffect for the
 * back button. Closing hides only Obj_Panel and leaves this object active.
 */
using UnityEngine;

public class UseCashMagicianEffectView : MonoBehaviour {
    public GameObject Obj_Panel;
    public TweenScale _TweenScale;
    public Animator _Animator;

    public UISprite Spr_ResultItemImage;
    public UILabel Label_ResultItemName;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void PlayUseCashEffect(int resultItemNameIndex, string resultAtlasName, string resultSpriteName, string productAtlasName, string productSpriteName)
    {
        TownMaster.Instance.SetSpriteImage(ref Spr_ResultItemImage, resultSpriteName, resultAtlasName);
        Label_ResultItemName.text = TableManager.GetItemNameByNameIndex(resultItemNameIndex);

        Obj_Panel.SetActive(true);

        _Animator.Play("E_ProductItem01_GetEffect01");

        

        _TweenScale.Reset();
        _TweenScale.Play(true);

        // The back entry names CloseUseCashEffect as a string, so renaming that method breaks the
        // back button.
        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUseCashEffect");
    }

    public void CloseUseCashEffect()
    {
        Obj_Panel.SetActive(false);
    }

}
