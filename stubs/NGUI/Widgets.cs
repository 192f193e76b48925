// Stands in for the NGUI 2.x widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture), UIPanel,
// UIAtlas and UIFont. Nothing is drawn: text, sprite names, colours and alpha are stored as the
// visible state of the interface.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// NGUI rebuilds the geometry here; this stand-in draws nothing.
	public void Update()
	{
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	// Unity's == counts a destroyed object as null, so the atlas, material and texture setters keep
	// the guard: a destroyed one is not swapped for null, nor null for a destroyed one.
	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// The filled part of the sprite, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			mFillAmount = Mathf.Clamp01(value);
		}
	}
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	string mTextOrigin;
	public UIFont font;
	/// Lines the label shows at most; 0 means no limit (UITextList reads it).
	public int maxLineCount = 0;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			mText = value;
		}
	}

	/// The untranslated source of the text. Setting it shows it as the text.
	public string textOrigin
	{
		get { return mTextOrigin; }
		set { mTextOrigin = value; text = value; }
	}

	public override string ToString()
	{
		return mText;
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;
	[SerializeField] Texture mTex;

	public Material material
	{
		get { return mMat; }
		set { if (mMat != value) mMat = value; }
	}

	public Texture mainTexture
	{
		get { return mTex; }
		set { if (mTex != value) mTex = value; }
	}
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// Centre x, centre y, width and height of the clipped area, in the panel's local space.
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// NGUI builds every widget under the panel again here; this stand-in draws nothing.
	public void Refresh()
	{
	}
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
}
