// Stand-in for the game's backend server: serves the house-ad list and its images, and takes the
// push-token requests of AVPushNotificationManager. Loopback only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// The server: GET /ad/56.json/true (the ad list), GET /ad/img/NAME.png (its images), POST /api
/// with form field _f = user/pushToken or user/removePushToken. Anything else is 404.
/// </summary>
public class GameServer
{
    public const string AdListPath = "/ad/56.json/true";
    public const string AdImagePath = "/ad/img/";
    public const string ApiPath = "/api";

    private static readonly string[] TokenFields = { "t", "p", "c", "v", "u" };

    private readonly string m_AdsDir = Path.Combine(AppContext.BaseDirectory, "ads");
    private readonly Dictionary<string, Dictionary<string, string>> m_Tokens = new Dictionary<string, Dictionary<string, string>>();
    private HttpListener m_Listener;
    private Thread m_Thread;

    /// <summary>
    /// The kept push tokens, each with its fields (t, p, c, v, u); a copy taken now.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Tokens
    {
        get
        {
            lock (m_Tokens)
            {
                Dictionary<string, IReadOnlyDictionary<string, string>> copy = new Dictionary<string, IReadOnlyDictionary<string, string>>();
                foreach (KeyValuePair<string, Dictionary<string, string>> pair in m_Tokens)
                {
                    copy[pair.Key] = new Dictionary<string, string>(pair.Value);
                }
                return copy;
            }
        }
    }

    /// <summary>
    /// Starts listening on http://127.0.0.1:port/ and serving on a background thread.
    /// </summary>
    public void Start(int port)
    {
        m_Listener = new HttpListener();
        m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_Listener.Start();
        m_Thread = new Thread(Serve);
        m_Thread.IsBackground = true;
        m_Thread.Start();
    }

    /// <summary>
    /// Stops listening.
    /// </summary>
    public void Stop()
    {
        m_Listener.Close();
        m_Thread.Join();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = m_Listener.GetContext();
            }
            catch (Exception)
            {
                return; // closed
            }
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                context.Response.Abort();
            }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath;
        string query = request.Url.Query.TrimStart('?');
        NameValueCollection form = new NameValueCollection();
        if (request.HasEntityBody)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
        }
        List<string> fields = new List<string>();
        foreach (string key in form.AllKeys)
        {
            fields.Add(key + "=" + form[key]);
        }
        Console.WriteLine(request.HttpMethod + " " + path + " query=" + query + " form=" + string.Join("&", fields));

        int status = 404;
        string contentType = "text/plain";
        byte[] body = Encoding.UTF8.GetBytes("not found");
        if (request.HttpMethod == "GET" && path == AdListPath)
        {
            status = 200;
            contentType = "application/json";
            body = File.ReadAllBytes(Path.Combine(m_AdsDir, "56.json"));
        }
        else if (request.HttpMethod == "GET" && path.StartsWith(AdImagePath))
        {
            string name = path.Substring(AdImagePath.Length);
            string file = Path.Combine(m_AdsDir, name);
            if (name == Path.GetFileName(name) && name.EndsWith(".png") && File.Exists(file))
            {
                status = 200;
                contentType = "image/png";
                body = File.ReadAllBytes(file);
            }
        }
        else if (request.HttpMethod == "POST" && path == ApiPath && form["t"] != null)
        {
            string function = form["_f"];
            lock (m_Tokens)
            {
                if (function == "user/pushToken")
                {
                    Dictionary<string, string> kept = new Dictionary<string, string>();
                    foreach (string key in TokenFields)
                    {
                        kept[key] = form[key];
                    }
                    m_Tokens[form["t"]] = kept;
                    status = 200;
                }
                else if (function == "user/removePushToken")
                {
                    m_Tokens.Remove(form["t"]);
                    status = 200;
                }
            }
            if (status == 200)
            {
                contentType = "application/json";
                body = Encoding.UTF8.GetBytes("{\"ok\":true}");
            }
        }

        context.Response.StatusCode = status;
        context.Response.ContentType = contentType;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}

internal static class Program
{
    /// <summary>
    /// Usage: GameServer [port] (default 8765). Runs until Ctrl+C.
    /// </summary>
    private static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        GameServer server = new GameServer();
        server.Start(port);
        Console.WriteLine("Game server on http://127.0.0.1:" + port + "/");
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
        {
            e.Cancel = true;
            stop.Set();
        };
        stop.WaitOne();
        server.Stop();
    }
}
