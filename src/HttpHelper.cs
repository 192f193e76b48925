/*
 * Sends a form POST off the game's thread and returns the answer to a callback from a coroutine.
 * RequestPost starts DoPost on the single HttpHelper object, which is created on first use and
 * survives scene loads. DoPost polls the task once per frame, so the callback runs in the game's
 * update loop. Post shares one HttpClient across calls, created on first use with a 30-second
 * timeout.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Posts a form to a web service and hands the answer text to the caller on the game's thread.
/// Each parameter is written "name&amp;value". A failed request answers an empty text.
/// </summary>
public class HttpHelper : MonoBehaviour
{
    public delegate void OnHttpResponse(string szResponse);

    private const float REQUEST_TIMEOUT = 30f;

    private static HttpHelper mInstance;
    private static HttpClient mClient;

    public static HttpHelper Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject kObject = new GameObject("HttpHelper");
                DontDestroyOnLoad(kObject);
                mInstance = kObject.AddComponent<HttpHelper>();
            }
            return mInstance;
        }
    }

    public void RequestPost(string szURL, string[] szParams, OnHttpResponse onResponse)
    {
        StartCoroutine(DoPost(szURL, szParams, onResponse));
    }

    private IEnumerator DoPost(string szURL, string[] szParams, OnHttpResponse onResponse)
    {
        Task<string> kTask = Post(szURL, szParams);
        // Polling with yield, rather than awaiting, keeps the callback on the thread that runs
        // coroutines.
        while (kTask.IsCompleted == false)
            yield return null;

        if (onResponse != null)
            onResponse(kTask.Status == TaskStatus.RanToCompletion ? kTask.Result : string.Empty);
    }

    private static async Task<string> Post(string szURL, string[] szParams)
    {
        if (mClient == null)
        {
            mClient = new HttpClient();
            mClient.Timeout = TimeSpan.FromSeconds(REQUEST_TIMEOUT);
        }

        var kFields = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
        foreach (string szParam in szParams)
        {
            // Splits at the first '&' only: "name&a&b" gives the name "name" and the value "a&b".
            // With no '&', the whole text is the name and the value is empty.
            int iSplit = szParam.IndexOf('&');
            if (iSplit < 0)
                kFields.Add(new System.Collections.Generic.KeyValuePair<string, string>(szParam, string.Empty));
            else
                kFields.Add(new System.Collections.Generic.KeyValuePair<string, string>(szParam.Substring(0, iSplit), szParam.Substring(iSplit + 1)));
        }

        try
        {
            using (HttpResponseMessage kResponse = await mClient.PostAsync(szURL, new FormUrlEncodedContent(kFields)))
            {
                if (kResponse.IsSuccessStatusCode == false)
                    return string.Empty;
                return await kResponse.Content.ReadAsStringAsync();
            }
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
