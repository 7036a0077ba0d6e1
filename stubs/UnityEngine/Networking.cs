// Engine stand-in: UnityEngine.Networking (UnityWebRequest and its handlers) and WWW over HttpWebRequest, so downloads really reach the loopback servers.
// Each sent request runs on its own background thread; handler callbacks happen there, and the
// main thread sees the results through volatile / interlocked state. file:// (and Android's
// jar:file://...!/assets/, mapped to streamingAssetsPath) is read straight from disk.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT";

        const int ChunkSize = 16 * 1024;

        static UnityWebRequest()
        {
            // Unity's transport has no two-connections-per-host limit and sends bodies straight away.
            if (ServicePointManager.DefaultConnectionLimit < 64) ServicePointManager.DefaultConnectionLimit = 64;
            ServicePointManager.Expect100Continue = false;
        }

        readonly object sync = new object();
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> responseHeaders;
        UnityWebRequestAsyncOperation operation;
        HttpWebRequest active;
        System.Threading.Timer deadline;
        volatile bool started, done, aborted, timedOut, disposed, networkError, httpError;
        volatile string errorText;
        internal volatile string statusLine;
        long code = -1, received, expected = -1, sent, toSend;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        /// <summary>Seconds for the whole request; 0 means no limit.</summary>
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        /// <summary>
        /// chunkedTransfer is never read in this stub, so setting it has no effect and any body is
        /// always sent with a fixed Content-Length; in Unity it tells the request to use HTTP/1.1
        /// chunked transfer encoding.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public bool disposeCertificateHandlerOnDispose { get; set; } = true;
        public bool isDone { get { return done; } }
        public bool isNetworkError { get { return networkError; } }
        public bool isHttpError { get { return httpError; } }
        public string error { get { return errorText; } }
        public long responseCode { get { return Interlocked.Read(ref code); } }
        public ulong downloadedBytes { get { return (ulong)Interlocked.Read(ref received); } }
        public float downloadProgress
        {
            get
            {
                if (done) return 1f;
                long total = Interlocked.Read(ref expected);
                return total > 0 ? Math.Min(1f, (float)Interlocked.Read(ref received) / total) : 0f;
            }
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = PostRaw(uri, formData?.data, "application/x-www-form-urlencoded");
            if (formData != null) foreach (var h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
            return request;
        }
        static UnityWebRequest PostRaw(string uri, byte[] body, string contentType)
        {
            var upload = new UploadHandlerRaw(body != null && body.Length > 0 ? body : null) { contentType = contentType };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a request header with a null or empty name");
            if (started) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            requestHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            lock (sync)
            {
                if (disposed) throw new ObjectDisposedException("UnityWebRequest");
                if (started) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
                started = true;
                operation = new UnityWebRequestAsyncOperation(this);
            }
            new Thread(Run) { IsBackground = true, Name = "UnityWebRequest" }.Start();
            return operation;
        }

        public void Abort()
        {
            HttpWebRequest pending;
            lock (sync)
            {
                if (done || !started) return;
                aborted = true;
                pending = active;
            }
            try { pending?.Abort(); } catch { }
        }

        public void Dispose()
        {
            bool running;
            lock (sync)
            {
                if (disposed) return;
                disposed = true;
                running = started && !done;
            }
            if (running) Abort(); // the worker releases the handlers when it stops
            else ReleaseHandlers();
        }

        void ReleaseHandlers()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
            if (disposeCertificateHandlerOnDispose) certificateHandler?.Dispose();
        }

        void Run()
        {
            try
            {
                if (timeout > 0) deadline = new System.Threading.Timer(_ => OnDeadline(), null, timeout * 1000L, System.Threading.Timeout.Infinite);
                string path = LocalPath(url);
                if (path != null) ReadFile(path);
                else Fetch();
            }
            catch (Exception e)
            {
                Fail(e);
            }
            finally
            {
                Finish();
            }
        }

        void OnDeadline()
        {
            HttpWebRequest pending;
            lock (sync)
            {
                if (done) return;
                timedOut = true;
                pending = active;
            }
            try { pending?.Abort(); } catch { }
        }

        void Fetch()
        {
            var target = new Uri(url.Contains("://") ? url : "http://" + url);
            var req = (HttpWebRequest)WebRequest.Create(target);
            req.Method = method;
            req.AllowAutoRedirect = redirectLimit > 0;
            if (redirectLimit > 0) req.MaximumAutomaticRedirections = redirectLimit;
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Timeout = req.ReadWriteTimeout = timeout > 0 ? timeout * 1000 : System.Threading.Timeout.Infinite;
            if (target.IsLoopback) req.Proxy = null;
            var cert = certificateHandler;
            if (cert != null) req.ServerCertificateValidationCallback = (s, c, chain, errors) => c != null && cert.Validate(c.GetRawCertData());
            foreach (var h in requestHeaders) ApplyHeader(req, h.Key, h.Value);
            lock (sync)
            {
                if (aborted || timedOut) throw new WebException("Request aborted", WebExceptionStatus.RequestCanceled);
                active = req;
            }

            bool hasBody = method != kHttpVerbGET && method != kHttpVerbHEAD && (uploadHandler != null || method == kHttpVerbPOST || method == kHttpVerbPUT);
            if (hasBody)
            {
                byte[] body = uploadHandler?.Payload() ?? new byte[0];
                if (uploadHandler != null && !requestHeaders.ContainsKey("Content-Type")) req.ContentType = uploadHandler.contentType ?? "application/octet-stream";
                Interlocked.Exchange(ref toSend, body.Length);
                req.ContentLength = body.Length;
                using (var s = req.GetRequestStream())
                {
                    for (int off = 0; off < body.Length; off += ChunkSize)
                    {
                        int n = Math.Min(ChunkSize, body.Length - off);
                        s.Write(body, off, n);
                        Interlocked.Add(ref sent, n);
                    }
                }
            }

            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse r)
            {
                resp = r; // 4xx / 5xx: still a response, its body goes to the handler
            }
            using (resp)
            {
                int status = (int)resp.StatusCode;
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string k in resp.Headers.AllKeys) headers[k] = resp.Headers[k];
                lock (sync) responseHeaders = headers;
                statusLine = status + " " + (string.IsNullOrEmpty(resp.StatusDescription) ? ((HttpStatusCode)status).ToString() : resp.StatusDescription);
                Interlocked.Exchange(ref code, status);
                var dh = downloadHandler;
                if (dh != null) dh.charset = Charset(headers.TryGetValue("Content-Type", out var type) ? type : null);
                long length = resp.ContentLength;
                if (length >= 0)
                {
                    Interlocked.Exchange(ref expected, length);
                    dh?.ContentLength((ulong)length);
                }
                using (var s = resp.GetResponseStream()) Pump(s, dh);
                if (status >= 400)
                {
                    errorText = "HTTP/1.1 " + statusLine;
                    httpError = true;
                }
            }
        }

        void ReadFile(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Cannot connect to destination host", path);
            lock (sync) responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var dh = downloadHandler;
            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                long start = 0;
                if (requestHeaders.TryGetValue("Range", out var range) && range.StartsWith("bytes=") && range.EndsWith("-"))
                {
                    long.TryParse(range.Substring(6, range.Length - 7), out start);
                    s.Seek(Math.Min(start, s.Length), SeekOrigin.Begin);
                }
                long length = Math.Max(0, s.Length - start);
                Interlocked.Exchange(ref expected, length);
                dh?.ContentLength((ulong)length);
                Interlocked.Exchange(ref code, 0); // a local file has no HTTP status
                if (method == kHttpVerbHEAD) dh?.Finish();
                else Pump(s, dh);
            }
        }

        void Pump(Stream s, DownloadHandler dh)
        {
            var own = (dh as DownloadHandlerScript)?.preallocated;
            var buf = own ?? new byte[ChunkSize];
            int n;
            while ((n = s.Read(buf, 0, buf.Length)) > 0)
            {
                if (aborted || timedOut) throw new WebException("Request aborted", WebExceptionStatus.RequestCanceled);
                Interlocked.Add(ref received, n);
                if (dh == null) continue;
                var chunk = buf;
                if (own == null)
                {
                    chunk = new byte[n];
                    Buffer.BlockCopy(buf, 0, chunk, 0, n);
                }
                if (!dh.Receive(chunk, n))
                {
                    aborted = true;
                    throw new WebException("Request aborted", WebExceptionStatus.RequestCanceled);
                }
            }
            if (aborted || timedOut) throw new WebException("Request aborted", WebExceptionStatus.RequestCanceled);
            dh?.Finish();
        }

        void Fail(Exception e)
        {
            string message;
            if (timedOut) message = "Request timeout";
            else if (aborted) message = "Request aborted";
            else if (e is WebException we) message = Describe(we);
            else if (e is FileNotFoundException || e is DirectoryNotFoundException) message = "Cannot connect to destination host";
            else
            {
                message = e.Message;
                if (!(e is IOException || e is ObjectDisposedException || e is UriFormatException || e is NotSupportedException || e is UnauthorizedAccessException)) Debug.LogException(e);
            }
            Interlocked.CompareExchange(ref code, 0, -1);
            errorText = message;
            httpError = false;
            networkError = true;
        }

        static string Describe(WebException e)
        {
            switch (e.Status)
            {
                case WebExceptionStatus.NameResolutionFailure: return "Cannot resolve destination host";
                case WebExceptionStatus.ConnectFailure: return "Cannot connect to destination host";
                case WebExceptionStatus.Timeout: return "Request timeout";
                case WebExceptionStatus.RequestCanceled: return "Request aborted";
                case WebExceptionStatus.TrustFailure:
                case WebExceptionStatus.SecureChannelFailure: return "Unable to complete SSL connection";
                default: return e.Message;
            }
        }

        void Finish()
        {
            deadline?.Dispose();
            if (networkError)
            {
                try { downloadHandler?.Abandon(); } catch (Exception e) { Debug.LogException(e); }
            }
            bool release;
            lock (sync)
            {
                active = null;
                done = true;
                release = disposed;
            }
            if (release) ReleaseHandlers();
            try { operation.Complete(); } catch (Exception e) { Debug.LogException(e); }
        }

        static void ApplyHeader(HttpWebRequest req, string name, string value)
        {
            try
            {
                switch (name.ToLowerInvariant())
                {
                    case "content-type": req.ContentType = value; break;
                    case "user-agent": req.UserAgent = value; break;
                    case "accept": req.Accept = value; break;
                    case "referer": req.Referer = value; break;
                    case "host": req.Host = value; break;
                    case "connection": req.KeepAlive = !string.Equals(value, "close", StringComparison.OrdinalIgnoreCase); break;
                    case "range": AddRange(req, value); break;
                    case "if-modified-since":
                        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var since)) req.IfModifiedSince = since;
                        break;
                    case "date":
                        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var date)) req.Date = date;
                        break;
                    case "content-length": case "transfer-encoding": case "expect": break;
                    default: req.Headers[name] = value; break;
                }
            }
            catch (ArgumentException e)
            {
                Debug.LogWarning("UnityWebRequest: header " + name + " not set: " + e.Message);
            }
        }

        static void AddRange(HttpWebRequest req, string value)
        {
            string spec = value.Trim();
            if (spec.StartsWith("bytes=", StringComparison.OrdinalIgnoreCase)) spec = spec.Substring(6);
            foreach (var part in spec.Split(','))
            {
                var p = part.Trim();
                int dash = p.IndexOf('-');
                if (dash < 0) continue;
                string from = p.Substring(0, dash).Trim(), to = p.Substring(dash + 1).Trim();
                if (from.Length == 0 && long.TryParse(to, out var last)) req.AddRange(-last);
                else if (long.TryParse(from, out var a))
                {
                    if (long.TryParse(to, out var b)) req.AddRange(a, b);
                    else req.AddRange(a);
                }
            }
        }

        static string Charset(string contentType)
        {
            if (contentType == null) return null;
            int i = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            if (i < 0) return null;
            return contentType.Substring(i + 8).Split(';')[0].Trim().Trim('"', '\'');
        }

        /// <summary>The disk path a URL names, or null when it is to be fetched over HTTP.</summary>
        internal static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                int i = url.IndexOf("!/assets/", StringComparison.Ordinal);
                return i < 0 ? Uri.UnescapeDataString(url.Substring(11)) : Application.streamingAssetsPath + "/" + Uri.UnescapeDataString(url.Substring(i + 9));
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = url.Substring(7);
                if (p.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) p = p.Substring(9);
                p = Uri.UnescapeDataString(p);
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                return p;
            }
            if (url[0] == '/' || url.Length > 2 && url[1] == ':' && (url[2] == '\\' || url[2] == '/')) return url;
            return null;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest == null || webRequest.isDone; } }
    }

    public class DownloadHandler : IDisposable
    {
        internal volatile string charset;
        volatile bool complete, disposed;
        long expectedLength = -1, receivedLength;

        public DownloadHandler() { }

        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return null; }
        protected virtual string GetText()
        {
            var bytes = GetData();
            if (bytes == null || bytes.Length == 0) return "";
            Encoding e = Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
            {
                try { e = Encoding.GetEncoding(charset); } catch (ArgumentException) { }
            }
            return e.GetString(bytes, 0, bytes.Length);
        }
        /// <summary>Called on the download thread with each chunk; return false to abort the request.</summary>
        protected virtual bool ReceiveData(byte[] data, int dataLength) { return true; }
        protected virtual void ReceiveContentLengthHeader(ulong contentLength) { ReceiveContentLength((int)Math.Min(contentLength, (ulong)int.MaxValue)); }
        protected virtual void ReceiveContentLength(int contentLength) { }
        protected virtual void CompleteContent() { }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Release();
        }

        internal virtual void Release() { }
        internal virtual void Abandon() { }
        internal void ContentLength(ulong length)
        {
            Interlocked.Exchange(ref expectedLength, (long)length);
            ReceiveContentLengthHeader(length);
        }
        internal bool Receive(byte[] chunk, int length)
        {
            Interlocked.Add(ref receivedLength, length);
            return ReceiveData(chunk, length);
        }
        internal void Finish()
        {
            CompleteContent();
            complete = true;
        }
    }

    /// <summary>Keeps the whole body in memory.</summary>
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream buffer = new MemoryStream();
        byte[] snapshot;

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            lock (buffer)
            {
                buffer.Write(data, 0, dataLength);
                snapshot = null;
            }
            return true;
        }
        protected override byte[] GetData()
        {
            lock (buffer) return snapshot ?? (snapshot = buffer.ToArray());
        }
    }

    /// <summary>Base for handlers that take the bytes themselves (override ReceiveData and friends).</summary>
    public class DownloadHandlerScript : DownloadHandler
    {
        internal readonly byte[] preallocated;

        public DownloadHandlerScript() { }
        public DownloadHandlerScript(byte[] preallocatedBuffer)
        {
            if (preallocatedBuffer == null || preallocatedBuffer.Length < 1) throw new ArgumentException("Cannot create a preallocated-buffer DownloadHandlerScript backed by a null or zero-length array");
            preallocated = preallocatedBuffer;
        }
    }

    public class UploadHandler : IDisposable
    {
        /// <summary>Sent as Content-Type unless the request sets that header itself.</summary>
        public string contentType { get; set; }

        protected virtual byte[] GetData() { return null; }
        internal virtual byte[] Payload() { return GetData(); }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where disposing an upload handler
        /// releases its native resources.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        readonly byte[] payload;
        public UploadHandlerRaw(byte[] data) { payload = data; }
        protected override byte[] GetData() { return payload; }
    }

    /// <summary>Given to a request, it decides on the server certificate instead of the default checks.</summary>
    public class CertificateHandler : IDisposable
    {
        /// <summary>
        /// By default this stub accepts every server certificate by returning true, unlike Unity,
        /// whose base ValidateCertificate returns false and so rejects the certificate unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual bool ValidateCertificate(byte[] certificateData) { return true; }
        internal bool Validate(byte[] certificateData) { return ValidateCertificate(certificateData); }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where disposing a certificate handler
        /// releases its native resources.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Unity's URL escaping: only the characters URLs reserve, control and non-ASCII bytes are escaped.</summary>
    static class WebText
    {
        const string Reserved = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";

        internal static string Encode(byte[] bytes, string space)
        {
            var sb = new StringBuilder(bytes.Length);
            foreach (byte b in bytes)
            {
                if (b == ' ') sb.Append(space);
                else if (b < 32 || b > 126 || Reserved.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>Form fields for a POST, url-encoded.</summary>
    public class WWWForm
    {
        readonly List<string> names = new List<string>();
        readonly List<byte[]> values = new List<byte[]>();

        public void AddField(string fieldName, string value)
        {
            names.Add(fieldName);
            values.Add(Encoding.UTF8.GetBytes(value ?? ""));
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                var text = new StringBuilder();
                for (int i = 0; i < names.Count; i++)
                {
                    if (i > 0) text.Append("&");
                    text.Append(WebText.Encode(Encoding.UTF8.GetBytes(names[i]), "+") + "=" + WebText.Encode(values[i], "+"));
                }
                return Encoding.UTF8.GetBytes(text.ToString());
            }
        }
    }

    /// <summary>The old download API, over UnityWebRequest: it starts on construction; yield it to wait.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data ?? new byte[0], form?.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var upload = postData == null ? null : new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" };
            request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }

        public bool isDone { get { return request.isDone; } }
        public float progress { get { return request.downloadProgress; } }
        public override bool keepWaiting { get { return !request.isDone; } }

        /// <summary>Null when fine; "404 Not Found" style for HTTP errors.</summary>
        public string error
        {
            get
            {
                if (!request.isDone) return null;
                if (request.isNetworkError) return request.error;
                return request.responseCode >= 400 ? request.statusLine ?? request.error : null;
            }
        }

        public byte[] bytes { get { return Ready() ? request.downloadHandler.data ?? new byte[0] : new byte[0]; } }
        public string text { get { return Ready() ? request.downloadHandler.text ?? "" : ""; } }

        /// <summary>A local file is waited for, as Unity does; a download still running gives nothing.</summary>
        bool Ready()
        {
            if (request.isDone) return true;
            if (UnityWebRequest.LocalPath(request.url) != null)
            {
                while (!request.isDone) Thread.Sleep(1);
                return true;
            }
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        public void Dispose() { request.Dispose(); }
    }
}
