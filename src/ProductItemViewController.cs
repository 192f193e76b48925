/*
 * Extends the product view so that, when the selected building is the gem stone shop, a gem-mix
 * shortcut appears beside the cash button, with a sprite chosen by whether the town's gem-mix
 * building exists and is not being built or upgraded. GoToGemMix runs the same two checks but
 * warns on each failure before selecting that building and opening its view.
 */
using UnityEngine;
using Attr = WD_Define;

public class ProductItemViewController : ProductViewController 
{
	// 젬 조합 합성버튼
	public GameObject Obj_UseCash;				// 캐쉬 사용 버튼
	public GameObject Obj_GoToGemMix;			// 젬조합 이동
	public UIImageButton ImageButton_GoToGemMix;
	public UISprite		 Image_GoToGemMix;
	
	public override void UIOn()
	{
		base.UIOn();
		// Both branches set the cash button's position, so the layout never depends on which
		// building was shown before.
		if( SelectBuildingScript.Type == Attr.BUILDING_TYPE.BT_GEMSTONESHOP )
		{
			Obj_UseCash.transform.localPosition = new Vector3( -150.0f, -29.0f, 5.0f );
			Obj_GoToGemMix.SetActive( true );

			if( CheckGemMixAvailable() )
			{
				// All four button states and the image get one sprite, so hover or press never
				// changes the look; only availability decides it.
				ImageButton_GoToGemMix.normalSprite = "Button08";
				ImageButton_GoToGemMix.hoverSprite = "Button08";
				ImageButton_GoToGemMix.pressedSprite = "Button08";
				ImageButton_GoToGemMix.disabledSprite = "Button08";
				Image_GoToGemMix.spriteName = "Button08";
			}
			else
			{
				ImageButton_GoToGemMix.normalSprite = "Button09";
				ImageButton_GoToGemMix.hoverSprite = "Button09";
				ImageButton_GoToGemMix.pressedSprite = "Button09";
				ImageButton_GoToGemMix.disabledSprite = "Button09";
				Image_GoToGemMix.spriteName = "Button09";
			}
		}
		else
		{
			Obj_UseCash.transform.localPosition = new Vector3( 15.0f, -29.0f, 5.0f );
			Obj_GoToGemMix.SetActive( false );
		}
	}
	
	// 젬조합 건물로 이동 : 버튼 액션
	public void GoToGemMix()
	{
		if( TownMaster.Instance.IsExistGemMixMyTown() == false )
		{
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350001905 ) );
			return;
		}

		// A building that exists but is building or upgrading gets a different warning from the
		// missing case.
		if( TownMaster.Instance.GetGemMixBuildingScriptMyTown().BuildingState == Attr.BUILDING_STATE.BS_BUILD ||
		    TownMaster.Instance.GetGemMixBuildingScriptMyTown().BuildingState == Attr.BUILDING_STATE.BS_UPGRADE )
		{
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350001906 ) );
			return;
		}
		
		TownMaster.Instance._BuildController.SelectedObstacle = TownMaster.Instance.GetGemMixBuildingScriptMyTown().gameObject;
		TownMaster.Instance.TownMainView.InvokeOpenView( TownMainViewController.ViewType.BT_GemMix );
	}

	// 젬조합 가능 여부 체크 : 젬조합이 없거나 짖기/업그레이드 중
	private bool CheckGemMixAvailable()
	{
		// These conditions match GoToGemMix, so the sprite shows whether a press will reach the
		// gem-mix view.
		if( TownMaster.Instance.IsExistGemMixMyTown() == false )
			return false;

		if( TownMaster.Instance.GetGemMixBuildingScriptMyTown().BuildingState == Attr.BUILDING_STATE.BS_BUILD ||
			TownMaster.Instance.GetGemMixBuildingScriptMyTown().BuildingState == Attr.BUILDING_STATE.BS_UPGRADE )
			return false;

		return true;
	}

}
