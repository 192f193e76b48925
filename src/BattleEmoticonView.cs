/*
 * Shows a battle emoticon either as an atlas sprite on the small background or as table text on
 * the large background, and restarts every child tween each time; Hide turns both off.
 */
using UnityEngine;

public class BattleEmoticonView : MonoBehaviour {
    public UISprite Sprite_BGSmall;
    public UISprite Sprite_BGLarge;

    public UISprite Sprite_Emoticon;
    public UILabel Label_Emoticon;

    public TweenAlpha[] Tween_Alphas;

    public enum EmoticonType : int {
        Sprite = 0,
        Text,
    }

    public void Hide() {
        Sprite_BGSmall.gameObject.SetActive( false );
        Sprite_BGLarge.gameObject.SetActive( false );

        Sprite_Emoticon.gameObject.SetActive( false );
        Label_Emoticon.text = string.Empty;
    }

    public void ShowEmoticon_Sprite( string szAtlas, string szSprite ) {
        Label_Emoticon.text = string.Empty;

        Sprite_BGLarge.gameObject.SetActive( false );
        Sprite_BGSmall.gameObject.SetActive( true );

        Sprite_Emoticon.gameObject.SetActive( true );
        // The atlas path is "Atlases/" plus the given name, and the as cast leaves atlas null if
        // the load yields no UIAtlas.
        Sprite_Emoticon.atlas = BundleResources.Load( "Atlases/" + szAtlas, typeof( UIAtlas ) ) as UIAtlas;
        Sprite_Emoticon.spriteName = szSprite;

        ShowTween();
    }

    public void ShowEmoticon_Text( int iTextIndex ) {
        Sprite_Emoticon.gameObject.SetActive( false );
        Sprite_BGSmall.gameObject.SetActive( false );

        Sprite_BGLarge.gameObject.SetActive( true );
        Label_Emoticon.text = TableManager.GetETCString( iTextIndex );

        ShowTween();
    }

    void ShowTween() {
        // Passing true includes tweens on inactive children, and calling Reset before Play
        // restarts tweens that are still running.
        UITweener[] tweens = GetComponentsInChildren<UITweener>( true );

        foreach ( UITweener tw in tweens ) {
            tw.Reset();
            tw.Play( true );
        }
    }
}
