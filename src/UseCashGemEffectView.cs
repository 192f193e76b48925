/*
 * Plays a result effect. It sets the result sprite and item name, shows the panel, starts the
 * named animator state, and restarts the scale tween. It then registers CloseUseCashEffect as the
 * back button action. Closing hides only Obj_Panel, and this object stays active.
 */
using UnityEngine;

public class UseCashGemEffectView : MonoBehaviour {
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

        

        // Reset comes before Play so each call runs the tween from its start, even if a previous
        // play had finished.
        _TweenScale.Reset();
        _TweenScale.Play(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUseCashEffect");
    }

    public void CloseUseCashEffect()
    {
        Obj_Panel.SetActive(false);
    }

}
