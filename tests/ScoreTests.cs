/*
 * Checks that the final score is posted to a score server over HTTP, that a failed post shows an
 * error popup over the result, and that offline play posts nothing. FreePort binds port 0 to get
 * an unused local port, then either a ScoreServer listens there or nothing does, so the connection
 * fails. The post runs in real time while the scene moves only when frames run, so Settle
 * alternates real sleeps with short frames until a condition holds.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class ScoreTests
{
    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // Frames go on while the request travels in real time.
    private static string Settle(Host host, System.Func<string, bool> done)
    {
        string state = host.State();
        // At most 100 rounds of a 50 ms sleep and a 0.05 s frame, about 5 s of each, before it
        // gives up and returns the last state.
        for (int i = 0; i < 100 && !done(state); i++)
        {
            Thread.Sleep(50);
            state = host.Run("wait 0.05");
        }
        return state;
    }

    [Fact]
    public void ResultIsSentToTheScoreServer()
    {
        int port = FreePort();
        ScoreServer server = new ScoreServer(port);
        try
        {
            Host host = new Host("--age", "4", "--user", "kid7", "--url", "http://localhost:" + port);
            Assert.EndsWith("result 20", Play.ToResult(host));
            Settle(host, state => server.scores.Count > 0);
            // The extra sleep and frame give a late error popup time to show before asserting
            // there is none.
            Thread.Sleep(300);
            Assert.Contains("popups: none", host.Run("wait 0.2"));
            Assert.Equal("20", server.scores[0]["score"]);
            Assert.Equal("kid7", server.scores[0]["realUser_id"]);
            Assert.Matches(@"^\d\d:\d\d:\d\d$", server.scores[0]["time"]);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void NoServerShowsTheNetworkErrorOverTheResult()
    {
        Host host = new Host("--age", "4", "--lang", "en", "--url", "http://localhost:" + FreePort());
        Play.ToResult(host);
        Assert.EndsWith("popups: message \"Network error\" [예] | result 20", Settle(host, state => state.Contains("message")));
        host.Run("click btnYes_Click");
        Assert.EndsWith("popups: none | result 20", host.Run("wait 0.1"));
    }

    [Fact]
    public void OfflineSendsNothing()
    {
        int port = FreePort();
        ScoreServer server = new ScoreServer(port);
        try
        {
            Host host = new Host("--offline", "--url", "http://localhost:" + port);
            Play.ToResult(host);
            Thread.Sleep(300);
            Assert.EndsWith("popups: none | result 20", host.Run("wait 0.2"));
            Assert.Empty(server.scores);
        }
        finally
        {
            server.Stop();
        }
    }
}
