/*
 * Exercises ConnectApi's file helpers and HTTP requests against a fresh data folder and a local
 * HttpListener, pumping engine frames until the callbacks run and then checking that no engine
 * errors were recorded.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ConnectApiTests
{
    static void RunUntil(Func<bool> done)
    {
        // At most 600 frames with 5 ms sleeps, so callbacks get at least three seconds before the
        // final assertion fails.
        for (int i = 0; i < 600 && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    [Fact]
    public void RequestsAndFiles()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        Engine.Reset();
        var api = new GameObject("ConnectApi").AddComponent<ConnectApi>();

        api.writeFile("a.txt", new byte[] { 1, 2 });
        Assert.True(api.existsFile("a.txt"));
        Assert.False(api.existsFile("b.txt"));
        Assert.Equal(new byte[] { 1, 2 }, api.readFile("a.txt"));
        Assert.Equal("Level", api.ToTitleCase("level"));

        bool called = false;
        WWW missing = null, pic = null;
        // A missing file still calls the callback, with null; "pic" finds pic.png, so the name is
        // matched without its extension.
        api.readFile("missing", www => { called = true; missing = www; });
        api.writeFile("pic.png", new byte[] { 7 });
        api.readFile("pic", www => pic = www);
        RunUntil(() => called && pic != null);
        Assert.Null(missing);
        Assert.Equal(new byte[] { 7 }, pic.bytes);

        // Binding port 0 lets the system pick a free port, and the probe is stopped so the
        // HttpListener can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                // The server answers GET with hello and echoes a POST body, so the form must
                // arrive URL-encoded as name=cube.
                string body = context.Request.HttpMethod == "POST" ? new StreamReader(context.Request.InputStream).ReadToEnd() : "hello";
                context.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
        });
        try
        {
            WWW got = null, posted = null;
            var form = new WWWForm();
            form.AddField("name", "cube");
            api.reqStartCoroutine(url, null, www => got = www);
            api.reqStartCoroutine(url, form, www => posted = www);
            RunUntil(() => got != null && posted != null);
            Assert.Null(got.error);
            Assert.Equal("hello", got.text);
            Assert.Null(posted.error);
            Assert.Equal("name=cube", posted.text);
        }
        finally
        {
            // Stopped in finally, so the listener is released even when an assertion fails.
            listener.Stop();
        }
        Assert.Empty(Engine.errors);
    }
}
