/*
 * A tab widget with checked and unchecked visuals plus optional "new" badges. Init sets the
 * checkbox from startsChecked and shows the matching visual, and SelfCheck mirrors the checkbox's
 * current state onto the visuals. Checked, DisCheck and SetNone change only the visuals and never
 * the checkbox state. OnNew and OffNew switch every badge object at once.
 */
using UnityEngine;

public class TapObjectView : MonoBehaviour
{
    public UICheckbox BaseCheckBox;
    public GameObject CheckedObj;
    public GameObject DisCheckObj;
    public GameObject[] NewObj;

    /// <summary>
    /// Call once to align the checkbox and visuals with the configured start state. Missing visual
    /// objects are skipped.
    /// </summary>
    public void Init()
    {
        if (BaseCheckBox != null)
        {
			if (BaseCheckBox.startsChecked) {
                BaseCheckBox.isChecked = true;
                if (CheckedObj != null)
                {
                    CheckedObj.SetActive(true);
                }
                if (DisCheckObj != null)
                {
                    DisCheckObj.SetActive(false);
                }
			} else {
                BaseCheckBox.isChecked = false;
                if (CheckedObj != null)
                {
                    CheckedObj.SetActive(false);
                }
                if (DisCheckObj != null)
                {
                    DisCheckObj.SetActive(true);
                }
			}
        }
    }

    /// <summary>
    /// Gives the same visual result as DisCheck, and also leaves BaseCheckBox unchanged.
    /// </summary>
    public void SetNone()
    {
        if (CheckedObj != null)
        {
            CheckedObj.SetActive(false);
        }
        if (DisCheckObj != null)
        {
            DisCheckObj.SetActive(true);
        }
    }

    /// <summary>
    /// Use after the checkbox changes so the visuals follow isChecked. It does nothing if no
    /// checkbox is assigned.
    /// </summary>
    public void SelfCheck()
    {
        if(BaseCheckBox != null)
        {
            if (BaseCheckBox.isChecked)
            {            
                if (CheckedObj != null)
                {
                    CheckedObj.SetActive(true);
                }
                if (DisCheckObj != null)
                {
                    DisCheckObj.SetActive(false);
                }
            }
            else
            {
                if (CheckedObj != null)
                {
                    CheckedObj.SetActive(false);
                }
                if (DisCheckObj != null)
                {
                    DisCheckObj.SetActive(true);
                }
            }
        }
    }

    public void Checked()
    {
        if (CheckedObj != null)
        {
            CheckedObj.SetActive(true);
        }
        if (DisCheckObj != null)
        {
            DisCheckObj.SetActive(false);
        }
    }    

    public void DisCheck()
    {
        if (CheckedObj != null)
        {
            CheckedObj.SetActive(false);
        }
        if (DisCheckObj != null)
        {
            DisCheckObj.SetActive(true);
        }
    }

    /// <summary>
    /// An empty array does nothing. Each element must be non-null, because elements are not
    /// checked.
    /// </summary>
    public void OnNew()
    {
        if(NewObj != null)
        {
            foreach(GameObject obj in NewObj)
            {
                obj.SetActive(true);
            }
            
        }
    }

     public void OffNew()
    {
        if (NewObj != null)
        {
            foreach (GameObject obj in NewObj)
            {
                obj.SetActive(false);
            }
        }
    }
}
