using UnityEngine;
using GameCore;

/// <summary>
/// The camera over the town and battle map. The player pans it by dragging (while Panable and
/// IsControllable), and the game scrolls and zooms it smoothly: ScrollSmooth moves it so that a
/// point comes to the middle of the view, ChangeZoomSmooth changes its zoom (orthographic size
/// or field of view). PanMoved tells whether the current drag has moved the camera, so a drag is
/// not taken for a tap.
/// </summary>
public class LandCamera : MonoBehaviour
{
    public enum ScrollRangeType
    {
        RangeNone,
        RangeSmall,
        RangeLarge,
    }

    public delegate void OnZoomComplete();

    private static LandCamera mInstance;

    public static LandCamera Instance
    {
        get { return mInstance; }
    }

    public Camera TargetCamera;

    public bool IsControllable = true;
    public bool Panable = true;
    [HideInInspector]
    public bool IsBlockPanMove = false;
    [HideInInspector]
    public bool PanMoved = false;

    /// <summary>World units the view moves per pixel dragged.</summary>
    public float PanSpeed = 0.05f;
    /// <summary>Pixels a drag must travel before it counts as a pan.</summary>
    public float PanThreshold = 10.0f;
    public float SmallRange = 5.0f;
    public float LargeRange = 10.0f;
    public float NormalZoom = 25.0f;
    public float PvPZoom = 30.0f;

    private Vector3 mDefaultPosition;
    private float mDefaultZoom;

    private TouchDispatcher mTouch = new TouchDispatcher();
    private Vector3 mTouchBeganPos;
    private Vector3 mLastTouchPos;
    private bool mBeginOnTheGUI = false;

    private bool mScrolling = false;
    private Vector3 mScrollFrom;
    private Vector3 mScrollTo;
    private float mScrollTime;
    private float mScrollElapsed;

    private bool mZooming = false;
    private float mZoomFrom;
    private float mZoomTo;
    private float mZoomTime;
    private float mZoomElapsed;
    private OnZoomComplete mZoomComplete;

