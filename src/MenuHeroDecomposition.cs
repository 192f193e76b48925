/*
 * Holds the hero decomposition menu's references: hero lists and prefabs, the accept, info and
 * notice windows, effects, sort arrows and the mana label. Its own logic only opens and closes a
 * simple result window that shows an amount of soul, registering the close with the back button
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuHeroDecomposition : MonoBehaviour {
	
	public UILabel Label_Title;
	public UILabel Label_NowHeroCount;
	public UILabel Label_MaxHeroCount;
	public UILabel Label_HeroEmpty;
	public UILabel Label_Reward;
	
	public UIDraggablePanel DPanel_HeroList;
	public UIGrid Grid_HeroList;
	public GameObject HeroListItemPrefab;
	
	public UIGrid Grid_DeComHeroList;
	public GameObject DeComHeroListItemPrefab;
	public GameObject DeComHeroPopuoListItemPrefab;
	public GameObject Obj_HeroDecompositionAcceptWindow;
	public UIGrid Grid_DeComAcceptList;
	public UILabel Label_DecomSoulNotice1;
	public UILabel Label_DecomSoulNotice2;
	public GameObject Obj_InfoWindow;
	public DecompositionHeroResultView _DecompositionHeroResultView;
	public GameObject Obj_HeroList;		//분해창의 리스트를 보여준다.
	public HeroDecompositionPosView _HeroDecompositionPosView;
	
	public GameObject Obj_EffectBlock;
	public GameObject Obj_EffectParent_1;
	public GameObject Obj_EffectParent_2;
	public GameObject Obj_EffectParent_3;
	public GameObject Obj_EffectPrefab_1;
	public GameObject Obj_EffectPrefab_2;
	public GameObject Obj_EffectPrefab_3;
	
	public GameObject Obj_NeedDelete_1;
	public GameObject Obj_NeedDelete_2;
	public GameObject Obj_NeedDelete_3;
	
	public GameObject Obj_NoticeWindow;
	public UILabel Label_NoticeMsg;
	public UILabel Label_NoticeTitle;
	
	public GameObject CloseButton;
	
	public GuideViewController _GuideViewController;
	public AudioClip AudioClip_DeCompositionEffect;
	
	public GameObject Obj_FadeEffect;
	
	public List<GameObject> List_EffectOffUI = new List<GameObject>();
	public List<UIButtonMessage> List_BtnMsg = new List<UIButtonMessage>();
	
	public UISprite SortClassArrow;
	public UISprite SortLevelArrow;	
	
	public UIImageButton Btn_DoDeComposition;	
	public UILabel	Label_NeedMana;

	public GameObject Obj_SimpleResultWindow;						// 영혼의 항아리 열때도 한방연출이 필요하다 그 때 사용될 간단한? 창들
	public UILabel	Label_SimpleResult_GetSoul;
	
	public GameObject Obj_SimpleEffect;								// 한방분해 연출 이펙트
	public List<GameObject> List_SimpleEffect = new List<GameObject>(); 	// 한방분해 되면서 끄면 안되는 것들
	/// <summary>
	/// Duration in seconds for the simple decomposition effect, 3 by default and editable in the
	/// inspector.
	/// </summary>
	public float SimpleEffectDelaytime = 3.0f;								// 한방분해 연출 지속시간
		
	/// <summary>
	/// Nothing happens if the window is unassigned, and the back message is registered only when
	/// the window opens; the label is optional.
	/// </summary>
	public void OpenSimpleResult(int GetSoul)
	{
		if(null != Obj_SimpleResultWindow)
		{
			Obj_SimpleResultWindow.SetActive(true);
			
			if (null != Label_SimpleResult_GetSoul)
			{
				// The label gets TownMaster's formatted text for the amount, not a raw number.
				Label_SimpleResult_GetSoul.text = TownMaster.Instance.NumberFormatConverter(GetSoul);
			}

			//뒤로가기 메시지 등록
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseSimpleResult");										
		}		
	}
	
	/// <summary>
	/// Does nothing if the window is unassigned; the label keeps its last text.
	/// </summary>
	public void CloseSimpleResult()
	{
		if(null != Obj_SimpleResultWindow)
		{
			Obj_SimpleResultWindow.SetActive(false);
		}
	}	
}
