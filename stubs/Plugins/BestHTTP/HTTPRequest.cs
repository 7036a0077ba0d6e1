// Stand-in for the BestHTTP plug-in: HTTPManager, HTTPRequest and HTTPResponse over
// HttpWebRequest. A request runs on its own thread; its callbacks run on the main thread,
// from HTTPManager.OnUpdate, which the update object that Setup creates calls every frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Post }

    public enum HTTPRequestStates { Queued, Processing, Finished, Error, Aborted, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public static class HTTPManager
    {
        static readonly Queue<Action> finished = new Queue<Action>();

        public static void Setup()
        {
            if (UnityEngine.Object.FindObjectOfType<HTTPUpdateDelegator>() == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                UnityEngine.Object.DontDestroyOnLoad(go);
                go.AddComponent<HTTPUpdateDelegator>();
            }
        }

        internal static void Enqueue(Action action)
        {
            lock (finished) { finished.Enqueue(action); }
        }

        public static void OnUpdate()
        {
            while (true)
            {
                Action next;
                lock (finished)
                {
                    if (finished.Count == 0) return;
                    next = finished.Dequeue();
                }
                next();
            }
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update()
        {
            HTTPManager.OnUpdate();
        }
    }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        public byte[] Data { get; internal set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
    }

    public class HTTPRequest : IDisposable
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        HttpWebRequest web;

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public bool IsKeepAlive { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, true, null) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            IsKeepAlive = isKeepAlive;
            Callback = callback;
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        /// <summary>
        /// Each request here starts its own background thread, whereas BestHTTP hands requests to
        /// HTTPManager's connection handling. State reads Queued only until Run sets Processing on
        /// that thread.
        /// </summary>
        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            new System.Threading.Thread(Run) { IsBackground = true, Name = "HTTPRequest" }.Start();
            return this;
        }

        void Run()
        {
            State = HTTPRequestStates.Processing;
            var response = new HTTPResponse();
            try
            {
                web = (HttpWebRequest)WebRequest.Create(Uri);
                web.Method = MethodType.ToString().ToUpperInvariant();
                web.KeepAlive = IsKeepAlive;
                // ConnectTimeout becomes HttpWebRequest.Timeout. That limit covers the whole wait
                // in GetRequestStream and GetResponse, not only making the connection as in
                // BestHTTP. So a slow server reply can end a request after 20 seconds, rather than
                // after Timeout's 60.
                web.Timeout = (int)ConnectTimeout.TotalMilliseconds;
                web.ReadWriteTimeout = (int)Timeout.TotalMilliseconds;
                if (fields.Count > 0)
                {
                    var body = new StringBuilder();
                    foreach (var f in fields)
                    {
                        if (body.Length > 0) body.Append('&');
                        body.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                    web.ContentType = "application/x-www-form-urlencoded";
                    web.ContentLength = bytes.Length;
                    using (var s = web.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
                }
                HttpWebResponse r;
                try
                {
                    r = (HttpWebResponse)web.GetResponse();
                }
                catch (WebException e) when (e.Response != null)
                {
                    r = (HttpWebResponse)e.Response;
                }
                using (r)
                {
                    response.StatusCode = (int)r.StatusCode;
                    response.Message = r.StatusDescription;
                    response.Data = Read(r);
                }
                Response = response;
                State = HTTPRequestStates.Finished;
            }
            catch (Exception e)
            {
                Exception = e;
                if (State != HTTPRequestStates.Aborted)
                {
                    State = e is WebException we && we.Status == WebExceptionStatus.Timeout ? HTTPRequestStates.TimedOut : HTTPRequestStates.Error;
                }
            }
            HTTPManager.Enqueue(() => { if (Callback != null) Callback(this, Response); });
        }

        byte[] Read(HttpWebResponse r)
        {
            long total = r.ContentLength;
            var buffer = new byte[16 * 1024];
            using (var s = r.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, n);
                    long done = ms.Length;
                    if (OnProgress != null) HTTPManager.Enqueue(() => OnProgress(this, done, total));
                }
                return ms.ToArray();
            }
        }

        public void Abort()
        {
            State = HTTPRequestStates.Aborted;
            if (web != null) web.Abort();
        }

        public void Dispose()
        {
            Callback = null;
            OnProgress = null;
        }
    }
}
