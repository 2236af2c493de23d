// Stand-in for the game's promotion server (promo.example/promotion.php) and its config server
// (config.example/gateway.php): serves on 127.0.0.1 the answers written in served.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class PromoServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        HttpListener listener = Start(port);
        Console.WriteLine("serving on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
        Thread.Sleep(Timeout.Infinite);
        listener.Stop();
    }

    /// <summary>Starts answering in the background; the answers are read from served.json beside the program.</summary>
    public static HttpListener Start(int port)
    {
        return Start(port, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "served.json")));
    }

    /// <summary>Starts answering in the background with answers written as in served.json.</summary>
    public static HttpListener Start(int port, string servedJson)
    {
        string folder = AppContext.BaseDirectory;
        Dictionary<string, JsonElement> served = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(servedJson);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Answer(context, served, folder);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    private static void Answer(HttpListenerContext context, Dictionary<string, JsonElement> served, string folder)
    {
        JsonElement answer;
        byte[] body;
        if (!served.TryGetValue(context.Request.Url.AbsolutePath, out answer))
        {
            context.Response.StatusCode = 404;
            body = new byte[0];
        }
        else if (answer.ValueKind == JsonValueKind.String)
        {
            context.Response.ContentType = "image/png";
            body = File.ReadAllBytes(Path.Combine(folder, answer.GetString()));
        }
        else
        {
            context.Response.ContentType = "application/json";
            body = Encoding.UTF8.GetBytes(answer.GetRawText());
        }
        Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + context.Response.StatusCode);
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
