/*
 * Keeps a UI indicator pinned over a target object, plus an offset, by projecting the target's
 * world position to the screen through a camera chosen by the target's layer or a drag camera,
 * then back into world space through MyCamera. LoadTweens must run first, because it caches the
 * tweens, the transform, the layer numbers and the cameras that everything else reads. Each
 * SetTransform overload picks a new target and either glides there with the move tween or snaps
 * and lets the position tween run. OnCompleteTweenMove ends a glide, after which LateUpdate
 * re-places the indicator whenever the target or Parent's world camera changes.
 */
using UnityEngine;

public class IndicatorFollower : MonoBehaviour
{
    [System.NonSerialized]
    [HideInInspector]
    public MainTutorial Parent = null;

    public UILabel Label_Text = null;
    public Vector3 AddedPosition = Vector3.zero;
    public Camera MyCamera;
    public Transform TargetTransform = null;

    Transform MyTransform = null;
    Vector3 PrevPosition = Vector3.zero;


    /// <summary>
    /// Snapshots of Parent's world camera taken at the last placement. Together with PrevPosition
    /// they let LateUpdate skip frames where nothing it watches has moved.
    /// </summary>
    float WorldCameraZoom = 0.0f; 
    Vector3 WorldCameraPrevPos = Vector3.zero;
    /// <summary>
    /// kTweenMove (tweenGroup 0) carries the glide to a new target. kTweenPos (other groups) is the
    /// idle position tween whose BasePostion LateUpdate keeps on the followed point.
    /// </summary>
    TweenPosition kTweenMove = null;
    TweenPosition kTweenPos = null;
    int DefenceBattleLayer;
    int GuiLayer;
    int TutorialLayer;
    int LobbyLayer;
    bool IsTweenMove  = false;
    Camera CachedUICamera = null;
    Camera CachedMainCamera = null;
    Camera CachedLobbyCamera = null;

    /// <summary>
    /// Set only by the Transform overload of SetTransform, from a UIDragCamera on the target. When
    /// non-null it overrides the layer-based camera choice.
    /// </summary>
    Camera CustomCamera = null;

    bool IsSetted = false;   // 오브젝트 설정 완료

    // Use this for initialization
    void Start()
    {
        // Takes the first TweenPosition on this object with tweenGroup 1. LoadTweens may replace
        // it later.
        TweenPosition[] TweensArray = GetComponents<TweenPosition>();
        if (TweensArray == null)
        {
            return;
        }

        for (int i = 0; i < TweensArray.Length; ++i)
        {
            if (TweensArray[i].tweenGroup == 1)
            {
                kTweenPos = TweensArray[i];
                break;
            }
        }
    }

    public void LoadTweens()
    {
        // Includes inactive children. When one group has several tweens, the last one found wins.
        TweenPosition[] Tweens = GetComponentsInChildren<TweenPosition>(true);

        foreach (TweenPosition kTween in Tweens)
        {
            if (kTween.tweenGroup == 0)
            {
                kTweenMove = kTween;
                kTweenMove.enabled = false;
            }
            else
            {
                kTweenPos = kTween;
                kTweenPos.enabled = true;
            }

        }


        MyTransform = gameObject.transform;
        
        DefenceBattleLayer = LayerMask.NameToLayer("DefenceBattle");
        GuiLayer = LayerMask.NameToLayer("GUI");
        TutorialLayer = LayerMask.NameToLayer("Tutorial");
        LobbyLayer = LayerMask.NameToLayer("TownHero");
        CachedUICamera = UICamera.mainCamera;
        CachedMainCamera = Camera.main;

        if (HeroLobbyViewController .Instance != null)
            CachedLobbyCamera = HeroLobbyViewController.Instance.Camera_Lobby;  

        if (TargetTransform != null )
        {
            SetTransform(TargetTransform, AddedPosition, true);
        }
    }
    #region Building

