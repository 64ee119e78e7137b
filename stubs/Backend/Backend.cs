// Stand-in for the games' servers (not those servers): an HttpListener on 127.0.0.1 with a small
// route table. Each game's paths live in their own file (CarRoutes.cs, BubbleRoutes.cs) and keep their state in
// memory; answers are computed from the request. Run: dotnet run --project stubs/Backend -- 5000
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameBackend
{
    /// <summary>One request as the routes see it.</summary>
    public sealed class Request
    {
        public string Method;
        public string Path;
        public NameValueCollection Query;
        public string Body;
    }

    public sealed class Backend : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Request, string>> routes = new Dictionary<string, Func<Request, string>>();
        readonly List<string> log = new List<string>();

        /// <summary>The base URL, ending in "/".</summary>
        public string Url { get; private set; }
        /// <summary>The car game's state (users, stats lines).</summary>
        public CarRoutes Car { get; private set; }
        /// <summary>The bubble game's state (users, codes, shares).</summary>
        public BubbleRoutes Bubble { get; private set; }

        /// <summary>Adds a path (relative to Url, no leading "/") and its handler.</summary>
        public void Route(string path, Func<Request, string> handler) => routes[path] = handler;

        /// <summary>Every request received so far, as "METHOD path body".</summary>
        public List<string> Log { get { lock (log) return new List<string>(log); } }

        /// <summary>Starts listening on 127.0.0.1 at the port (0 picks a free one).</summary>
        public static Backend Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var b = new Backend { Url = "http://127.0.0.1:" + port + "/" };
            b.Car = new CarRoutes(b);
            b.Bubble = new BubbleRoutes(b);
            b.listener.Prefixes.Add(b.Url);
            b.listener.Start();
            new Thread(b.Serve) { IsBackground = true }.Start();
            return b;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            var req = new Request
            {
                Method = ctx.Request.HttpMethod,
                Path = ctx.Request.Url.AbsolutePath.TrimStart('/'),
                Query = ctx.Request.QueryString,
            };
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) req.Body = r.ReadToEnd();
            lock (log) log.Add(req.Method + " " + req.Path + (req.Body.Length > 0 ? " " + req.Body : ""));
            string answer = null;
            try
            {
                Func<Request, string> handler;
                lock (routes) routes.TryGetValue(req.Path, out handler);
                if (handler == null) ctx.Response.StatusCode = 404;
                else lock (this) answer = handler(req);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(req.Path + ": " + e.Message);
                ctx.Response.StatusCode = 400;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch { }
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
            using (var b = Start(port))
            {
                Console.WriteLine("listening " + b.Url);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
