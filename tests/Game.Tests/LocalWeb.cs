using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// The internet as WWW sees it through http_proxy: a server on 127.0.0.1 that answers every plain
// http:// GET with 200 and the body body(url) gives ("ok" by default). https requests (CONNECT)
// get 502, so https callers stay offline. Dispose points http_proxy back at the closed port; a
// new LocalWeb disposes the one before it.
sealed class LocalWeb : IDisposable
{
    static LocalWeb live;
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Func<string, string> body;

    public LocalWeb(Func<string, string> body = null)
    {
        live?.Dispose();
        live = this;
        this.body = body ?? (url => "ok");
        listener.Start();
        Task.Run(Accept);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
    }

    async Task Accept()
    {
        while (true)
        {
            TcpClient c;
            try { c = await listener.AcceptTcpClientAsync().ConfigureAwait(false); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(c));
        }
    }

    void Answer(TcpClient c)
    {
        using (c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                s.ReadTimeout = s.WriteTimeout = 5000;
                StreamReader r = new StreamReader(s, Encoding.ASCII);
                string[] request = (r.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(r.ReadLine())) { }
                string url = request.Length > 1 ? request[1] : "";
                string status = "200 OK", text = "";
                if (request[0] == "GET" && url.StartsWith("http://")) text = body(url);
                else status = "502 Bad Gateway";
                byte[] b = Encoding.UTF8.GetBytes(text);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
                s.Write(head, 0, head.Length);
                s.Write(b, 0, b.Length);
            }
            catch (Exception) { }
        }
    }

    public void Dispose()
    {
        listener.Stop();
        if (live != this) return;
        live = null;
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
    }
}
