/*
 * Moves the object around a square path. Each frame it translates MoveSpeed along the current
 * direction in local space. After ChangeDistance of travel it turns Right, Down, Left, Up in that
 * order. With IsLoop off, it stops once the turns bring it back to the direction recorded in
 * Start.
 */
using UnityEngine;

public class MoveObject_Square : MonoBehaviour
{

    public enum MoveDirection
    {
        Right = 0,
        Left,
        Up,
        Down,        

        Max,
    }

	public	float			MoveSpeed			= 0.01f;	// 이 값이 클수록 빠르게 표시된다.	
    float MoveDistance;
	public	float			ChangeDistance		= 1.0f;
	public	float			ZPosition			= 0.0f;
	public	bool			IsLoop				= true;

	MoveDirection			FirstDir;
	public	MoveDirection	NowMoveDirection;

    private bool IsMove = true;

	void Start ()
	{
		FirstDir = NowMoveDirection;
	}
	
    public void MoveStop()
    {
        IsMove = false;
    }

	public void MoveStart()
    {
        IsMove = true;
    }

	void Update()
	{
		if ( IsMove == false )			return;

		switch(NowMoveDirection)
		{
			case MoveDirection.Right:
				// The step is a fixed amount per frame with no Time.deltaTime factor, and
				// ZPosition is added to local z on every frame as well.
				transform.Translate(new Vector3(MoveSpeed, 0.0f, ZPosition)); 
				break;

			case MoveDirection.Down:
				transform.Translate(new Vector3(0.0f, -MoveSpeed, ZPosition));
				break;

			case MoveDirection.Left:
				transform.Translate(new Vector3(-MoveSpeed, 0.0f, ZPosition));
				break;

			case MoveDirection.Up:
				transform.Translate(new Vector3(0.0f, MoveSpeed, ZPosition));
				break;
		}

		// Counts the per-frame steps. For example, MoveSpeed 0.01 with ChangeDistance 1 turns
		// after about 100 frames.
		MoveDistance		+= MoveSpeed;


		ChangeDir(MoveDistance);
	}

		/// <summary>
		/// 이동 거리에 따라  방향전환 해주는 함수
		/// </summary>
		/// <param name="Distance">Distance.현재 이동거리</param>
		private void ChangeDir(float Distance)
        {
            // Any overshoot is dropped by resetting to 0, so each side is ChangeDistance rounded
            // up to whole steps.
            if (Distance >= ChangeDistance)
            {
                if (NowMoveDirection == MoveDirection.Right)
                {
                    MoveDistance = 0.0f;
                    NowMoveDirection = MoveDirection.Down;
                }
                else if (NowMoveDirection == MoveDirection.Down)
                {
                    MoveDistance = 0.0f;
                    NowMoveDirection = MoveDirection.Left;
                }
                else if (NowMoveDirection == MoveDirection.Left)
                {
                    MoveDistance = 0.0f;
                    NowMoveDirection = MoveDirection.Up;
                }
                else if (NowMoveDirection == MoveDirection.Up)
                {
                    MoveDistance = 0.0f;
                    NowMoveDirection = MoveDirection.Right;
                }

                // FirstDir comes from Start, so with IsLoop off the object halts after four sides,
                // facing its starting direction again.
                if (IsLoop == false && NowMoveDirection == FirstDir)
                    MoveStop();
            }
        }
}
