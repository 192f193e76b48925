/*
 * Makes this object's x scale trail a reference transform's x scale, like a shadow bar behind a
 * slider. StartShadowSlider starts a coroutine that waits one second, then calls Calc every fixed
 * step while x stays more than one unit above the reference; Sync snaps straight to the reference
 * when no coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class SliderShadow : MonoBehaviour {

    public Coroutine ThreadContainer;
    Vector3 _ref;
    public float direction;
    public float smooth;
    public float cooltime;
    public Transform _refParent;
   public enum SlideType
    {
        Smooth,
        Direction
    };
    public SlideType calcType;

   public void Calc()
    {
        switch(calcType)
        {
            case SlideType.Smooth:

                // Blends between the reference's scale at smooth 0 and this object's own scale
                // plus 0.02 in x at smooth 1.
                transform.localScale = Vector3.Lerp(_refParent.transform.localScale, new Vector3(transform.localScale.x + 0.02f, transform.localScale.y, transform.localScale.z), smooth);

            break;

            case SlideType.Direction:

                float ax = transform.localScale.x;
                float bx = _refParent.localScale.x + 0.02f;

                // Above the reference plus 0.02, x shrinks by direction units per second, e.g.
                // direction 2 with a 0.02 s step removes 0.04; the clamp keeps every axis at least
                // 0.02.
                if ((ax - bx) > 0.0f)
                {
                    Vector3 scale = transform.localScale - new Vector3(direction * Time.fixedDeltaTime, 0.0f, 0.0f);
                    transform.localScale = ClampVector3(scale, 0.02f, Mathf.Infinity);
                }

                else
                {
                    Vector3 scale;
                    transform.localScale = scale = transform.localScale - new Vector3((bx - ax) * Time.fixedDeltaTime, 0.0f, 0.0f);
                    transform.localScale = ClampVector3(scale, 0.02f, Mathf.Infinity);
                }

            break;
        }
    }

   public Vector3 ClampVector3(Vector3 pVector, float min, float max)
    {
        Vector3 clampVector = new Vector3(Mathf.Clamp(pVector.x, min, max),
                                          Mathf.Clamp(pVector.y, min, max),
                                          Mathf.Clamp(pVector.z, min, max));
        return clampVector;
    }

   public void Sync()
    {
        if (ThreadContainer == null)
        {
            float correction = _refParent.localScale.x;
            // The copied x is kept between 0.5 and 10000.
            correction = Mathf.Clamp(correction, 0.5f, 10000.0f);
            transform.localScale = new Vector3(correction, _refParent.localScale.y, _refParent.localScale.z);
        }
    }

    void _CDelete()
    {
        if (ThreadContainer != null)
        {
            ThreadContainer = null;
        }
    }

    void _CStop()
    {
        // A running coroutine is left alone while this scale is still above the reference's, so
        // StartShadowSlider then keeps it running instead of restarting it.
        if (transform.localScale.x > _refParent.localScale.x)
        {
            return;
        }

        if (ThreadContainer != null)
        {
            StopCoroutine(ThreadContainer);
            ThreadContainer = null;
        }
    }

    void _CStart()
    {
        if(ThreadContainer == null)
        {
            ThreadContainer = StartCoroutine(Play());
        }
    }

    public void StartShadowSlider()
    {
        _CStop();
        _CStart();
    }

    IEnumerator Play()
    {
        yield return new WaitForSeconds(1.0f);

        // The shadow stops within one unit above the reference rather than meeting it.
        while(_refParent.transform.localScale.x + 1.0f < transform.localScale.x)
        {
            Calc();
            yield return new WaitForFixedUpdate();
        }

        _CDelete();
        yield break;
    }
}
