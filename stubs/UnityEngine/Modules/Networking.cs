// Engine stand-in: UnityEngine.Networking (real HTTP over HttpClient, so the environment's proxy applies; file:// and plain paths read from disk) and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbHEAD = "HEAD";

        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        readonly CancellationTokenSource m_Abort = new CancellationTokenSource();
        UnityWebRequestAsyncOperation m_Op;
        volatile bool m_Done;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.OriginalString; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data) { contentType = formData.contentType });
            return r;
        }
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.OriginalString; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone => m_Done;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        /// <summary>
        /// Stays 0 until the whole response has arrived, then jumps to 1; Unity reports in-between
        /// values as the body downloads.
        /// </summary>
        public float downloadProgress => m_Done ? 1f : 0f;
        public ulong downloadedBytes { get; private set; }

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;
        public Dictionary<string, string> GetResponseHeaders() => m_Done ? m_ResponseHeaders : null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be modified.");
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(Run);
            return m_Op;
        }

        public void Abort() => m_Abort.Cancel();

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        async Task Run()
        {
            byte[] body = null;
            try
            {
                if (IsLocal(url, out var path)) body = ReadFile(path);
                else body = await Http();
            }
            catch (OperationCanceledException) when (m_Abort.IsCancellationRequested) { Fail("Request aborted"); }
            catch (OperationCanceledException) { Fail("Request timeout"); }
            catch (HttpRequestException e) { Fail(e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound ? "Cannot resolve destination host" : "Cannot connect to destination host"); }
            catch (Exception e) { Fail(e.Message); }
            if (body != null)
            {
                downloadedBytes = (ulong)body.Length;
                try { downloadHandler?.Receive(body); }
                catch (Exception e) { result = Result.DataProcessingError; error = e.Message; }
            }
            m_Done = true;
            m_Op.Complete();
        }

        void Fail(string message)
        {
            result = Result.ConnectionError;
            error = message;
        }

        static bool IsLocal(string u, out string path)
        {
            path = u;
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(u.Substring(7));
                if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
                return true;
            }
            return !u.Contains("://");
        }

        byte[] ReadFile(string path)
        {
            if (!File.Exists(path)) { Fail("Cannot connect to destination host"); return null; }
            var bytes = File.ReadAllBytes(path);
            responseCode = 200;
            result = Result.Success;
            return bytes;
        }

        async Task<byte[]> Http()
        {
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(m_Abort.Token))
            {
                if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                var msg = new HttpRequestMessage(new HttpMethod(method), url);
                string contentType = null;
                foreach (var h in m_Headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                if (uploadHandler != null && uploadHandler.data != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data);
                    msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? uploadHandler.contentType ?? "application/octet-stream");
                }
                using (var resp = await s_Client.SendAsync(msg, HttpCompletionOption.ResponseContentRead, cts.Token))
                {
                    responseCode = (long)resp.StatusCode;
                    var headers = new Dictionary<string, string>();
                    foreach (var h in resp.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    m_ResponseHeaders = headers;
                    var bytes = await resp.Content.ReadAsByteArrayAsync(cts.Token);
                    if (responseCode >= 400)
                    {
                        result = Result.ProtocolError;
                        error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                    else result = Result.Success;
                    return method == kHttpVerbHEAD ? null : bytes;
                }
            }
        }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }


    public abstract class DownloadHandler : IDisposable
    {
        byte[] m_Data;
        public bool isDone { get; private set; }
        public virtual byte[] data => m_Data;
        public virtual string text => m_Data == null ? "" : Encoding.UTF8.GetString(m_Data);
        internal virtual void Receive(byte[] body) { m_Data = body; isDone = true; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        public DownloadHandlerFile(string path) { m_Path = path; }
        public DownloadHandlerFile(string path, bool append) { m_Path = path; this.append = append; }
        bool append;
        public override byte[] data => throw new NotSupportedException("Raw data access is not supported");
        public override string text => throw new NotSupportedException("String access is not supported");
        internal override void Receive(byte[] body)
        {
            var dir = Path.GetDirectoryName(m_Path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (var f = new FileStream(m_Path, append ? FileMode.Append : FileMode.Create)) f.Write(body, 0, body.Length);
            base.Receive(null);
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;
        byte[] m_Bytes;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored in this stub; in Unity it decides whether the texture's
        /// pixels stay readable from scripts after upload.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && m_Bytes != null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadEncoded(m_Bytes); }
                return m_Texture;
            }
        }
        public override byte[] data => m_Bytes;
        internal override void Receive(byte[] body) { m_Bytes = body; base.Receive(body); }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public abstract class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public float progress => 1f;
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly StringBuilder m_Body = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (m_Body.Length > 0) m_Body.Append('&');
            m_Body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(m_Body.ToString());
        public string contentType => "application/x-www-form-urlencoded";
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", contentType } };
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest m_Request;

        public WWW(string url)
        {
            m_Request = Networking.UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }
        public WWW(string url, byte[] postData)
        {
            m_Request = new Networking.UnityWebRequest(url, "POST", new Networking.DownloadHandlerBuffer(), new Networking.UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" });
            m_Request.SendWebRequest();
        }
        public WWW(string url, WWWForm form)
        {
            m_Request = Networking.UnityWebRequest.Post(url, form);
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting => !m_Request.isDone;
        public bool isDone => m_Request.isDone;
        public string url => m_Request.url;
        public string error => m_Request.isDone ? m_Request.error : null;
        public string text => m_Request.isDone ? m_Request.downloadHandler.text ?? "" : "";
        public byte[] bytes => m_Request.isDone ? m_Request.downloadHandler.data ?? new byte[0] : new byte[0];
        public float progress => m_Request.downloadProgress;
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadEncoded(bytes); return t; } }
        public static string EscapeURL(string s) => Networking.UnityWebRequest.EscapeURL(s);
        public static string UnEscapeURL(string s) => Networking.UnityWebRequest.UnEscapeURL(s);
        public void Dispose() => m_Request.Dispose();
    }
}
