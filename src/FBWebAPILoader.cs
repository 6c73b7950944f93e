using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FBWebAPILoader : Singleton<FBWebAPILoader>
{
    private string baseUrl = "https://graph.facebook.com/";

    public void LoadAsync(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        StartCoroutine(LoadAsyncInternal(query, method, callback, formData));
    }

    private IEnumerator LoadAsyncInternal(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        WWW www = new WWW(baseUrl + query);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            if (callback != null)
            {
                callback(new FBResult("{\"error\": { \"message\": \"" + www.error + "\",\"type\": \"Unity WWW error\",\"code\": 0}}", string.Empty + www.error));
            }
        }
        else
        {
            if (callback != null)
            {
                callback(new FBResult(string.Empty + www.text));
            }
        }
    }
}
