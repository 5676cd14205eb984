// Part of the Unity engine stand-in: UnityWebRequest and WWW doing real HTTP through HttpClient on a background thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? "" : Encoding.UTF8.GetString(m_Data); } }
    }

    public class UploadHandler
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        volatile bool m_Done;
        AsyncOperation m_Operation;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get { return m_Done; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandler(), null); }
        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, "PUT", new DownloadHandler(), new UploadHandlerRaw(bodyData) { contentType = "application/octet-stream" });
        }

        /// <summary>Lets go of the handlers and the bytes they hold.</summary>
        public void Dispose() { downloadHandler = null; uploadHandler = null; }

        [Obsolete("Use SendWebRequest")]
        public AsyncOperation Send() { return SendWebRequest(); }
        public AsyncOperation SendWebRequest()
        {
            if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its method cannot be called twice");
            m_Operation = new AsyncOperation();
            Task.Run(Run);
            return m_Operation;
        }

        async Task Run()
        {
            try
            {
                using HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null && uploadHandler.data != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data);
                    if (!string.IsNullOrEmpty(uploadHandler.contentType)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                using HttpResponseMessage resp = await s_Client.SendAsync(msg).ConfigureAwait(false);
                byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                responseCode = (long)resp.StatusCode;
                if (downloadHandler != null) downloadHandler.m_Data = body;
                if (responseCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception)
            {
                error = "Cannot connect to destination host";
                responseCode = 0;
            }
            m_Done = true;
            m_Operation.MarkDone();
        }
    }
}

namespace UnityEngine
{
    /// <summary>The older request object: a GET that starts on construction; a coroutine can yield it until it is done.</summary>
    [Obsolete("Use UnityWebRequest")]
    public class WWW : CustomYieldInstruction
    {
        readonly Networking.UnityWebRequest m_Request;
        public WWW(string url)
        {
            this.url = url;
            m_Request = Networking.UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }
        public string url { get; }
        public bool isDone { get { return m_Request.isDone; } }
        public override bool keepWaiting { get { return !m_Request.isDone; } }
        public string error { get { return m_Request.isDone ? m_Request.error : null; } }
        public byte[] bytes { get { return m_Request.downloadHandler.data ?? new byte[0]; } }
        public Texture2D texture
        {
            get
            {
                // No image decoding: the size is read from a PNG header when there is one.
                byte[] b = bytes;
                if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P')
                    return new Texture2D((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]) { name = url };
                return new Texture2D(8, 8) { name = url };
            }
        }
    }
}
