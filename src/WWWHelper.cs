using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads over HTTP with the engine's WWW and hands each finished request, with the id its
/// caller gave, to everyone listening on OnHttpRequest. Listeners check the id and unsubscribe
/// themselves. It lives on its own object that survives scene loads.
/// </summary>
public class WWWHelper : MonoBehaviour
{
    public delegate void HttpRequestDelegate(int iID, WWW www);

    public event HttpRequestDelegate OnHttpRequest;

    private static WWWHelper mInstance;

    public static WWWHelper Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject kObject = new GameObject("WWWHelper");
                DontDestroyOnLoad(kObject);
                mInstance = kObject.AddComponent<WWWHelper>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Starts a GET of szURL; OnHttpRequest gets iID and the finished WWW.
    /// </summary>
    public void get(int iID, string szURL)
    {
        StartCoroutine(DoRequest(iID, new WWW(szURL)));
    }

    private IEnumerator DoRequest(int iID, WWW www)
    {
        yield return www;

        HttpRequestDelegate kHandlers = OnHttpRequest;
        if (kHandlers != null)
            kHandlers(iID, www);
    }
}
