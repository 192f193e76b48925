using System.Collections.Generic;

using UnityEngine;

public class FriendListView : MonoBehaviour
{
    // ^~~~~^ List Top Panel ^~~~~^ //
    public GameObject FriendListTopObj; // Top 패널

    // ^~~~~^ List Bottom Panel ^~~~~^ //
    public UIGrid FriendListGrid; // DraggablePanel's Grid
    public GameObject FriendListItemPrefab; // Item 프리팹

    public UIDraggablePanel DPanel_FriendList;

    /// <summary>
    /// Current and maximum friend counts, shown as separate labels.
    /// </summary>
    public UILabel FriendListNowCount; // 친구 수
    public UILabel FriendListMaxCount;

    /// <summary>
    /// Current and maximum page numbers for the friend list.
    /// </summary>
    public UILabel FriendListNowPage; // 현재 페이지
    public UILabel FriendListMaxPage; // 최대 페이지
}
