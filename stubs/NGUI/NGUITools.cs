// Stands in for NGUI 2.x NGUITools: the helper functions the game calls.
using System.Text;
using UnityEngine;

static public class NGUITools
{
	/// Puts the object and everything below it on the given layer.
	static public void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, n = t.childCount; i < n; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// Detaches a game object from its parent before destroying it, so the parent's children are
	/// counted without it at once.
	static public void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	static public bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// Removes colour codes such as [FF0000] and the closing [-] from label text.
	static public string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '[')
			{
				if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') { i += 2; continue; }
				if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6)) { i += 7; continue; }
			}
			sb.Append(c);
		}
		return sb.ToString();
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
			if (!System.Uri.IsHexDigit(s[i])) return false;
		return true;
	}
}
