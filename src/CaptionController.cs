/*
 * Loads subtitle rows from the table into a list of timed captions, then shows them one at a time
 * on the first label while the linked media player is playing. Init rebuilds the list and resets
 * the cursor; it runs from Start and is also called by CustomMediaController on enable and
 * disable. Update moves the cursor forward, acting only when the seek position divided by 1000
 * changes.
 */
using UnityEngine;

using ReaL;

using WD_TABLE = TBL;

[System.Serializable]
public class Caption
{
    public float startPos;
    public float endPos;
    public string captionContent;
    public Caption()
    {

    }
    
}
public class CaptionController : MonoBehaviour
{

    public BetterList<Caption> _captionList = new BetterList<Caption>();
    public CustomMediaController CMCtrl;
    public UILabel[] Label_Captions;

    public int _currentCaption;
    int CaptionCount;
    int useLabel;
    int nPrevCaption = -1;

    /// <summary>
    /// Probes table indices upward from 0, skipping indices that have no row, until it has
    /// collected as many captions as the table count. For example, rows at 0, 2 and 3 with a count
    /// of 3 make it probe 0 to 3.
    /// </summary>
    public void Init()
    {
        CaptionCount = 0;
        _currentCaption = 0;
        nPrevCaption = -1;
        if (this._captionList.Count != 0)
        {
            _captionList.Clear();			
        }

        if (!TableManager.isLoaded)
        {
            TableManager.LoadTable();
        }
        int nTotalCount = WD_TABLE.WD_String.Subtitles.list.Count;

        int nIndex = 0;

        while (CaptionCount < nTotalCount)
        {
            WD_TABLE.WD_String.Subtitles.Values kSubtitleValue = TableManager.GetSubtitleBaseInfo(nIndex);
            if (kSubtitleValue != null)
            {
                Caption NewCaption = new Caption();
                NewCaption.startPos = kSubtitleValue.Subtitles_TimeStart;
                NewCaption.endPos = kSubtitleValue.Subtitles_TimeEnd;
                NewCaption.captionContent = kSubtitleValue.Subtitles;

                _captionList.Add(NewCaption);
             
                ++CaptionCount;
                
            }
            ++nIndex;
        }
    }
    void Start()
    {
        Init();
    }
    void Update()
    {
        if(CMCtrl == null || CMCtrl.mSourceMedia == null || CMCtrl.mSourceMedia.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            return;
        }

        int nCurrentTime = CMCtrl.mSourceMedia.GetSeekPosition() / 1000;

        if (nPrevCaption != nCurrentTime)
        {
            // Both comparisons are strict. A caption with start 3 and end 5 shows at seconds 4 and
            // 5. At 6 both tests pass, so the text is set, then cleared, and the cursor moves on.
            if (nCurrentTime > _captionList[_currentCaption].startPos)
            {

                Label_Captions[0].text = _captionList[_currentCaption].captionContent;

            }
            if (nCurrentTime > _captionList[_currentCaption].endPos)
            {
                Label_Captions[0].text = string.Empty;
                if (_currentCaption < (_captionList.Count-1))
                    _currentCaption++;
            }

            nPrevCaption = nCurrentTime;
        }
    }

    void checkCurrentCaption()
    {
        useLabel = (useLabel == 0) ? 1 : 0;

        _currentCaption++;
    }
    
}
