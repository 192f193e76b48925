/*
 * Holds the widgets and identifiers for one received-message row, including the sender's FriendSeq
 * and server seq set at runtime, and toggles its new-message marker.
 */
using TORROVIK.WDNetwork.RecvStruct;
using TORROVIK.WDNetwork.SendStruct;
using System;
using TBL;
using TORROVIK.WDNetwork.Manager;
using WD;
using TORROVIK.WDNetwork.ServerConfig;
using UnityEngine;


public class MyReceiveMsgListItemView : MonoBehaviour 
{
    public int MsgIndex;

    public UISprite UserImg;

    public UILabel User_Name;

    public UILabel User_Level;

    public UILabel RemainTime;

    public UILabel Msg;

    public UIButtonMessage VisitUserMsg;
    
    public UIButtonMessage SendMsgMsg;

    [System.NonSerialized,HideInInspector]
    public long FriendSeq;
    [System.NonSerialized,HideInInspector]
    public byte byServerSeq;

    public GameObject NewObject;

    public void OffNewMsg()
    {
        // Rows with no marker assigned are left as they are, so both toggles do nothing then.
        if(NewObject != null)
        {
            NewObject.SetActive(false);
        }
    }

    public void OnNewMsg()
    {
        if (NewObject != null)
        {
            NewObject.SetActive(true);
        }
    }
}
