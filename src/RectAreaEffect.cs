/*
 * Moves the object along the edges of a rectangle centred on BasePos in local space, and can turn
 * it to face along each edge. The rectangle size comes from TargetSprite's local scale, or else
 * from TargetRect. Awake places the object at the InitPos corner and picks the first edge; Update
 * advances Speed units per second, clamped to end exactly at the next corner. ChangeDir then picks
 * the next edge, snaps the position to that edge's starting corner, and starts a turn that
 * DoSmoothMoving advances each frame.
 */
using UnityEngine;

public class RectAreaEffect : MonoBehaviour
{

    public enum Direction
    {
        LeftTop = 0,
        RightTop,
        RightBottom,
        LeftBottom,
        Max,
    }

	/// <summary>
	/// Starting corner. Awake places the object there and derives the first edge from it.
	/// </summary>
	public	Direction		InitPos				= Direction.LeftTop;
    public	bool			IsTargetSprite		= false;
    public	UISprite		TargetSprite		= null;
    /// <summary>
    /// Width and height used when TargetSprite is null.
    /// </summary>
    public	Vector2			TargetRect;
    public	float			Speed;	// 이 값이 클수록 빠르게 표시된다.	
    /// <summary>
    /// Seconds for each 90-degree turn. A value of 0 or less makes turns instant, which also keeps
    /// DoSmoothMoving from dividing by it.
    /// </summary>
    public	float			RotateTime			= 1.0f;
    public	bool			RotateWithDir		= false;
    /// <summary>
    /// Centre of the rectangle in local space. Its z is used for every position written.
    /// </summary>
    public	Vector3			BasePos				= new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// True travels Right along the top, down the right side, and so on (clockwise with y up);
    /// false travels the other way.
    /// </summary>
    public	bool			IsForwardMove		= true;
	public	bool			IsLoop				= true;
    /// <summary>
    /// Distance covered on the current edge, compared against GetChangeDistance.
    /// </summary>
    float					mMoveDistance		= 0.0f;

    private Transform		OwnerTransform		= null;
	/// <summary>
	/// The corner the object is heading toward on the current edge, in both travel senses. Awake
	/// overwrites any Inspector value.
	/// </summary>
	public	Direction		mCurDirection		= Direction.LeftTop;
	private Vector2			mArea				= new Vector2(0.0f, 0.0f);
    private bool			mIsSmoothRotate		= false;
    /// <summary>
    /// Current and goal Z angles of a smooth turn, in degrees. Forward travel moves them down by 90
    /// per corner, reverse travel up.
    /// </summary>
    private float			mBaseAngle			= 0.0f;
    private float			mTargetAngle		= 0.0f;
    private float			mRotateSpeed		= 0.0f;
	public	bool			IsMove				= true;		



    void Awake()
    {
        OwnerTransform = transform;
        mMoveDistance = 0.0f;

        // The area must be known before SetInitPos, because the corner positions are offsets of
        // half the width and height from BasePos.
        CalculateArea();
        SetInitPos();
        DoLookAt(false);
    }

    /// <summary>
    /// Puts the object on the InitPos corner. For example, area 4 by 2 with BasePos at the origin
    /// puts LeftTop at (-2, 1). With bWithDirection, it then aims at the next corner in the chosen
    /// travel sense.
    /// </summary>
    private void SetInitPos(bool bWithDirection = true)
    {
        switch (InitPos)
        {
            case Direction.LeftTop:
                OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                if (bWithDirection == true)
                {
                    if (IsForwardMove == true)
                        mCurDirection = RectAreaEffect.Direction.RightTop;
                    else
                        mCurDirection = RectAreaEffect.Direction.LeftBottom;
                }
                break;
            case Direction.RightTop:
                OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                if (bWithDirection == true)
                {
                    if (IsForwardMove == true)
                        mCurDirection = RectAreaEffect.Direction.RightBottom;
                    else
                        mCurDirection = RectAreaEffect.Direction.LeftTop;
                }
                break;
            case Direction.RightBottom:
                OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                if (bWithDirection == true)
                {
                    if (IsForwardMove == true)
                        mCurDirection = RectAreaEffect.Direction.LeftBottom;
                    else
                        mCurDirection = RectAreaEffect.Direction.RightTop;
                }
                break;
            case Direction.LeftBottom:
                OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                if (bWithDirection == true)
                {
                    if (IsForwardMove == true)
                        mCurDirection = RectAreaEffect.Direction.LeftTop;
                    else
                        mCurDirection = RectAreaEffect.Direction.RightBottom;
                }
                break;
        }
    }

