/*
 * Spins the attached object about one chosen axis, shows or hides a set of arrow objects, and
 * stretches the object horizontally to a given radius. UpdateRotate decides which of Update and
 * FixedUpdate does the spin, and the other one returns early, so the object turns once per
 * callback and never twice. The unscaled local scale is captured once, in Start or in the first
 * ChangeRadius, and every resize is computed from it.
 */
using UnityEngine;
using GameCore;

public class SelectCircleViewController : MonoBehaviour {
    public GameObject[] Obj_Arrows;
    public enum RotateType {
        Up,
        Down,
        Left,
        Right,
        Forward,
        Back,
    }
    public RotateType _RotateType;
    /// <summary>
    /// Degrees added on each call, with no deltaTime scaling, so the turning rate follows how often
    /// the chosen callback runs.
    /// </summary>
    public float fSpeed;

    /// <summary>
    /// Starts false, so a first ShowArrows(false) returns early and leaves the arrows as the scene
    /// set them.
    /// </summary>
    private bool IsShow = false;
    private Vector3 originSize = Vector3.zero;
    /// <summary>
    /// True spins once per rendered frame in Update; false spins once per fixed step in
    /// FixedUpdate.
    /// </summary>
    public bool UpdateRotate = true;
    void Start() {
        if(GameCore.Math.VectorApproximately(originSize, Vector3.zero)) {
            originSize = transform.localScale;
        }
    }
    public void ShowArrows(bool bFlag) {
        if(Obj_Arrows == null) {
            return;
        }
        if(IsShow == bFlag) {
            return;
        }
        IsShow = bFlag;
        for(int i = 0;i < Obj_Arrows.Length;i++) {
            if(Obj_Arrows[i] != null) {
                Obj_Arrows[i].SetActive(bFlag);
            }
        }
    }
    void FixedUpdate() {
        if(UpdateRotate)
            return;

        switch(_RotateType) {
            case RotateType.Up:
                transform.Rotate(Vector3.up, fSpeed);
                break;
            case RotateType.Down:
                transform.Rotate(Vector3.down, fSpeed);
                break;
            case RotateType.Right:
                transform.Rotate(Vector3.right, fSpeed);
                break;
            case RotateType.Left:
                transform.Rotate(Vector3.left, fSpeed);
                break;
            case RotateType.Forward:
                transform.Rotate(Vector3.forward, fSpeed);
                break;
            case RotateType.Back:
                transform.Rotate(Vector3.back, fSpeed);
                break;
        }
    }
    void Update() {
        if(!UpdateRotate)
            return;
        switch(_RotateType) {
        case RotateType.Up:
            transform.Rotate(Vector3.up, fSpeed);
            break;
        case RotateType.Down:
            transform.Rotate(Vector3.down, fSpeed);
            break;
        case RotateType.Right:
            transform.Rotate(Vector3.right, fSpeed);
            break;
        case RotateType.Left:
            transform.Rotate(Vector3.left, fSpeed);
            break;
        case RotateType.Forward:
            transform.Rotate(Vector3.forward, fSpeed);
            break;
        case RotateType.Back:
            transform.Rotate(Vector3.back, fSpeed);
            break;
        }
    }

    /// <summary>
    /// Scales x and z from the captured size, so repeated calls don't compound. For example,
    /// originSize (1, 1, 1) with fRadius 1.5 gives (3, 1, 3), and y is kept.
    /// </summary>
    public void ChangeRadius(float fRadius) {
        // scale 저장되어있지 않으면 원래상태 저장함
        if(GameCore.Math.VectorApproximately(originSize, Vector3.zero)) {
            originSize = transform.localScale;
        }

        // 반지름 -> 지름
        transform.localScale = new Vector3(originSize.x * fRadius * 2, originSize.y, originSize.z * fRadius * 2);
    }
}
