using System.Collections;
using UnityEngine;

/// <summary>
/// The town's small popups, one per PopUp kind, set in the inspector in the order of the enum.
/// InvokeOpenPopUpView opens one after a delay.
/// </summary>
public class PopUpPoolMaster : MonoBehaviour
{
    public static PopUpPoolMaster Instance = null;

    public GameObject[] PopUpViews = new GameObject[0];

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void InvokeOpenPopUpView(PopUp ePopUp, float fDelay)
    {
        StartCoroutine(OpenPopUpView(ePopUp, fDelay));
    }

    private IEnumerator OpenPopUpView(PopUp ePopUp, float fDelay)
    {
        if (fDelay > 0.0f)
            yield return new WaitForSeconds(fDelay);

        int iIndex = (int)ePopUp;
        if (iIndex < 0 || iIndex >= PopUpViews.Length || PopUpViews[iIndex] == null)
            yield break;

        PopUpViews[iIndex].SetActive(true);
        if (BackButtonManager.Instance != null)
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopUpViews");
    }

    public void ClosePopUpViews()
    {
        foreach (GameObject kView in PopUpViews)
        {
            if (kView != null)
                kView.SetActive(false);
        }
    }
}
