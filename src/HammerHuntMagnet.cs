using UnityEngine;
using HammerHunt.GameManager;

/// <summary>
/// Hammer hunt magnet. => Target에 가까워질 때 까지 계속 추적.
/// 목표에게 Magnetic보낼 때 사용
/// </summary>
public class HammerHuntMagnet : MonoBehaviour
{
    /// <summary>
    /// 타켓.
    /// </summary>
    public Transform Target;

    /// <summary>
    /// 현재 속도.
    /// </summary>
    public Vector3 curVel;

    /// <summary>
    /// 속도 감쇄
    /// </summary>
    public float damp;

    /// <summary>
    /// 근거리 판단(멀어지는 것에 비례 계산)
    /// </summary>
	public float dp;

    /// <summary>
    /// 거리를 구하는 계산값
    /// </summary>
	float dp_calc_val;

    /// <summary>
    /// 완료 시 Controller의 PointUpdate에 더할 값
    /// </summary>
	public int add_value;

    /// <summary>
    /// PointUpdate 호출을 위한 Controller 참조
    /// </summary>
    public HammerHuntController Controller;

    /// <summary>
    /// 완료 했을 때 Target 아래에 생성할 Effect
    /// </summary>
    public GameObject Compleate_Effect;
	
    /// <summary>
    /// 완료 판단을 위한 초기 거리 계산.
    /// </summary>
	void Start()
	{
        // Target must be set before Start. The finish radius scales with the starting distance: 10
        // units away with dp 0.05 finishes within 0.5 units.
        float dist = Vector3.Distance(this.transform.position, Target.position);
        dp_calc_val = dist * dp;
	}

    /// <summary>
    /// 이동 참조
    /// </summary>
	void Update() 
	{
        Vector3 cur_dist = Target.position - this.gameObject.transform.position;

        // curVel must persist between frames because SmoothDamp reads and updates it; damp is
        // roughly the time taken to reach Target.
        this.transform.position = Vector3.SmoothDamp(this.transform.position, Target.position, ref curVel, damp);

        float pos = Vector3.Distance(this.transform.position, Target.position);

        //pos가 dp_calc_val보다 작고 (-)dp_calc_val보다 크면 완료
        if(pos < dp_calc_val && pos > -dp_calc_val)
        {       
            Complete(); // 완료 Method호출 => Effect 생성 , Controller=> PointUpdate
			Destroy (this.gameObject); // 완료 했기 때문에 destroy hammer(magnet)
        }
	}

    /// <summary>
    /// Effect 생성, Controller의 PointUpdate를 호출 => add_value 만큼 더함
    /// </summary>
    void Complete()
    {
		// Compleate_Effect must be assigned. With worldPositionStays false, the prefab's own local
		// offset is kept relative to Target.
		GameObject effect = Instantiate (Compleate_Effect) as GameObject;
		effect.transform.SetParent (Target, false);
        Controller.PointUpdate(add_value);
    }
}