    void Awake()
    {
        mInstance = this;
        if (TargetCamera == null)
        {
            TargetCamera = GetComponent<Camera>();
        }

        mDefaultPosition = transform.position;
        mDefaultZoom = GetZoom();

        mTouch.BeganDelegate = OnTouchBegan;
        mTouch.MovedDelegate = OnTouchMoved;
        mTouch.EndedDelegate = OnTouchEnded;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void Update()
    {
        mTouch.Update();
        mTouch.LateUpdate();

        float fDelta = Time.deltaTime;

        if (mScrolling)
        {
            mScrollElapsed += fDelta;
            float t = mScrollTime > 0.0f ? Mathf.Clamp01(mScrollElapsed / mScrollTime) : 1.0f;
            transform.position = Vector3.Lerp(mScrollFrom, mScrollTo, t);
            if (t >= 1.0f)
            {
                mScrolling = false;
            }
        }

        if (mZooming)
        {
            mZoomElapsed += fDelta;
            float t = mZoomTime > 0.0f ? Mathf.Clamp01(mZoomElapsed / mZoomTime) : 1.0f;
            SetZoom(Mathf.Lerp(mZoomFrom, mZoomTo, t));
            if (t >= 1.0f)
            {
                mZooming = false;
                OnZoomComplete kDone = mZoomComplete;
                mZoomComplete = null;
                if (kDone != null)
                {
                    kDone();
                }
            }
        }
    }

    #region Touch
    private void OnTouchBegan(Vector3 kPos)
    {
        mTouchBeganPos = kPos;
        mLastTouchPos = kPos;
        PanMoved = false;
        mBeginOnTheGUI = IsOnTheGUI();
    }

    private void OnTouchMoved(Vector3 kPos)
    {
        if (!IsControllable || !Panable || IsBlockPanMove || mBeginOnTheGUI)
        {
            mLastTouchPos = kPos;
            return;
        }

        if (!PanMoved && (kPos - mTouchBeganPos).magnitude < PanThreshold)
        {
            return;
        }

        PanMoved = true;
        mScrolling = false;

        Vector3 kDelta = kPos - mLastTouchPos;
        Vector3 kMove = new Vector3(-kDelta.x, 0.0f, -kDelta.y) * PanSpeed;
        transform.position = transform.position + Quaternion.Euler(0.0f, transform.eulerAngles.y, 0.0f) * kMove;
        mLastTouchPos = kPos;
    }

    private void OnTouchEnded(Vector3 kPos)
    {
        mLastTouchPos = kPos;
    }

    public bool IsPanMoved()
    {
        return PanMoved;
    }

    /// <summary>Whether the current touch began over the interface.</summary>
    public bool IsBeginOnTheGUI()
    {
        return mBeginOnTheGUI;
    }

    public bool IsOnTheGUI()
    {
        return UICamera.hoveredObject != null;
    }
    #endregion

    #region View
    /// <summary>The point of the ground (y = 0) in the middle of the view.</summary>
    public Vector3 GetPosition()
    {
        Vector3 kForward = transform.forward;
        if (Mathf.Abs(kForward.y) < 0.0001f)
        {
            return new Vector3(transform.position.x, 0.0f, transform.position.z);
        }

        float fDistance = -transform.position.y / kForward.y;
        Vector3 kPoint = transform.position + kForward * fDistance;
        kPoint.y = 0.0f;
        return kPoint;
    }

    private float GetZoom()
    {
        if (TargetCamera == null)
        {
            return 0.0f;
        }
        return TargetCamera.orthographic ? TargetCamera.orthographicSize : TargetCamera.fieldOfView;
    }

    private void SetZoom(float fZoom)
    {
        if (TargetCamera == null)
        {
            return;
        }

        if (TargetCamera.orthographic)
        {
            TargetCamera.orthographicSize = fZoom;
        }
        else
        {
            TargetCamera.fieldOfView = fZoom;
        }
    }

    /// <summary>
    /// Scrolls so that kPos comes to the middle of the view in fTime seconds, back to the normal
    /// zoom with bZoom. With a range type the camera stays, unless bForce, when kPos is already
    /// that close to the middle; false then.
    /// </summary>
    public bool ScrollSmooth(Vector3 kPos, float fTime = 1.0f, bool bZoom = false, ScrollRangeType eRange = ScrollRangeType.RangeNone, bool bForce = false)
    {
        Vector3 kCenter = GetPosition();
        Vector3 kDelta = kPos - kCenter;
        kDelta.y = 0.0f;

        float fRange = eRange == ScrollRangeType.RangeSmall ? SmallRange : (eRange == ScrollRangeType.RangeLarge ? LargeRange : 0.0f);
        if (!bForce && eRange != ScrollRangeType.RangeNone && kDelta.magnitude <= fRange)
        {
            return false;
        }

        mScrollFrom = transform.position;
        mScrollTo = transform.position + kDelta;
        mScrollTime = fTime;
        mScrollElapsed = 0.0f;
        mScrolling = true;

        if (bZoom)
        {
            ChangeZoomSmooth(mDefaultZoom, fTime);
        }

        return true;
    }

    public bool ScrollSmooth(EntitySystem.Entity kEntity, float fTime = 1.0f, bool bZoom = false, ScrollRangeType eRange = ScrollRangeType.RangeNone)
    {
        if (kEntity == null)
        {
            return false;
        }
        return ScrollSmooth(kEntity.GetPosition(), fTime, bZoom, eRange, false);
    }

    public void ChangeZoomSmooth(float fZoom, float fTime = 1.0f, OnZoomComplete onComplete = null)
    {
        mZoomFrom = GetZoom();
        mZoomTo = fZoom;
        mZoomTime = fTime;
        mZoomElapsed = 0.0f;
        mZoomComplete = onComplete;
        mZooming = true;
    }

    public void ChangeNormalCamera()
    {
        ChangeZoomSmooth(NormalZoom > 0.0f ? NormalZoom : mDefaultZoom, 0.5f);
    }

    public void ChangePvPCamera()
    {
        ChangeZoomSmooth(PvPZoom > 0.0f ? PvPZoom : mDefaultZoom, 0.5f);
    }

    /// <summary>Back to the start position and zoom at once.</summary>
    public void ResetCamera()
    {
        mScrolling = false;
        mZooming = false;
        transform.position = mDefaultPosition;
        SetZoom(mDefaultZoom);
        PanMoved = false;
    }

    public void ResetCameraPos()
    {
        mScrolling = false;
        transform.position = mDefaultPosition;
    }
    #endregion
}
