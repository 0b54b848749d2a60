// Stand-in for the Unity engine: WWW, a real HTTP GET on a background task
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static HttpClient client;
        static string clientProxy;
        readonly object gate = new object();
        volatile bool finished;
        string err;
        byte[] body;
        Texture2D tex;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();

        static HttpClient Client
        {
            get
            {
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                if (client == null || proxy != clientProxy)
                {
                    HttpClientHandler handler = new HttpClientHandler();
                    if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new System.Net.WebProxy(proxy);
                    // Requests time out after 10 seconds and report "Request timeout"; Unity's WWW
                    // has no such fixed timeout.
                    client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                    clientProxy = proxy;
                }
                return client;
            }
        }

        static readonly List<Task> pending = new List<Task>();

        public WWW(string url)
        {
            Task task = Task.Run(() => Fetch(url));
            lock (pending) pending.Add(task);
        }

        internal static void AwaitPending()
        {
            Task[] tasks;
            lock (pending)
            {
                pending.RemoveAll(t => t.IsCompleted);
                tasks = pending.ToArray();
            }
            if (tasks.Length == 0) return;
            try { Task.WaitAll(tasks, TimeSpan.FromSeconds(12)); }
            catch (AggregateException) { }
            lock (pending) pending.RemoveAll(t => t.IsCompleted);
        }

        async Task Fetch(string u)
        {
            string e = null;
            byte[] b = null;
            try
            {
                using (HttpResponseMessage r = await Client.GetAsync(u, cancel.Token).ConfigureAwait(false))
                {
                    b = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!r.IsSuccessStatusCode) e = ((int)r.StatusCode) + " " + r.ReasonPhrase;
                }
            }
            catch (Exception x)
            {
                e = x is TaskCanceledException ? "Request timeout" : x.Message;
                if (string.IsNullOrEmpty(e)) e = x.GetType().Name;
            }
            lock (gate)
            {
                err = e;
                body = b ?? new byte[0];
                finished = true;
            }
        }

        public override bool keepWaiting { get { return !finished; } }

        public string error
        {
            get { lock (gate) return finished ? err : null; }
        }

        public byte[] bytes
        {
            get { lock (gate) return finished ? body : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                return b.Length == 0 ? "" : Encoding.UTF8.GetString(b);
            }
        }

        /// <summary>
        /// Returns a blank 2 by 2 texture and never decodes the downloaded bytes, unlike Unity,
        /// which loads the image data into the texture.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (!finished || err != null) return null;
                if (tex == null) tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
                return tex;
            }
        }

        public void Dispose() { cancel.Cancel(); }
    }
}
