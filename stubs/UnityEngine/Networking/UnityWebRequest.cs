// Stand-in for UnityEngine.Networking: UnityWebRequest and its handlers, real HTTP through HttpClient run off the main thread.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        // Returns the status code (0 without a reply), the body, and the error (null for a 2xx reply).
        internal static async Task<(long code, byte[] body, string error)> Send(HttpRequestMessage req, int timeout, CancellationToken abort)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) return (0, new byte[0], "Cannot resolve destination host");
            using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(abort))
            {
                if (timeout > 0) cts.CancelAfter(timeout * 1000);
                try
                {
                    using (HttpResponseMessage res = await client.SendAsync(req, cts.Token))
                    {
                        byte[] body = await res.Content.ReadAsByteArrayAsync(cts.Token);
                        int code = (int)res.StatusCode;
                        return (code, body, res.IsSuccessStatusCode ? null : code + " " + res.ReasonPhrase);
                    }
                }
                catch (OperationCanceledException) { return (0, new byte[0], abort.IsCancellationRequested ? "Request aborted" : "Request timeout"); }
                catch (Exception e) { return (0, new byte[0], (e.InnerException ?? e).Message); }
            }
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        readonly string url, method;
        readonly byte[] body;
        UnityWebRequestAsyncOperation op;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isModifiable { get { return op == null; } }

        UnityWebRequest(string url, string method, byte[] body) { this.url = url; this.method = method; this.body = body; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", null); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT", bodyData); }
        /// <summary>
        /// The version and crc are ignored and the plain DownloadHandler keeps the raw bytes,
        /// unlike Unity, which returns a request with an asset bundle handler.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return Get(uri); }

        public UnityWebRequestAsyncOperation Send()
        {
            if (op != null) return op;
            op = new UnityWebRequestAsyncOperation();
            HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) req.Content = new ByteArrayContent(body);
            Task.Run(async () =>
            {
                (long code, byte[] data, string err) = await Http.Send(req, timeout, abort.Token);
                responseCode = code; error = err;
                if (downloadHandler != null) downloadHandler.data = data;
                op.progress = 1;
                Thread.MemoryBarrier();
                // This runs on a thread-pool thread, so the completed event fires off the main
                // thread, unlike Unity, which raises it on the main thread.
                op.isDone = true;
            });
            return op;
        }

        public void Abort() { abort.Cancel(); }
        public void Dispose() { abort.Cancel(); }
    }
}
