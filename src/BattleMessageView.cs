using UnityEngine;

/// <summary>
/// Bottom pop-up message. Only one stays alive under the same parent, and it scales out and
/// destroys itself after DestroyTime seconds.
/// </summary>
public class BattleMessageView : MonoBehaviour
{
    public UILabel MessageText;             // 하단 메세지 뷰 텍스트
    public UISprite MessageMark;            // 하단 메세지 이미지
    public float DestroyTime;               // 하단 메세지 출력 시간(시간 만큼 출력되고, 파괴됨
    private float _elapseTime;              // 타이머 변수
    private BattleMessageView OldMessages;  //하나만 뜨게 하기위해 사용중인 임시 변수
    private bool IsDestroyReady;            //삭제 준비가 되어 있는지 체크해주는 변수
    /// <summary>
    /// Any older message sharing this parent is destroyed, keeping only the newest one.
    /// </summary>
    private void Start()
    {
        _elapseTime = 0f;
        if (transform.parent.GetComponentsInChildren<BattleMessageView>() != null)
        {
            BattleMessageView[] ary = transform.parent.GetComponentsInChildren<BattleMessageView>();
            if (ary != null)
            {
                for (int i = 0; i < ary.Length; i++)
                {
                    if (ary[i] != this.gameObject.GetComponent<BattleMessageView>())
                    {
                        Destroy(ary[i].gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once the time is up, only the tweens in group 1 are played. The object is destroyed when its
    /// x scale falls to 0.001 or less, so those tweens must shrink the root transform or it is
    /// never removed.
    /// </summary>
    private void Update()
    {
        _elapseTime += Time.deltaTime;
        if (_elapseTime >= DestroyTime)
        {
            _elapseTime = 0f;
            TweenScale[] Tween = this.GetComponentsInChildren<TweenScale>();
            for (int i = 0; i < Tween.Length; i++)
            {
                if (Tween[i].tweenGroup == 1)
                {
                    Tween[i].enabled = true;
                    Tween[i].Play(true);
                }
            }

            IsDestroyReady = true;
        }

        if (IsDestroyReady)
        {
            if (this.gameObject.transform.localScale.x <= 0.001f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    //메세지 뷰가 삭제되는 시간을 변경하는 함수
    public void SetDestroyTime(float time)
    {
        DestroyTime = time;
    }

    //메세지 뷰가 무한으로 출력되는 함수
    public void SetInfinite()
    {
        // This is not truly infinite: the message still closes after 9999 seconds.
        DestroyTime = 9999f;
    }
}
