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
	protected bool mChanged = true;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	public bool hasChanged { get { return mChanged; } }

	public void MarkAsChanged() { mChanged = true; }

	/// Takes in the pending change (NGUI rebuilds the geometry here; this stand-in draws nothing).
	public void Update()
	{
		mChanged = false;
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; mChanged = true; } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	/// The filled part of the sprite, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v) { mFillAmount = v; mChanged = true; }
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
			if (mText != value) { mText = value; mChanged = true; }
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
		set { if (mMat != value) { mMat = value; mChanged = true; } }
	}

	public Texture mainTexture
	{
		get { return mTex; }
		set { if (mTex != value) { mTex = value; mChanged = true; } }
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

	/// Marks every widget under the panel as changed so that it is built again.
	public void Refresh()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
			w.MarkAsChanged();
	}
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
}
