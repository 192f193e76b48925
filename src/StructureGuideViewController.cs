/*
 * Runs a building-guide panel in which at most one of nine guide pages shows at a time. OpenGuide
 * does nothing while a tutorial plays. Otherwise it shows the root panel, checks the default
 * checkbox and resets to the resource page. It also registers the name "CloseStructureGuide" with
 * the back-button manager so the back key can close the panel. Each View method sets all nine page
 * objects, turning one on and the rest off, so whichever was called last decides the visible page.
 */
using UnityEngine;

public class StructureGuideViewController : MonoBehaviour 
{
	public GameObject Obj_StructureGuideView;
	public GameObject Obj_ResourceGuide;
	public GameObject Obj_BarrackGuide;
	public GameObject Obj_ArmyCampGuide;
	public GameObject Obj_StorageGuide;
	public GameObject Obj_BlacksmithGuide;
	public GameObject Obj_GemRefineryGuide;
	public GameObject Obj_ChampionAltarGuide;
	public GameObject Obj_CrystalGuardianGuide;
	public GameObject Obj_ArchitectCampGuide;
	
	/// <summary>
	/// Re-checked on every open together with ViewResourceGuide, so the checkbox state and the
	/// shown page are reset at the same time.
	/// </summary>
	public UICheckbox DefualtCheckBox;

	public void OpenGuide()
	{
		// During a tutorial the guide stays closed, and no back-button entry is added.
		if( GlobalData.Instance.IsTutorialPlaying == true )
			return;

		// When no root panel is assigned the method does nothing at all, including the back-button
		// registration below.
		if( Obj_StructureGuideView != null )
		{
			Obj_StructureGuideView.SetActive( true );

			if( DefualtCheckBox != null )
				DefualtCheckBox.isChecked = true;

			// The guide always reopens on the resource page, whatever page was showing when it was
			// last closed.
			ViewResourceGuide();

			// The string must match the CloseStructureGuide method name exactly; renaming that
			// method without changing this string would stop the back key from closing the panel.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseStructureGuide");
		}
	}

	public void CloseStructureGuide()
	{
		if( Obj_StructureGuideView != null )
		{
			// Only the root is hidden; the page objects keep their state until OpenGuide resets
			// them.
			Obj_StructureGuideView.SetActive( false );
		}
	}

	/// <summary>
	/// None of the View methods null-check the page fields, so every one of the nine must be
	/// assigned or the call throws. A new guide page needs a line in every View method, or it stays
	/// visible next to the others.
	/// </summary>
	public void ViewResourceGuide()
	{
		Obj_ResourceGuide.SetActive( true );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewBarrackGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( true );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewArmyCampGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( true );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewStorageGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( true );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewBlacksmithGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( true );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewGemRefineryGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( true );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}
	
	public void ViewChampionAltarGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( true  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewCrystalGuardianGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( true  );
		Obj_ArchitectCampGuide.SetActive( false );
	}

	public void ViewArchitectCampGuide()
	{
		Obj_ResourceGuide.SetActive( false );
		Obj_BarrackGuide.SetActive( false );
		Obj_ArmyCampGuide.SetActive( false );
		Obj_StorageGuide.SetActive( false );
		Obj_BlacksmithGuide.SetActive( false );
		Obj_GemRefineryGuide.SetActive ( false );
		Obj_ChampionAltarGuide.SetActive( false  );
		Obj_CrystalGuardianGuide.SetActive( false  );
		Obj_ArchitectCampGuide.SetActive( true );
	}
}
