/*
 * Runs a visited friend's lobby screen and a sortable list of that friend's heroes.
 * OnFriendLobbyMenu shows the shared lobby view and camera, fills its team slots and hides the
 * town main menu; OffFriendLobbyMenu undoes this. OnFriendHeroList builds the hero items once,
 * resets the sort state and sorts by class. Sorting writes a composite key into each item's
 * GameObject name and then calls Reposition on the grid. The list and the sort flags are shared by
 * OnFriendHeroList, SortClass and SortLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FriendLobbyView : MonoBehaviour
{
    public FriendTownView _FriendTownView;

    public FriendTownMaster _FriendTownMaster;

    // My Town으로 가는 버튼
    public GameObject Obj_GoToFriendTown;

    // Friend Hero List 버튼
    public GameObject Obj_FriendHeroListBtn;

    // ^~~~^ Friend Hero List ^~~~^ //
    public GameObject Obj_FriendHeroList;
    public UIGrid Grid_FriendHeroList;

    public GameObject Obj_FriendHeroListPrefab;

    /// <summary>
    /// Holds item views in creation order. SortClass and SortLevel iterate this list, not the
    /// grid's children, so only items added here get renamed.
    /// </summary>
    public List<FriendHeroListItemView> List_FriendHeroView = new List<FriendHeroListItemView>();

    public UISprite SortClassArrow; // 클래스 정렬 버튼
    public UISprite SortLevelArrow; // 레벨 정렬 버튼
    /// <summary>
    /// Records which button sorted last. Pressing the same button again flips its direction;
    /// switching buttons keeps the stored direction of the newly chosen column.
    /// </summary>
    bool isButtonClass = true; // 어떤 버튼 정렬?
    bool isSortClassDes = false; // 내림차순: 참, 차순: 거짓
    bool isSortLevelDes = true; // 내림차순: 참, 차순: 거짓

    public UILabel Label_NowHeroCount;
    public UILabel Label_MaxHeroCount;

    bool bOpenFriendHeroList = false;

    void Update()
    {
        // While the list is open, the grid is laid out again every frame.
        if ( bOpenFriendHeroList == true )
        {
            Grid_FriendHeroList.Reposition();
        }
    }

    #region Friend Lobby

    /// <summary>
    /// The lobby view and its camera belong to FriendTownMaster and are shared with the town
    /// screen, so they are switched on here and off in OffFriendLobbyMenu.
    /// </summary>
    public void OnFriendLobbyMenu()
    {
        // On FriendLobby Camera
        _FriendTownMaster._LobbyView.gameObject.SetActive( true );
        _FriendTownMaster._LobbyView.Camera_Lobby.enabled = true;

        // Setting Lobby-Hero-Slot
        _FriendTownMaster._LobbyView.SettingTeamHeroFriendLobby( );

        Obj_GoToFriendTown.SetActive( true );
        Obj_FriendHeroListBtn.SetActive( true );
        Obj_FriendHeroList.SetActive( false );

        _FriendTownView.OffFriendTownMainMenu();

        if ( BackButtonManager.Instance != null )
        {
            // Registers OffFriendLobbyMenu as the back action for this object.
            BackButtonManager.Instance.AddBackMessage( this.gameObject, "OffFriendLobbyMenu" );
        }
    }
    public void OffFriendLobbyMenu()
    {
        Obj_GoToFriendTown.SetActive( false );
        Obj_FriendHeroListBtn.SetActive( false );
        Obj_FriendHeroList.SetActive( false );

        _FriendTownView.OnFriendTownMainMenu();

        // Off FriendLobby Camera
        _FriendTownMaster._LobbyView.gameObject.SetActive( false );
        _FriendTownMaster._LobbyView.Camera_Lobby.enabled = false;
    }

    #endregion

    #region Friend Hero List

    /// <summary>
    /// Items are only built when the grid has no children, so reopening reuses the existing items
    /// and list.
    /// </summary>
    public void OnFriendHeroList()
    {
        // Create FriendHeroListItem
        if( Grid_FriendHeroList.transform.childCount > 0 )
        {
        }
        else
        {
            CreateAllFriendHeroList( );
        }

        // Sort
        isButtonClass = true;
        // SortClass flips isSortClassDes because isButtonClass is true, so the list always opens
        // sorted by class descending with the arrow at 270 degrees.
        isSortClassDes = false;
        isSortLevelDes = true;
        SortClass();

        // On FriendHeroList
        Obj_FriendHeroList.SetActive( true );
        bOpenFriendHeroList = true;

        if ( BackButtonManager.Instance != null )
        {
            BackButtonManager.Instance.AddBackMessage( this.gameObject, "OffFriendHeroList" );
        }
    }
    public void OffFriendHeroList()
    {
        bOpenFriendHeroList = false;
        Obj_FriendHeroList.SetActive( false );
    }

    private void CreateAllFriendHeroList()
    {
        // Clearing only empties the list; it destroys no GameObjects. This is reached only when
        // the grid is empty.
        List_FriendHeroView.Clear();
        // Create HeroSelectList
        for ( int i = 0;i < UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector.Count;i++ )
        {
            TBL.WD_Hero.HeroBase.Values heroData = TableManager.GetHeroBase( UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[ i ].m_nHeroIndex );
            if( heroData == null )
            {
                // Heroes with no HeroBase entry get no item.
                continue;
            }
            GameObject obj = (GameObject)Instantiate( Obj_FriendHeroListPrefab , new Vector3( 0 , 0 , 0 ) , Quaternion.identity );
            FriendHeroListItemView _FriendHeroListItemView = obj.GetComponent<FriendHeroListItemView>( );
            _FriendHeroListItemView.SettingFriendHeroListInfo( UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[ i ] );
            // Reassigning the parent keeps the world transform, so local position and scale are
            // reset afterwards to fit the grid.
            obj.transform.parent = Grid_FriendHeroList.transform;
            obj.transform.localPosition = new Vector3( 0 , 0 , 0 );
            obj.transform.localScale = new Vector3( 1 , 1 , 1 );

            // 부모에게 UIPanel이 있으면 스크롤 뷰 출력시 클리핑
            if( obj.GetComponent<UIPanel>() != null )
            {
                Destroy( obj.GetComponent<UIPanel>() );
            }
            
            List_FriendHeroView.Add( _FriendHeroListItemView );
        }

        // Hero Count
        Label_NowHeroCount.text = UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector.Count.ToString();       // Now
        Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT ).GlobalTypeValue.ToString();      // Max
    }

    /// <summary>
    /// A first press after SortLevel keeps the last class direction; a repeat press inverts it.
    /// Keys have the form team_class_level_name.
    /// </summary>
    public void SortClass()
    {
        // 클래스 버튼의 재클릭이면 정렬 방향 바꾸기!
        if ( isButtonClass == true )
        {
            isSortClassDes = isSortClassDes == true? false : true;
        }
        // 정렬 방향에 따라 화살표 위, 아래로 출력!
        if ( isSortClassDes == true )
        {
            SortClassArrow.transform.localRotation = Quaternion.Euler( 0 , 0 , 270 );
        }
        else
        {
            SortClassArrow.transform.localRotation = Quaternion.Euler( 0 , 0 , 90 );
        }

        // 버튼 클릭 값 설정하기
        isButtonClass = true;


        for( int i = 0 ; i < List_FriendHeroView.Count ; i++ )
        {
            TBL.WD_Hero.HeroBase.Values heroData = TableManager.GetHeroBase( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex );
            if( heroData == null )
            {
                continue;
            }

            // 우선 선덕화 해주고,
            List_FriendHeroView[ i ].transform.name = string.Empty;
            StringBuilder _nowBuilder = new StringBuilder();

            // Team에 포함되어 있지 않으면 맨 뒤로
            if( isIncludeFriendHeroTeam( List_FriendHeroView[ i ]._VisitHeroInfo ) == false )
            {
                // A non-team hero gets group 9, which places it after team groups 1 to 3.
                _nowBuilder.Append( 9.ToString() );
            }
            // Team에 포함되어 있으면 랭크에 따라 앞으로 정렬
            else
            {
                _nowBuilder.Append( GetFriendHeroTeamNumber( List_FriendHeroView[ i ]._VisitHeroInfo ).ToString() );
            }

            int classValue = 0;
            if( isSortClassDes == true )
            {
                // Subtracting from 999 inverts the order, so a higher class gives a smaller value.
                classValue = 999 - TableManager.GetHeroBase( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex ).Class;
            }
            else
            {
                classValue = TableManager.GetHeroBase( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex ).Class;
            }
            _nowBuilder.Append( "_" );
            _nowBuilder.Append( classValue.ToString() );

            // In this key the level is always inverted, so within the same team group and class a
            // higher level comes first.
            int LevelValue = 999 - List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroLevel;
            _nowBuilder.Append( "_" );
            _nowBuilder.Append( LevelValue.ToString() );
            _nowBuilder.Append( "_" );
            _nowBuilder.Append( TableManager.GetHeroName( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex ) );
            
            // Example: a hero in a group-2 slot with class 3 and level 45, sorted descending, gets
            // "2_996_954_" followed by its name.
            List_FriendHeroView[ i ].transform.name = _nowBuilder.ToString( );
        }
        Grid_FriendHeroList.Reposition();
    }

    /// <summary>
    /// This mirrors SortClass, but level is the second field and class, always descending, is the
    /// third.
    /// </summary>
    public void SortLevel()
    {
        // 레벨 버튼의 재클릭이면 정렬 방향 바꾸기!
        if ( isButtonClass == false ) 
        {
            isSortLevelDes = isSortLevelDes == true ? false : true;
        }
        // 정렬 방향에 따라 화살표 위, 아래로 출력!
        if ( isSortLevelDes == true )
        {
            SortLevelArrow.transform.localRotation = Quaternion.Euler( 0 , 0 , 270 );
        }
        else
        {
            SortLevelArrow.transform.localRotation = Quaternion.Euler( 0 , 0 , 90 );
        }

        // 버튼 클릭 값 설정하기
        isButtonClass = false;


        for( int i = 0 ; i < List_FriendHeroView.Count ; i++ )
        {
            TBL.WD_Hero.HeroBase.Values heroData = TableManager.GetHeroBase( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex );
            if( heroData == null )
            {
                continue;
            }

            // 우선 선덕화 해주고,
            List_FriendHeroView[ i ].transform.name = string.Empty;
            StringBuilder _nowBuilder = new StringBuilder();

            // Team에 포함되어 있지 않으면 맨 뒤로
            if( isIncludeFriendHeroTeam( List_FriendHeroView[ i ]._VisitHeroInfo ) == false )
            {
                _nowBuilder.Append( 9.ToString() );
            }
            // Team에 포함되어 있으면 랭크에 따라 앞으로 정렬
            else
            {
                _nowBuilder.Append( GetFriendHeroTeamNumber( List_FriendHeroView[ i ]._VisitHeroInfo ).ToString() );
            }

            int LevelValue = 0;
            if( isSortLevelDes == true )
            {
                LevelValue = 999 - List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroLevel;
            }
            else
            {
                LevelValue = List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroLevel;
            }
            _nowBuilder.Append( "_" );
            // D3 pads the level to three digits. For example, level 7 ascending becomes "007" and
            // level 45 descending becomes "954".
            _nowBuilder.Append( string.Format( "{0:D3}" , LevelValue ) );
            
            int classValue =  999 - TableManager.GetHeroBase( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex ).Class;
            _nowBuilder.Append( "_" );
            _nowBuilder.Append( classValue.ToString() );
            _nowBuilder.Append( "_" );
            _nowBuilder.Append( TableManager.GetHeroName( List_FriendHeroView[ i ]._VisitHeroInfo.m_nHeroIndex ) );

            List_FriendHeroView[ i ].transform.name = _nowBuilder.ToString( );
        }
        Grid_FriendHeroList.Reposition();
    }

    bool isIncludeFriendHeroTeam( WD_Struct.VisitHeroInfo _HeroInfo )
    {
        // Any slot index above zero counts as being on a team.
        if( _HeroInfo.m_nHeroSlotIndex > 0 )
        {
            return true;
        }
        return false;
    }

    int GetFriendHeroTeamNumber( WD_Struct.VisitHeroInfo _HeroInfo )
    {
        // Each group's A, L and R slots map to that group's number. A positive slot index outside
        // these cases returns -1, and that value is written into the sort key.
        switch( _HeroInfo.m_nHeroSlotIndex )
        {
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G1_A:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G1_L:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G1_R:
            {
                return 1;
            }
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G2_A:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G2_L:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G2_R:
            {
                return 2;
            }
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G3_A:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G3_L:
            case ( int ) TBL.WD_Hero.LOBBY_HERO_SLOT.LHS_G3_R:
            {
                return 3;
            }
        }
        return -1;
    }

    #endregion
}