    /// <summary>
    /// Snaps the object to the starting corner of the edge named by mCurDirection. For example,
    /// forward RightBottom (down the right side) starts at (+w/2, +h/2). Float error collected
    /// along the previous edge is dropped here.
    /// </summary>
    private void SetAreaPos()
    {
        if (IsForwardMove == true)
        {
            switch (mCurDirection)
            {
                case Direction.LeftTop:
                    OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.RightTop:
                    OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.RightBottom:
                    OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.LeftBottom:
                    OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                    break;
            }
        }
        else
        {
            switch (mCurDirection)
            {
                case Direction.LeftTop:
                    OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.RightTop:
                    OwnerTransform.localPosition = new Vector3(BasePos.x + (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.RightBottom:
                    OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y - (mArea.y * 0.5f), BasePos.z);
                    break;
                case Direction.LeftBottom:
                    OwnerTransform.localPosition = new Vector3(BasePos.x - (mArea.x * 0.5f), BasePos.y + (mArea.y * 0.5f), BasePos.z);
                    break;
            }
        }
    }

    /// <summary>
    /// The sprite's local scale stands in for its size, so a scaled sprite sets the rectangle
    /// directly.
    /// </summary>
    private void CalculateArea()
    {
        if (TargetSprite !=null)
        {
            mArea.x = TargetSprite.transform.localScale.x;
            mArea.y = TargetSprite.transform.localScale.y;
        }
        else
        {
            mArea = TargetRect;
        }

    }

	
    void Update()
    {
        if (IsMove == false)
            return;

        if (OwnerTransform != null)
            OwnerTransform = transform;

        // Progress is clamped so the edge ends exactly at the corner. For example, with edge
        // length 4, mMoveDistance 3.5, Speed 2 and a 0.5 s frame, Progress drops from 1 to 0.5,
        // the distance reaches 4, and ChangeDir fires this frame.
        float Progress = Speed * Time.deltaTime;

        float ReferDistance = (mMoveDistance + Progress);
        if (ReferDistance > GetChangeDistance())
            Progress = GetChangeDistance() - mMoveDistance;

        if (IsForwardMove == true)
        {
            switch (mCurDirection)
            {
                case Direction.RightTop:
                    // Each edge moves along one axis only, and z is pinned to BasePos.z.
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x + Progress, OwnerTransform.localPosition.y, BasePos.z);
                    break;
                case Direction.RightBottom:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x, OwnerTransform.localPosition.y - Progress, BasePos.z);
                    break;
                case Direction.LeftBottom:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x - Progress, OwnerTransform.localPosition.y, BasePos.z);
                    break;
                case Direction.LeftTop:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x, OwnerTransform.localPosition.y + Progress, BasePos.z);
                    break;
            }
        }
        else
        {
            switch (mCurDirection)
            {
                // Reverse travel: RightTop goes up the right side, RightBottom right along the
                // bottom, LeftBottom down the left side, and LeftTop left along the top.
                case Direction.RightTop:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x, OwnerTransform.localPosition.y + Progress, BasePos.z);
                    break;
                case Direction.RightBottom:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x + Progress, OwnerTransform.localPosition.y, BasePos.z);
                    break;
                case Direction.LeftBottom:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x, OwnerTransform.localPosition.y - Progress, BasePos.z);
                    break;
                case Direction.LeftTop:
                    OwnerTransform.localPosition = new Vector3(OwnerTransform.localPosition.x - Progress, OwnerTransform.localPosition.y, BasePos.z);
                    break;
            }
        }

        // ChangeDir must see this updated total; it turns at once when the total reaches the edge
        // length.
        mMoveDistance += Mathf.Abs(Progress);

        ChangeDir(mMoveDistance);
        // Runs after ChangeDir so a turn started this frame already takes its first step.
        DoSmoothMoving();
    }

    private void DoSmoothMoving()
    {
        if (mIsSmoothRotate == false)
            return;

        // Each frame adds 90 × deltaTime / RotateTime degrees, so a quarter turn lasts RotateTime
        // seconds. For example, RotateTime 0.5 at 60 fps takes about 3° per frame.
        float fDelta = 90.0f * Time.deltaTime / RotateTime;
        if (mTargetAngle > mBaseAngle)
        {
            mBaseAngle += fDelta;
            if (mBaseAngle >= mTargetAngle)
            {
                mIsSmoothRotate = false;
                mBaseAngle = mTargetAngle;
                // A turn ending at ±360 is stored as 0, so the next turn's fixed base angles line
                // up without piling up past one revolution.
                if (Mathf.Abs(mTargetAngle) >= 359)
                    mBaseAngle = 0.0f;

                OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, mBaseAngle);
            }
            else
            {
                OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, mBaseAngle);
            }
        }
        else
        {
            mBaseAngle -= fDelta;
            if (mBaseAngle <= mTargetAngle)
            {
                mIsSmoothRotate = false;
                mBaseAngle = mTargetAngle;
                if (Mathf.Abs(mTargetAngle) >= 359)
                    mBaseAngle = 0.0f;

                OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, mBaseAngle);
            }
            else
            {
                OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, mBaseAngle);
            }
        }
    }
    /// <summary>
    /// Angles assume the object points along local +y at z rotation 0. Moving +x needs -90, moving
    /// -x needs ±90 depending on the turn sense, and moving -y needs ±180. Without smoothing it
    /// snaps; with smoothing it only sets the base and goal angles.
    /// </summary>
    private void DoLookAt(bool bSmooth = false)
    {
        if (RotateWithDir == false)
            return;

        if (IsForwardMove == true)
        {
            switch (mCurDirection)
            {
                case Direction.RightTop:
                    if (bSmooth == true)
                    {
                        mBaseAngle = 0;
                        mTargetAngle = -90.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
                    }
                    break;
                case Direction.RightBottom:
                    if (bSmooth == true)
                    {
                        mBaseAngle = -90.0f;
                        mTargetAngle = -180.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, -180.0f);
                    }
                    break;
                case Direction.LeftBottom:
                    if (bSmooth == true)
                    {
                        mBaseAngle = -180.0f;
                        mTargetAngle = -270.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, -270.0f);
                    }
                    break;
                case Direction.LeftTop:
                    if (bSmooth == true)
                    {
                        mBaseAngle = -270.0f;
                        mTargetAngle = -360.0f;
                    }
                    else
                    {
                        // Forward LeftTop (moving up the left side) is the same facing as -360,
                        // written as 0.
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    }
                    break;
            }
        }
        else
        {
            switch (mCurDirection)
            {
                case Direction.RightTop:
                    if (bSmooth == true)
                    {
                        mBaseAngle = 270.0f;
                        mTargetAngle = 360.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    }
                    break;
                case Direction.RightBottom:
                    if (bSmooth == true)
                    {
                        mBaseAngle = 180.0f;
                        mTargetAngle = 270.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
                    }
                    break;
                case Direction.LeftBottom:
                    if (bSmooth == true)
                    {
                        mBaseAngle = 90.0f;
                        mTargetAngle = 180.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
                    }
                    break;
                case Direction.LeftTop:
                    if (bSmooth == true)
                    {
                        mBaseAngle = 0.0f;
                        mTargetAngle = 90.0f;
                    }
                    else
                    {
                        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                    }
                    break;
            }
        }

        // The object jumps to the base angle, which replaces any turn still running from the
        // previous corner.
        if (bSmooth == true)
        {
            mIsSmoothRotate = true;
            mRotateSpeed = RotateTime / 90.0f;
            OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, mBaseAngle);
        }
    }

    /// <summary>
    /// Sets the Z rotation directly from a supplied angle, as world Euler angles with X and Y
    /// zeroed.
    /// </summary>
    void OnUpdateRotate(float fOutValue)
    {
        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, fOutValue);
    }

    /// <summary>
    /// Same as OnUpdateRotate, but maps ±359 or more to 0, as DoSmoothMoving does.
    /// </summary>
    void OnCompleteRotate(float fOutValue)
    {
        if (Mathf.Abs(fOutValue) >= 359)
            fOutValue = 0.0f;

        OwnerTransform.eulerAngles = new Vector3(0.0f, 0.0f, fOutValue);
    }

    /// <summary>
    /// Horizontal edges use the width and vertical edges the height. Which directions are
    /// horizontal differs between the two travel senses.
    /// </summary>
    private float GetChangeDistance()
    {
        if (IsForwardMove == true)
        {
            if (mCurDirection == RectAreaEffect.Direction.RightTop || mCurDirection == RectAreaEffect.Direction.LeftBottom)
                return mArea.x;
            return mArea.y;
        }
        else
        {
            if (mCurDirection == RectAreaEffect.Direction.LeftTop || mCurDirection == RectAreaEffect.Direction.RightBottom)
                return mArea.x;
            return mArea.y;
        }
    }

    /// <summary>
    /// Called every Update. It only acts once Distance reaches the current edge length, because
    /// Update's clamp never lets it go past.
    /// </summary>
    private void ChangeDir(float Distance)
    {

        // Read before the direction changes, so the check uses the length of the edge just
        // finished.
        float fChangeDist = GetChangeDistance();
        if (Distance >= fChangeDist)
        {
            mMoveDistance = 0;

            if (IsForwardMove == true)
            {
                // LeftBottom is only a fallback for a direction outside the four corners, such as
                // Max.
                Direction eNewDirection = RectAreaEffect.Direction.LeftBottom;
                if (mCurDirection == RectAreaEffect.Direction.RightTop)
                    eNewDirection = RectAreaEffect.Direction.RightBottom;
                else if (mCurDirection == RectAreaEffect.Direction.RightBottom)
                    eNewDirection = RectAreaEffect.Direction.LeftBottom;
                else if (mCurDirection == RectAreaEffect.Direction.LeftBottom)
                    eNewDirection = RectAreaEffect.Direction.LeftTop;
                else if (mCurDirection == RectAreaEffect.Direction.LeftTop)
                    eNewDirection = RectAreaEffect.Direction.RightTop;

                mCurDirection = eNewDirection;
            }
            else
            {
                Direction eNewDirection = RectAreaEffect.Direction.LeftBottom;
                if (mCurDirection == RectAreaEffect.Direction.RightTop)
                    eNewDirection = RectAreaEffect.Direction.LeftTop;
                else if (mCurDirection == RectAreaEffect.Direction.LeftTop)
                    eNewDirection = RectAreaEffect.Direction.LeftBottom;
                else if (mCurDirection == RectAreaEffect.Direction.LeftBottom)
                    eNewDirection = RectAreaEffect.Direction.RightBottom;
                else if (mCurDirection == RectAreaEffect.Direction.RightBottom)
                    eNewDirection = RectAreaEffect.Direction.RightTop;

                mCurDirection = eNewDirection;

            }



            // Order matters here: the new direction drives the facing, the area is re-read (so a
            // resized sprite applies from this corner), and the position snaps to the new edge's
            // start.
            DoLookAt((RotateTime > 0.0f) ? true : false);
            CalculateArea();
            SetAreaPos();
        }
    }


    public void MoveStop()
    {
        IsMove = false;
    }


    public void MoveStart()
    {
        IsMove = true;
    }
}