    public void SetTransform(BuildShopBtnView kView, Vector3 kAddPos, bool bUseMoveTo = true)
    {
        // Clearing IsSetted makes the next LateUpdate place the indicator, even for a GUI target
        // while StableGuiIndicator is on.
        IsSetted = false;
        // A zero offset keeps the previous AddedPosition rather than clearing it.
        if (kAddPos != Vector3.zero)
        {
            AddedPosition = kAddPos;
        }
        if (kView.Obj_3DInst != null)
        {
            TargetTransform = kView.Obj_3DInst.transform;
		}
        else
        {
            TargetTransform = kView.transform;
        }
        if (Label_Text != null)
        {
            Label_Text.text = string.Empty;
        }

        // Both cached cameras become the shop's drag camera. CustomCamera is not reset here, so a
        // camera left by the Transform overload still takes priority.
        CachedUICamera = CachedMainCamera = kView.DragCamera.draggableCamera.camera;

        // Glide: kTweenMove runs from the current local position to the target's computed local
        // position while kTweenPos is paused. This path needs both tweens loaded.
        if (bUseMoveTo)
        {
            kTweenMove.from = transform.localPosition;
            kTweenMove.to = GetTargetPosition();

            kTweenPos.enabled = false;

            kTweenMove.Reset();
            kTweenMove.Play(true);
            IsTweenMove = true;
        }
        else
        {
            kTweenPos.enabled = true;
            kTweenMove.enabled = false;
            IsTweenMove = false;
        }
    }
    #endregion Building

    #region Demand Shop

    public void SetTransform(ProductItemParameter kView, Vector3 kAddPos, bool bUseMoveTo = true)
    {
        IsSetted = false;
        if (kAddPos != Vector3.zero)
        {
            AddedPosition = kAddPos;
        }
        if (kView.Obj_3DInst != null)
        {
            // Re-targeting the same object returns early, after any new offset has already been
            // stored. No tween restarts and the label is kept.
            if( TargetTransform == kView.Obj_3DInst.transform )
            {
                return;
            }
            TargetTransform = kView.Obj_3DInst.transform;
        }
        else
        {
            if (TargetTransform == kView.transform)
            {
                return;
            }
            TargetTransform = kView.transform;
        }

        if (Label_Text != null)
        {
            Label_Text.text = string.Empty;
        }

        CachedUICamera = CachedMainCamera = kView.DragCamera.draggableCamera.camera;
        if (bUseMoveTo)
        {
			kTweenMove.from = transform.localPosition;
            kTweenMove.to = GetTargetPosition();

            kTweenPos.enabled = false;

            kTweenMove.Reset();
            kTweenMove.Play(true);
            IsTweenMove = true;
        }
        else
        {
            if (kTweenPos != null)
            {
                kTweenPos.enabled = true;
            }
            if (kTweenMove != null)
            {
                kTweenMove.enabled = false;
            }
            IsTweenMove = false;
        }
    }
    #endregion Demand Shop

    public void SetTransform(Transform kTrans, Vector3 kAddPos, bool bUseMoveTo = true)
    {
        IsSetted = false;
        TargetTransform = kTrans;
        CustomCamera = null;

        if (kAddPos != Vector3.zero)
        {
            AddedPosition = kAddPos;
        }
        if (Label_Text != null)
        {
            Label_Text.text = string.Empty;
        }


        // Targets on the GUI, DefenceBattle or Tutorial layers are projected through the UICamera
        // above them in the hierarchy. If none is found, the previously cached UI camera stays.
        if ( TargetTransform.gameObject.layer == GuiLayer || 
            TargetTransform.gameObject.layer == DefenceBattleLayer ||
            TargetTransform.gameObject.layer == TutorialLayer)
        {
            UICamera CameraRoot = TargetTransform.GetComponentInParent<UICamera>();
            if (CameraRoot != null)
            {
                CachedUICamera = CameraRoot.camera;
            }
        }
        CachedMainCamera = Camera.main;

        if(HeroLobbyViewController.Instance  != null)
            CachedLobbyCamera = HeroLobbyViewController.Instance.Camera_Lobby;

        // A UIDragCamera on the target supplies CustomCamera, which is used before any layer rule.
        UIDragCamera kUIDragcamera = kTrans.GetComponent<UIDragCamera>();
        if (kUIDragcamera != null && kUIDragcamera.draggableCamera != null)
        {
            CustomCamera = kUIDragcamera.draggableCamera.camera;
        }

        if (bUseMoveTo)
        {
            kTweenMove.from = transform.localPosition;
            kTweenMove.to = GetTargetPosition();

            kTweenPos.enabled = false;

            kTweenMove.Reset();
            kTweenMove.Play(true);
            IsTweenMove = true;
        }
        else
        {
            if (kTweenPos != null)
            {
                kTweenPos.enabled = true;
            }
            if (kTweenMove != null)
            {
                kTweenMove.enabled = false;
            }
            IsTweenMove = false;
        }
    }

