/*
 * Moves a skill effect to an end point along a curve, on a fixed real-time tick of 0.02 seconds
 * with a speed that grows each tick. SetTargetPosition must run first, setting the start time, the
 * end point and a random intermediate point. Each tick the object moves toward the intermediate
 * point while that point moves toward the end. The object destroys itself on arrival or once the
 * battle leaves the Battle state.
 */
using UnityEngine;

public class SkillTriggerEffectController : MonoBehaviour {

	public float targetStep = 5f;	//가고자 하는 목표 속도
	public float accelate = 0.4f;		// 가속값	

	private Vector3 EndTargetPos;
	private Vector3 PreviousTargetPos;	
	private float OncePerFrameTime = 0.02f;	// 1초에 50번 움직이게 된다.
	private float step; //다음 움직일 주기
	private float NowRemainTime;		//default 값으로 다음 프레임은 무조건 실행 된다.
	private float startTime;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// realtimeSinceStartup makes ticks ignore timeScale; at most one step runs per Update even
		// if several ticks elapsed.
		NowRemainTime = OncePerFrameTime - (Time.realtimeSinceStartup - startTime);
		if(NowRemainTime < 0)
		{
			startTime = Time.realtimeSinceStartup;
			// step starts at 0 and grows by accelate times deltaTime per tick, e.g. 0.4 × 0.02 =
			// 0.008 at 50 frames per second.
			step = IncrementSpeed(step, targetStep, accelate);
			
			this.transform.position = Vector3.MoveTowards(this.transform.position, PreviousTargetPos, step);
			PreviousTargetPos = Vector3.MoveTowards(PreviousTargetPos, EndTargetPos, step);
			if(IsArriveTarget() || NewBattleMaster.Instance.GetBattleState() != NewBattleMaster.BattleState.Battle)
			{
				Release();
			}
		}

	}
	
	public void SetTargetPosition(Vector3 pos)
	{
		startTime = Time.realtimeSinceStartup;
		EndTargetPos = pos;
		EndTargetPos.z = -1;
		
		// Integer Random.Range excludes the upper bound, so rand is 0, 1 or 2, picking the
		// top-left, bottom-left or top-right span; x is random between that span's two markers, y
		// comes from the first marker.
		int rand = Random.Range(0, 3);
		Vector3 temp = Vector3.zero;
		if(rand == 0)
		{
			temp = new Vector3(NewBattleUI_InBattle.Instance.TopLeftPos[0].position.x, NewBattleUI_InBattle.Instance.TopLeftPos[0].position.y, -1);	
			temp.x = Random.Range(NewBattleUI_InBattle.Instance.TopLeftPos[0].position.x, NewBattleUI_InBattle.Instance.TopLeftPos[1].position.x);
		}
		else if(rand == 1)
		{
			temp = new Vector3(NewBattleUI_InBattle.Instance.BottomLeftPos[0].position.x, NewBattleUI_InBattle.Instance.BottomLeftPos[0].position.y, -1);	
			temp.x = Random.Range(NewBattleUI_InBattle.Instance.BottomLeftPos[0].position.x, NewBattleUI_InBattle.Instance.BottomLeftPos[1].position.x);
		}
		else
		{
			temp = new Vector3(NewBattleUI_InBattle.Instance.TopRightPos[0].position.x, NewBattleUI_InBattle.Instance.TopRightPos[0].position.y, -1);	
			temp.x = Random.Range(NewBattleUI_InBattle.Instance.TopRightPos[0].position.x, NewBattleUI_InBattle.Instance.TopRightPos[1].position.x);
		}

		
		PreviousTargetPos = temp; 
	}

	private bool IsArriveTarget()	
	{
		// Squared distance under 0.001 means within about 0.03 units of the end point.
		if((EndTargetPos - transform.position).sqrMagnitude < 0.001f)
		{
			return true;	
		}
		return false;
	}
	
	/// <summary>
	/// 원하는 속도를 만들어 준다.
	/// </summary>
	/// <returns>현재의 움직이는 속도</returns>
	/// <param name="n">현재 속도</param>
	/// <param name="target">원하는 속도</param>
	/// <param name="a">가속도</param>
	private float IncrementSpeed(float n, float target, float a)
	{
		if(n == target)
		{	
			return n;
		}
		else       
		{
			n += a * Time.deltaTime;   
			return n;
		}
	}

	public void Release()
	{
		Destroy(this.gameObject);
	}
}
