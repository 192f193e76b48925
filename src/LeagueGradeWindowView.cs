/*
 * Popup that shows a grade emblem and a description line, either for a guild grade change or for a
 * ranking grade. Opening it registers CloseLeagueGradeWindow with the back button manager so the
 * back key closes it.
 */
using UnityEngine;

public class LeagueGradeWindowView : MonoBehaviour 
{
	public UISprite Spr_GradeBG;
	public UISprite Spr_Grade;
	public UILabel Label_Desc;

	public void OpenLeagueGradeWindow()
	{
		gameObject.SetActive( true );

		BackButtonManager.Instance.AddBackMessage( gameObject, "CloseLeagueGradeWindow", null );
	}

	public void CloseLeagueGradeWindow()
	{
		gameObject.SetActive( false );
	}
	
	//점령 시 보여주는 UI
	public void SettingGuildGradeChange( WD_GuildStruct.GuildDetailInfo Info )
	{
		TownMaster.Instance.SetGuildClassImage( ref Spr_GradeBG, ref Spr_Grade, Info.m_nCurrentGrade );
		
		string GradeName = TableManager.GetGuildClassName( GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade );
		
		string StrData = TableManager.GetETCString( 350002080 );
		StrData = StrData.Replace( "%1", GradeName );
		
		Label_Desc.text = StrData;
	}

	/// <summary>
	/// Grade 0 closes the window. A grade missing from the ranking table changes nothing. Otherwise
	/// the emblem comes from the table entry and kind picks one of three texts: 0, 1, or any other
	/// value. In each, "%1" becomes the player's nickname and "%2" the class name for the grade.
	/// </summary>
	public void SettingGradeInfo( int grade, int kind )
	{
		if( grade != 0 )
		{
			if( TBL.WD_SingleRanking.SingleRankingInfo.map.ContainsKey( (short)grade ) )
			{
				Spr_GradeBG.atlas = BundleResources.Load( "Atlases/" + TBL.WD_SingleRanking.SingleRankingInfo.map[ (short)grade ].AtlasName, typeof(UIAtlas) ) as UIAtlas;
				Spr_GradeBG.spriteName = TBL.WD_SingleRanking.SingleRankingInfo.map[ (short)grade ].SpriteName;
				Spr_Grade.spriteName = TBL.WD_SingleRanking.SingleRankingInfo.map[ (short)grade ].SpriteName2;

				if( kind == 0 )
				{
					string StrData = TableManager.GetETCString( 350002032 );
					StrData = StrData.Replace( "%1", UserDataManager.Instance.GetMyNick() );
					StrData = StrData.Replace( "%2", TableManager.GetETCString( TableManager.GetClassNameIndexForRankingClass( grade ) ) );
					
					Label_Desc.text = StrData;
				}
				else if( kind == 1 )
				{
					string StrData = TableManager.GetETCString( 350002033 );
					StrData = StrData.Replace( "%1", UserDataManager.Instance.GetMyNick() );
					StrData = StrData.Replace( "%2", TableManager.GetETCString( TableManager.GetClassNameIndexForRankingClass( grade ) ) );
					
					Label_Desc.text = StrData;
				}
				else
				{
					string StrData = TableManager.GetETCString( 350002034 );
					StrData = StrData.Replace( "%1", UserDataManager.Instance.GetMyNick() );
					StrData = StrData.Replace( "%2", TableManager.GetETCString( TableManager.GetClassNameIndexForRankingClass( grade ) ) );
					
					Label_Desc.text = StrData;
				}
			}
		}
		else
		{
			CloseLeagueGradeWindow();
		}
	}
}