    /// <summary>
    /// Stops the glide, restarts kTweenPos from its start and clears IsTweenMove so LateUpdate
    /// resumes following.
    /// </summary>
    public void OnCompleteTweenMove()
    {
        if (kTweenMove != null)
        {
            kTweenMove.enabled = false;
        }

        if (kTweenPos != null)
        {
            kTweenPos.Reset();
            kTweenPos.Play(true);
        }
        IsTweenMove = false;
    }


    /// <summary>
    /// Returns the local position the indicator would take over the target, without visibly moving
    /// it. The camera is chosen in this order: CustomCamera, then the camera for the target's
    /// layer, then the main camera. The target is projected to the screen with that camera and
    /// unprojected through MyCamera at the indicator's own z.
    /// </summary>
    Vector3 GetTargetPosition()
    {
        Vector3 MyPosition = Vector3.zero;




        if (CustomCamera != null)
            MyPosition = CustomCamera.WorldToScreenPoint(TargetTransform.position);
        else if ( TargetTransform.gameObject.layer == GuiLayer || TargetTransform.gameObject.layer == DefenceBattleLayer || TargetTransform.gameObject.layer == TutorialLayer)
        {
            MyPosition = CachedUICamera.WorldToScreenPoint(TargetTransform.position);
        }
        else if (TargetTransform.gameObject.layer == LobbyLayer)
        {
            MyPosition = CachedLobbyCamera.WorldToScreenPoint(TargetTransform.position);

        }
        else
        {
            MyPosition = CachedMainCamera.WorldToScreenPoint(TargetTransform.position);
        }

        MyPosition = MyCamera.ScreenToWorldPoint(MyPosition);
        MyPosition.z = MyTransform.position.z;

        // Local position depends on the parent's transform, so the indicator is moved to the world
        // point, offset in local space, read back and restored. Example: a point landing at local
        // (100, 50, 0) with AddedPosition (0, 30, 0) gives (100, 80, 0).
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

    void LateUpdate()
    {
        if (TargetTransform == null || MyCamera == null || MyTransform == null)
        {
            return;
        }

        if (IsTweenMove == true)
            return;

        // The first frame after a new target always places the indicator. On later frames, a
        // GUI-layer target stays frozen while Parent.StableGuiIndicator is set.
        if (IsSetted == false)
        {
            IsSetted = true;
        }
        else
        {
            if (GetTargetLayer() == GuiLayer && Parent.StableGuiIndicator)
                return;
        }
        
        // Skips work when the target position and Parent's world camera position and zoom are
        // unchanged since the last placement. Movement of the other cameras alone does not trigger
        // a refresh.
        if (TargetTransform.position == PrevPosition
			&& Parent.WorldCamera.GetPosition() == WorldCameraPrevPos
			&& Parent.WorldCamera.TargetCamera.orthographicSize == WorldCameraZoom)
			return;

		PrevPosition = TargetTransform.position;
		WorldCameraPrevPos = Parent.WorldCamera.GetPosition();
		WorldCameraZoom = Parent.WorldCamera.TargetCamera.orthographicSize;

        Vector3 MyPosition = Vector3.zero;


        if (CustomCamera != null)
            MyPosition = CustomCamera.WorldToScreenPoint(TargetTransform.position);
        else if (GetTargetLayer() == GuiLayer || GetTargetLayer() == DefenceBattleLayer || GetTargetLayer() == TutorialLayer)
        {
            MyPosition = CachedUICamera.WorldToScreenPoint(TargetTransform.position);
        }
        else if (GetTargetLayer() == LobbyLayer)
        {
            MyPosition = CachedLobbyCamera.WorldToScreenPoint(TargetTransform.position);

        }
        else
        {
            MyPosition = CachedMainCamera.WorldToScreenPoint(TargetTransform.position);
        }

        MyPosition =  MyCamera.ScreenToWorldPoint(MyPosition);
        MyPosition.z = MyTransform.position.z;

        MyTransform.position = MyPosition;
        MyTransform.localPosition += AddedPosition;

        // The computed point becomes kTweenPos's BasePostion, and the final local position is
        // taken from kTweenPos.GetCurRelative().
        if (kTweenPos != null)
        {
            kTweenPos.BasePostion = MyTransform.localPosition;
            MyTransform.localPosition = kTweenPos.GetCurRelative();
        }
    }
}
