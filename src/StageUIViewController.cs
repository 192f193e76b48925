/*
 * StageMapInfo pairs a stage number with its label, sprite and open flag, and
 * StageUIViewController keeps these entries in a public list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageMapInfo
{
    public int Stage_Number;     // 스테이지
    public UILabel Label_Stage;   // {스테이지 이름}
    public UISprite Sprite_Stage;

    public bool IsOpened;     // 스테이지 오픈여부
}

public class StageUIViewController : MonoBehaviour
{
    public List<StageMapInfo> StageList = new List<StageMapInfo>();  
}
