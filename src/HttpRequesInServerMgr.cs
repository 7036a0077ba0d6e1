using System;

/// <summary>
/// Sends a request object to the web API and hands back the reply's content.
/// </summary>
public static class HttpRequesInServerMgr
{
    public class Response
    {
        public bool isSucceed;
        public string Content;
    }

    /// <summary>onDone gets the reply (Content "" on failure); onError, when given, gets the failure's text.</summary>
    public static void SendHttpRequest<T>(T request, string url, Action<Response> onDone, Action<string> onError, float timeout, float connectTimeout)
    {
        PhpManager.main.Post(url, Json.SerializerJson(request), timeout, connectTimeout, (ok, text) =>
        {
            if (!ok && onError != null)
            {
                onError(text);
            }
            if (onDone != null)
            {
                onDone(new Response { isSucceed = ok, Content = ok ? text : "" });
            }
        });
    }
}
