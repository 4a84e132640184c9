// Stand-in for the game's score server (a server this project does not hold): on a loopback port it takes
// /score/submitScore with score, realUser_id and time, keeps and prints each score it accepts, and refuses anything else.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Threading;

public class ScoreServer
{
    public List<NameValueCollection> scores = new List<NameValueCollection>();
    private HttpListener listener = new HttpListener();

    // Starts it: dotnet run --project stubs/ScoreServer -- [PORT]
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        new ScoreServer(port);
        System.Console.WriteLine("[score server] listening on http://localhost:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public ScoreServer(int port)
    {
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }

            NameValueCollection query = context.Request.QueryString;
            int score;
            bool accepted = context.Request.Url.AbsolutePath == "/score/submitScore" && int.TryParse(query["score"], out score)
                && !string.IsNullOrEmpty(query["realUser_id"]) && !string.IsNullOrEmpty(query["time"]);
            if (accepted)
            {
                System.Console.WriteLine("[score server] score " + query["score"] + " from " + query["realUser_id"] + " at " + query["time"]);
                lock (scores)
                {
                    scores.Add(query);
                }
            }
            context.Response.StatusCode = accepted ? 200 : 400;
            context.Response.Close();
        }
    }

    public void Stop()
    {
        listener.Close();
    }
}
