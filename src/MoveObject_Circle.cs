/*
 * Orbits the object around target's position, about the Z axis, while IsMove is set.
 */
using UnityEngine;

public class MoveObject_Circle : MonoBehaviour
{

    public Transform target;
	public	float	MoveSpeed		= 100.0f;
    public bool IsLoop = true;
    public bool IsRightMove = true;
    private bool IsMove = true;

    void Update()
    {
        if (IsMove)
        {
            // IsRightMove picks -Z, otherwise +Z, so the two settings orbit in opposite senses.
            // MoveSpeed is in degrees per second, so 100 gives a full orbit in 3.6 s.
            if (IsRightMove)
                transform.RotateAround(target.position, -Vector3.forward, MoveSpeed * Time.deltaTime);
            else
                transform.RotateAround(target.position, Vector3.forward, MoveSpeed * Time.deltaTime);
        }
    }
	/// <summary>
	/// 움직임을 멈추게 한다
	/// </summary>
    public void MoveStop()
    {
        IsMove = false;
    }
	/// <summary>
	/// 움직이 기 시작한다.
	/// </summary>
    public void MoveStart()
    {
        IsMove = true;
    }
}
