/*
 * Turns on the TweenAlpha found on this object or its children when SetStateToStart runs.
 */
using UnityEngine;

public class SkillCircleController : MonoBehaviour {

	void Start () {
	
	}

    void SetStateToStart()
    {
        TweenAlpha tw = this.GetComponentInChildren<TweenAlpha>();

        if(tw != null)
        {
            tw.enabled = true;
        }
    }
	
	void Update () {
	
	}
}
