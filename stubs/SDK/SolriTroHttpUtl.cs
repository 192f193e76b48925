// Stands in for the publisher SDK's HTTP helper (SolriTroHttpUtl). Compiled into the game library
// (src/Game.csproj includes stubs/SDK) because it answers with the game's SDK result codes. It posts
// the fields as a form and calls back on the game's thread once the server has answered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

public class SolriTroHttpUtl
{
	public delegate void DelegateRequest(SolriTroResult eResult, string szResponse);

	static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

	/// Each entry of postData is "name&value".
	public static void DoRequest(string szURL, string[] postData, DelegateRequest callback)
	{
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		foreach (string entry in postData)
		{
			int split = entry.IndexOf('&');
			form.Add(split < 0 ? new KeyValuePair<string, string>(entry, "") : new KeyValuePair<string, string>(entry.Substring(0, split), entry.Substring(split + 1)));
		}
		Task<string> request = Post(szURL, form);
		SolriTroUnityController.Instance.StartCoroutine(WaitFor(request, callback));
	}

	static async Task<string> Post(string szURL, List<KeyValuePair<string, string>> form)
	{
		using (HttpResponseMessage response = await mClient.PostAsync(szURL, new FormUrlEncodedContent(form)).ConfigureAwait(false))
		{
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		}
	}

	static IEnumerator WaitFor(Task<string> request, DelegateRequest callback)
	{
		while (!request.IsCompleted) yield return null;
		if (callback == null) yield break;
		if (request.Status == TaskStatus.RanToCompletion) callback(SolriTroResult.SUCCESS, request.Result);
		else callback(SolriTroResult.HTTP_ERROR, string.Empty);
	}
}
