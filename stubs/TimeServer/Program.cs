// Stands in for the game's server-time page (ServerTime.m_ServerTimeUrl): HTTP on 127.0.0.1,
// port from the first argument (default 8765). GET /plugin/servertime.php answers "DATE:" and the
// current local time as MM/dd/yyyy HH:mm:ss, the format EveryDayLogin writes and parses; any
// other request gets 404. Tests may run it in-process through Start(port).
using System;
using System.Globalization;
using System.Net;
using System.Text;

public static class TimeServer
{
    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        listener.BeginGetContext(OnRequest, listener);
        return listener;
    }

    static void OnRequest(IAsyncResult result)
    {
        HttpListener listener = (HttpListener)result.AsyncState;
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); } catch (Exception) { return; } // stopped
        listener.BeginGetContext(OnRequest, listener);
        HttpListenerResponse response = context.Response;
        if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/plugin/servertime.php")
        {
            byte[] body = Encoding.UTF8.GetBytes("DATE:" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            response.ContentType = "text/plain";
            response.OutputStream.Write(body, 0, body.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        response.Close();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Start(port);
        Console.WriteLine("TimeServer on http://127.0.0.1:" + port + "/plugin/servertime.php (Ctrl+C stops)");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }
}
