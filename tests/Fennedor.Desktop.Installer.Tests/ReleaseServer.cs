using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Fennedor.Desktop.Installer.Properties;

/// <summary>
/// The release server in a test: serves the added files on 127.0.0.1, answers 404 for any other,
/// and points the wizard's release server setting at itself.
/// </summary>
sealed class ReleaseServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

    public readonly string BaseUrl;

    public ReleaseServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        listener.Prefixes.Add(BaseUrl + "/");
        listener.Start();
        Settings.Default["ReleaseServerUrl"] = BaseUrl;
        Task.Run(Serve);
    }

    public ReleaseServer With(string path, byte[] body)
    {
        files["/" + path] = body;
        return this;
    }

    /// <summary>
    /// A product's installer.json naming the setup, and the stand-in under that name when it is served.
    /// </summary>
    public ReleaseServer WithSetup(string product, string setupFileName, bool served = true)
    {
        With(product + "/installer.json", Encoding.UTF8.GetBytes("{\"SetupFileName\": \"" + setupFileName + "\"}"));
        return served ? With(product + "/" + setupFileName, File.ReadAllBytes(StandInWindows.StandIn)) : this;
    }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }

            if (files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body))
            {
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
