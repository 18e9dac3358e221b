// Stand-in for the game's servers, on 127.0.0.1 only. HTTP: serves a folder, and answers
// POST /game/ver with the resource URL line. TCP: the game socket server, which answers each
// frame with a frame of the same request and service id, status 0 and the same body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable {
    readonly string root;
    readonly HttpListener http = new HttpListener();
    readonly TcpListener tcp;
    volatile bool running = true;
    public int HttpPort { get; private set; }
    public int SocketPort { get; private set; }
    public string Url { get { return "http://127.0.0.1:" + HttpPort; } }

    /// <summary>Starts both servers; a port of 0 takes a free one.</summary>
    public GameServer(string root, int httpPort, int socketPort) {
        this.root = Path.GetFullPath(root);
        HttpPort = httpPort != 0 ? httpPort : FreePort();
        http.Prefixes.Add(Url + "/");
        http.Start();
        tcp = new TcpListener(IPAddress.Loopback, socketPort);
        tcp.Start();
        SocketPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        new Thread(ServeHttp) { IsBackground = true }.Start();
        new Thread(ServeSocket) { IsBackground = true }.Start();
    }

    static int FreePort() {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    void ServeHttp() {
        while (running) {
            HttpListenerContext ctx;
            try { ctx = http.GetContext(); } catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
        }
    }

    void Answer(HttpListenerContext ctx) {
        try {
            ctx.Response.KeepAlive = false;
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).Replace("//", "/").TrimStart('/');
            byte[] body;
            if (ctx.Request.HttpMethod == "POST" && path == "game/ver") {
                body = Encoding.UTF8.GetBytes(Url + "/|" + Url + "/");
            } else {
                string file = Path.GetFullPath(Path.Combine(root, path));
                if (!file.StartsWith(root) || !File.Exists(file)) {
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    return;
                }
                body = File.ReadAllBytes(file);
            }
            ctx.Response.ContentLength64 = body.Length;
            if (ctx.Request.HttpMethod != "HEAD") ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        } catch (Exception e) {
            Console.WriteLine("[Server] " + e.Message);
        }
    }

    void ServeSocket() {
        while (running) {
            TcpClient client;
            try { client = tcp.AcceptTcpClient(); } catch (Exception) { return; }
            new Thread(() => Echo(client)) { IsBackground = true }.Start();
        }
    }

    static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

    /// <summary>Frames are a 17-byte header (body length, request id, service id, status, zip flag) and a body.</summary>
    void Echo(TcpClient client) {
        using (client) {
            NetworkStream stream = client.GetStream();
            List<byte> pending = new List<byte>();
            byte[] buffer = new byte[4096];
            int read;
            try {
                while (running && (read = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    for (int i = 0; i < read; i++) pending.Add(buffer[i]);
                    while (pending.Count >= 17) {
                        byte[] head = pending.GetRange(0, 17).ToArray();
                        int length = ReadInt(head, 0);
                        if (length < 0) { pending.Clear(); break; }
                        if (pending.Count < 17 + length) break;
                        byte[] frame = pending.GetRange(0, 17 + length).ToArray();
                        pending.RemoveRange(0, 17 + length);
                        WriteInt(frame, 12, 0);
                        frame[16] = 0;
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            } catch (IOException) {
            }
        }
    }

    public void Dispose() {
        running = false;
        try { http.Stop(); } catch (Exception) { }
        tcp.Stop();
    }

    static int Main(string[] args) {
        string www = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
        int httpPort = 8080, socketPort = 3001, seconds = 0;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            switch (args[i]) {
                case "--www": www = args[i + 1]; break;
                case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                case "--socket-port": socketPort = int.Parse(args[i + 1]); break;
                case "--seconds": seconds = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("usage: Server.exe [--www DIR] [--http-port N] [--socket-port N] [--seconds N]"); return 2;
            }
        }
        using (GameServer server = new GameServer(www, httpPort, socketPort)) {
            Console.WriteLine("[Server] web " + server.Url + "/ serving " + www + ", socket 127.0.0.1:" + server.SocketPort);
            if (seconds > 0) Thread.Sleep(seconds * 1000); else Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }
}
