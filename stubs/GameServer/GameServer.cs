// Stand-in for the game's servers: the settings server, the store list, the icon host and the IP
// lookup. A plain HTTP server on 127.0.0.1 serves the files under data/ by request path ("/x" is
// data/x or data/x.json); "{server}" in a served text file becomes the server's own address. It
// also answers requests made through it as an HTTP proxy, so the lookup's fixed address reaches it
// when http_proxy points here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
    readonly TcpListener listener;
    readonly string folder;

    /// <summary>Starts serving; port 0 takes a free port.</summary>
    public GameServer(string dataFolder, int port = 0)
    {
        folder = dataFolder;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(Accept);
    }

    public int Port { get; private set; }
    public string Url { get { return "http://127.0.0.1:" + Port; } }

    async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string path = request.Length > 1 ? request[1] : "/";
            if (path.StartsWith("http://")) path = new Uri(path).AbsolutePath;
            string file = Path.Combine(folder, path.TrimStart('/').Split('?')[0]);
            if (!File.Exists(file)) file += ".json";
            byte[] body;
            string status = "200 OK";
            if (File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                if (file.EndsWith(".json")) body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("{server}", Url));
            }
            else
            {
                status = "404 Not Found";
                body = new byte[0];
            }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }

    public void Dispose() { listener.Stop(); }
}
