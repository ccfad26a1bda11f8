// Stand-in for UnityEngine.WWW and UnityEngine.WWWForm: real HTTP through HttpClient run off the main thread.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        volatile bool done;
        byte[] data = new byte[0];
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Gives 0 until the request finishes and 1 after it; Unity's WWW reports upload progress
        /// at values between those while the data is sent.
        /// </summary>
        public float uploadProgress { get { return done ? 1 : 0; } }
        public override bool keepWaiting { get { return !done; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(data); return t; } }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            Task.Run(async () =>
            {
                (long code, byte[] body, string err) = await Http.Send(req, 0, abort.Token);
                data = body; error = err;
                done = true;
            });
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public void Dispose() { abort.Cancel(); }
    }

    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
    }
}
