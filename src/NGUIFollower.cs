/*
 * Pins this object over a target every frame, plus an offset. The target's world position is
 * projected to the screen through a UI camera for targets on the GUI or Tutorial layers, or
 * through the main camera otherwise, then unprojected through MyCamera. SetTransform chooses the
 * target and caches the camera, and LateUpdate re-places the object on every frame with no change
 * check.
 */
using UnityEngine;

public class NGUIFollower : MonoBehaviour
{
	public Vector3 AddedPosition = Vector3.zero;

	public Camera MyCamera;

	public Transform TargetTransform = null;

	Transform MyTransform = null;

    int GuiLayer;
    int GuiLayer2;

    Camera CachedUICamera = null;
    Camera CachedMainCamera = null;
    Vector3 PrevPosition = Vector3.zero;



	// Use this for initialization
    void Awake()
    {
        if (TargetTransform != null)
        {
            SetTransform(TargetTransform, AddedPosition);
        }
        MyTransform = gameObject.transform;

        GuiLayer = LayerMask.NameToLayer("GUI");
        GuiLayer2 = LayerMask.NameToLayer("Tutorial");
        CachedUICamera = UICamera.mainCamera;
        CachedMainCamera = Camera.main;
    }

	public void SetTransform(Transform kTrans, Vector3 kAddPos)
	{
		TargetTransform = kTrans;
        // A zero offset leaves the current AddedPosition in place.
        if (kAddPos != Vector3.zero)
            AddedPosition = kAddPos;

        if (TargetTransform.gameObject.layer == GuiLayer || TargetTransform.gameObject.layer == GuiLayer2)
        {
            // The nearest UICamera above the target in the hierarchy is the one whose camera is
            // used for the screen projection.
            UICamera CameraRoot = TargetTransform.GetComponentInParent<UICamera>();
            if(CameraRoot != null)
            {
                CachedUICamera = CameraRoot.camera;
            }
        }

        CachedMainCamera = Camera.main;
    }
	#region private Function
	/// <summary>
	/// Returns the local position the object would take over the target. It moves the object there,
	/// applies the offset in local space, reads the result back and restores the original world
	/// position.
	/// </summary>
	Vector3 GetTargetPosition()
	{
		Vector3 MyPosition = Vector3.zero;
        if (TargetTransform.gameObject.layer == GuiLayer || TargetTransform.gameObject.layer == GuiLayer2)
        {
            if (CachedUICamera == null)
            {
                UICamera CameraRoot = TargetTransform.GetComponentInParent<UICamera>();
                if (CameraRoot != null)
                {
                    CachedUICamera = CameraRoot.camera;
                }
            }
            MyPosition = CachedUICamera.WorldToScreenPoint(TargetTransform.position);
        }
        else
        {
            MyPosition = CachedMainCamera.WorldToScreenPoint(TargetTransform.position);
        }
		
        MyPosition = MyCamera.ScreenToWorldPoint(MyPosition);
		MyPosition.z = MyTransform.position.z;
		
		Vector3 OldPosition = MyTransform.position;
        MyTransform.position = MyPosition;
        MyTransform.localPosition += AddedPosition;
		MyPosition = MyTransform.localPosition;
		MyTransform.position = OldPosition;
		
		return MyPosition;
	}

	int GetTargetLayer()
	{
		return TargetTransform.gameObject.layer;
	}
	#endregion private Function

    // Update is called once per frame
    void LateUpdate()
    {
        if (TargetTransform == null || MyCamera == null || MyTransform == null)
        {
            return;
        }

        Vector3 MyPosition = Vector3.zero;
        if (GetTargetLayer() == GuiLayer || GetTargetLayer() == GuiLayer2)
        {
            // When no UI camera is cached, the target's parent UICamera is looked up lazily on
            // each frame until one is found.
            if (CachedUICamera == null)
            {
                UICamera CameraRoot = TargetTransform.GetComponentInParent<UICamera>();
                if (CameraRoot != null)
                {
                    CachedUICamera = CameraRoot.camera;
                }
            }
            MyPosition = CachedUICamera.WorldToScreenPoint(TargetTransform.position);
        }
        else
        {
            MyPosition = CachedMainCamera.WorldToScreenPoint(TargetTransform.position);
        }

        MyPosition = MyCamera.ScreenToWorldPoint(MyPosition);
        // The depth from the projection is discarded, so the object keeps its own z.
        MyPosition.z = MyTransform.position.z;

        MyTransform.position = MyPosition;
        MyTransform.localPosition += AddedPosition;
    }
}
