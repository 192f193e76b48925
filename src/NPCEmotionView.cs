using UnityEngine;

/// <summary>
/// NPC 말풍선. NPC의 말풍선 같은경우 이 스크립트 적용
/// </summary>
public class NPCEmotionView : MonoBehaviour
{
	// 말풍선 사라잘 시간. 0이면 영구적으로 남아있는다.
	public float			DestoryTime = 0;
	/// <summary>
	/// Counts up every frame, even when DestoryTime is 0 and no removal is pending.
	/// </summary>
	float					_elaspeTime = 0;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		_elaspeTime += Time.deltaTime;
		// 제거 대기 시간이 설정되어 있으면,
		if(DestoryTime > 0)
		{
			// The check is strictly greater, so the bubble disappears on the first frame after
			// DestoryTime has passed.
			if(_elaspeTime > DestoryTime)
			{
				// 설정된 시간이 지나면 말풍선 삭제
				Destroy(this.gameObject);
			}
		}
	}
}
