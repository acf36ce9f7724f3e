// Stand-in for the vendor's download center (a server). A small HTTP listener on 127.0.0.1 that
// answers the two requests DownloadCenterService makes, computed from a folder of data-sheet files
// (<folder>/<product id>/<language>.<ext>):
//   .../dwl.config.json                       -> MetaUrl and ServerList.DwlServer1, both this listener
//   ...?function=meta&from=<app>&product_id=<id> -> AssetList: one "dtsheet" entry per language file
// and serves the files themselves. The program's fixed host stays; the standard http_proxy setting
// points its requests here (requests then arrive in absolute form, which is read the same way).
// Run by hand: DownloadCenter.exe <port> [folder], then http_proxy=http://127.0.0.1:<port>.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DownloadCenter
{
    public class Listener
    {
        private readonly string folder;
        private readonly TcpListener tcp;

        public Listener(string folder, int port)
        {
            this.folder = folder;
            this.tcp = new TcpListener(IPAddress.Loopback, port);
        }

        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + ((IPEndPoint)this.tcp.LocalEndpoint).Port + "/"; }
        }

        public void Start()
        {
            this.tcp.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            this.tcp.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            this.tcp.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = this.tcp.AcceptTcpClient())
                    {
                        this.Answer(client.GetStream());
                    }
                }
            }
            catch (SocketException)
            {
                // Stop() ends the loop.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Answer(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }

            string target = requestLine.Length > 1 ? requestLine[1] : "/";
            Uri uri = new Uri(new Uri(this.BaseUrl), target);
            string path = uri.AbsolutePath;
            string query = uri.Query;

            string status = "200 OK";
            string type = "application/json";
            byte[] body;
            if (path.EndsWith("/dwl.config.json"))
            {
                body = Encoding.UTF8.GetBytes("{\"MetaUrl\":\"" + this.BaseUrl + "meta\",\"ServerList\":{\"DwlServer1\":\"" + this.BaseUrl + "\"}}");
            }
            else if (query.Contains("function=meta"))
            {
                string product = query.TrimStart('?').Split('&').Where(p => p.StartsWith("product_id=")).Select(p => p.Substring(11)).FirstOrDefault() ?? "";
                string productFolder = Path.Combine(this.folder, product);
                var assets = Directory.Exists(productFolder) && product.All(char.IsLetterOrDigit)
                    ? Directory.GetFiles(productFolder).OrderBy(f => f).Select(f => "{\"AssetServerPath\":\"" + product + "/" + Path.GetFileName(f)
                        + "\",\"AssetCategory\":\"dtsheet\",\"Language\":\"" + Path.GetFileNameWithoutExtension(f) + "\"}")
                    : Enumerable.Empty<string>();
                body = Encoding.UTF8.GetBytes("{\"AssetList\":[" + string.Join(",", assets) + "]}");
            }
            else
            {
                string file = Path.Combine(this.folder, path.TrimStart('/'));
                bool inside = Path.GetFullPath(file).StartsWith(Path.GetFullPath(this.folder)) && File.Exists(file);
                status = inside ? "200 OK" : "404 Not Found";
                type = "application/octet-stream";
                body = inside ? File.ReadAllBytes(file) : new byte[0];
            }

            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        public static void Main(string[] args)
        {
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datasheets");
            var listener = new Listener(folder, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Download center stand-in on " + listener.BaseUrl + " serving " + folder + "; press Enter to stop.");
            Console.ReadLine();
            listener.Stop();
        }
    }
}
