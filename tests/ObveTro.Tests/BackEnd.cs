using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObveTro.Tests
{
    /// <summary>
    /// Serves a web application with the README's serve.sh on a loopback port (a free one unless given),
    /// from a copy of its root (Web.config, Global.asax, bin and Views linked) with a fresh database.
    /// </summary>
    public class Served : IDisposable
    {
        static readonly string Repo = FindRepo();
        public readonly string Address;
        public readonly HttpClient Http = new HttpClient();
        readonly Process process;
        readonly string root;

        public Served(string app, string probe, int port = 0, Func<string, string> editConfig = null)
        {
            root = Path.Combine(Path.GetTempPath(), "served-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(Repo, app);
            Directory.CreateDirectory(root);
            foreach (string file in Directory.GetFiles(source))
                if (file.EndsWith(".config") || file.EndsWith(".asax"))
                    File.WriteAllText(Path.Combine(root, Path.GetFileName(file)), (editConfig ?? (text => text))(File.ReadAllText(file)));
            foreach (string dir in new[] { "bin", "Views" })
                if (Directory.Exists(Path.Combine(source, dir)))
                    Run("ln", "-s", Path.Combine(source, dir), Path.Combine(root, dir)).WaitForExit();
            if (File.Exists(Path.Combine(source, "App_Data", "Schema.sql")))
            {
                Directory.CreateDirectory(Path.Combine(root, "App_Data"));
                File.Copy(Path.Combine(source, "App_Data", "Schema.sql"), Path.Combine(root, "App_Data", "Schema.sql"));
            }
            if (port == 0) port = FreePort();
            Address = "http://127.0.0.1:" + port;
            process = Run("bash", Path.Combine(Repo, "serve.sh"), root, port.ToString());
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (Http.GetAsync(Address + probe).Result.StatusCode != HttpStatusCode.BadGateway) return;
                }
                catch (AggregateException) { }
                Thread.Sleep(500);
            }
            throw new Exception("the application did not start at " + Address);
        }

        HttpResponseMessage Send(HttpMethod method, string path, object body = null)
        {
            var request = new HttpRequestMessage(method, Address + path);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return Http.SendAsync(request).Result;
        }

        public T Get<T>(string path) { return JsonConvert.DeserializeObject<T>(Text(HttpMethod.Get, path, null)); }
        public JToken Post(string path, object body) { return Call(HttpMethod.Post, path, body); }
        public JToken Put(string path, object body) { return Call(HttpMethod.Put, path, body); }
        public JToken Delete(string path) { return Call(HttpMethod.Delete, path, null); }

        JToken Call(HttpMethod method, string path, object body)
        {
            string text = Text(method, path, body);
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        /// <summary>The answer's body; a failed status throws with it.</summary>
        string Text(HttpMethod method, string path, object body)
        {
            var response = Send(method, path, body);
            string text = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode) throw new Exception(path + ": " + response.StatusCode + " " + text);
            return text;
        }

        /// <summary>Runs SQL on the back end's database, for what no API call does (an order's delivery).</summary>
        public void Sql(string sql)
        {
            var sqlite = Run("sqlite3", Path.Combine(root, "App_Data", "ObveTro.db"), sql);
            sqlite.WaitForExit();
            if (sqlite.ExitCode != 0) throw new Exception("sqlite3 failed: " + sql);
        }

        public void Dispose()
        {
            Run("kill", "-TERM", process.Id.ToString()).WaitForExit();
            process.WaitForExit(20000);
            Directory.Delete(root, true);
        }

        static Process Run(string file, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            { UseShellExecute = false };
            return Process.Start(info);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "serve.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    /// <summary>The back end on a fresh database.</summary>
    public class BackEnd : Served
    {
        public BackEnd() : this(0) { }
        internal BackEnd(int port) : base("ObveTro", "/Admin/api/AdProducts", port) { }
    }
}

namespace ObveTro.Tests
{
    /// <summary>A test that needs the back end's database: SQLite's native library ships for x86-64 only.</summary>
    public class DbFactAttribute : Xunit.FactAttribute
    {
        public DbFactAttribute()
        {
            if (System.Runtime.InteropServices.RuntimeInformation.OSArchitecture != System.Runtime.InteropServices.Architecture.X64)
                Skip = "the database (SQLite's linux-x64 native library) runs on x86-64 only";
        }
    }
}
