/*
 * Sends Graph API requests through Unity WWW coroutines and hands each result to a
 * FacebookDelegate as an FBResult. LoadAsync only starts the coroutine. A GET without form data
 * goes as a plain URL request; anything else is posted as a form that carries the verb. Network
 * failures are turned into a Graph-style JSON error body, so callers read one result shape either
 * way.
 */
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
        WWW www;
        if (method == HttpMethod.GET && formData == null)
        {
            www = new WWW(baseUrl + query);
        }
        else
        {
            WWWForm form = new WWWForm();
            // A WWW with a form is sent as a POST, so the real verb travels as a lowercase field,
            // e.g. HttpMethod.DELETE becomes method=delete.
            form.AddField("method", method.ToString().ToLower());
            if (formData != null)
            {
                foreach (KeyValuePair<string, string> field in formData)
                {
                    form.AddField(field.Key, field.Value);
                }
            }
            www = new WWW(baseUrl + query, form);
        }
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            if (callback != null)
            {
                // The error object uses code 0, and the raw error text is also passed as the
                // result's error string.
                callback(new FBResult("{\"error\": { \"message\": \"" + www.error + "\",\"type\": \"Unity WWW error\",\"code\": 0}}", string.Empty + www.error));
            }
        }
        else
        {
            if (callback != null)
            {
                // Prefixing with string.Empty turns a null text into an empty string before it
                // reaches FBResult.
                callback(new FBResult(string.Empty + www.text));
            }
        }
    }
}
