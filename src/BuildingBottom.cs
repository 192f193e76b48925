/*
 * Shows a building's base in one of three looks (normal, green or red) by switching child objects,
 * and can also swap in a ruin material and turn a base effect on or off. The current look is kept
 * in m_eType, so a request for the look already shown is skipped.
 */
using UnityEngine;

public class BuildingBottom : MonoBehaviour 
{
	public Renderer kRenderer = null;
    public Material RuinMaterial = null;
	
	public enum BottomType { Normal, Enable, Disable };
	/// <summary>
	/// Because this starts as Normal, a first request for Normal switches nothing, and the children
	/// keep their scene states.
	/// </summary>
	private BottomType m_eType = BottomType.Normal;
	public Transform Object_Bottom = null;
	public Transform Object_GreenBottom = null;
	public Transform Object_RedBottom = null;

	public GameObject Obj_BottomEffect = null;
	
	public BottomType GetBottomType()
	{ 
		return m_eType; 
	}

    public void ChangeMaterialToRuin() 
    {
        if (RuinMaterial != null) 
        {
            if (kRenderer != null)
            {
                // kRenderer is used when it is assigned, and the component's own renderer is the
                // fallback.
                kRenderer.sharedMaterial = RuinMaterial;
            }
            else if (renderer != null)
            {
                renderer.sharedMaterial = RuinMaterial;
            }
        }
    }

	public void ShowBottom()
	{
		kRenderer.enabled = true;
	}

	public void ChangeBottomType(BottomType eType)
	{
		// 셋팅하려는 타입과
		// 이전 타입이 같다면 갱신하지 않는다.
		if(m_eType == eType)
			return;
		
		// Returning before m_eType is set keeps the recorded type in line with what is shown when
		// a child is missing.
		if(Object_Bottom == null || Object_GreenBottom == null || Object_RedBottom == null)
			return;
		
		m_eType = eType;
		
		if(eType == BottomType.Normal)
		{
			Object_Bottom.gameObject.SetActive(true);
			Object_GreenBottom.gameObject.SetActive(false);
			Object_RedBottom.gameObject.SetActive(false);
		}
		else if( eType == BottomType.Enable )
		{
			Object_Bottom.gameObject.SetActive(false);
			Object_GreenBottom.gameObject.SetActive(true);
			Object_RedBottom.gameObject.SetActive(false);
		}
		else
		{
			Object_Bottom.gameObject.SetActive(false);
			Object_GreenBottom.gameObject.SetActive(false);
			Object_RedBottom.gameObject.SetActive(true);
		}
	}

	public void OnBottomEffect()
	{
		if(Obj_BottomEffect != null)
		{
			Obj_BottomEffect.SetActive(true);
		}
	}

	public void OffBottomEffect()
	{
		if(Obj_BottomEffect != null)
		{
			Obj_BottomEffect.SetActive(false);
		}
	}
}
