/*
 * OnDestroyStar takes a 1-based star number (1 shows Effect_Stars[0]), hides every other effect,
 * and restarts this object's TweenAlpha if it has one; out-of-range numbers do nothing.
 */
using UnityEngine;


public class DestroyStarEffectController : MonoBehaviour
{
    public GameObject[] Effect_Stars = new GameObject[3];

    public void OnDestroyStar(int iStar)
    {
        iStar--;

        if (iStar >= Effect_Stars.Length || iStar < 0)
            return;

        gameObject.SetActive(true);
        TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();

        for (int i = 0; i < Effect_Stars.Length; ++i)
        {
            Effect_Stars[i].SetActive(iStar == i);
        }
        
        if (tweenAlpha != null)
        {
            tweenAlpha.Reset();
            tweenAlpha.Play(true);
        }
    }
}
