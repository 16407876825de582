// Stands in for the game's server: an HTTP server on 127.0.0.1; a POST's path is the action, its body
// a JSON object; the answer is a JSON object holding error_code (0 = ok).
//   base/currentTime  {}                          -> {"error_code":0,"time":<Unix seconds, on the clock Start was given>}
//   exchange/code     {appId,code,imei,sign}      -> {"error_code":0,"items":[{"id":2,"num":100},...]}
//                     error_code 1: bad sign, 2: unknown code, 3: code already used by this device
//   rank/score        {imei,score}                -> {"error_code":0,"rank":r,"score":best}
//   rank/get          {imei}                      -> {"error_code":0,"rank":r,"score":best} (rank 0: no score)
//   anything else: HTTP 404 {"error_code":404}; a body that is not a JSON object: HTTP 400 {"error_code":400}.
// Codes come from stubs/Server/codes.txt (code<TAB>id:num|id:num); each device may use a code once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Server
{
    public class GameServer
    {
        // The sign key of each app id, as the client signs with ExchangeWindow.MD5.
        private static readonly Dictionary<string, string> SignKeys = new Dictionary<string, string> { { "YOUR_APP_ID", "YOUR_SIGN_KEY" } };

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        private readonly HashSet<string> usedCodes = new HashSet<string>();
        private readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();

        // The clock it answers with: the game's, as the host hands it in.
        private Func<int> now;

        public string Url { get; private set; }

        public static GameServer Start(Func<int> now)
        {
            GameServer server = new GameServer();
            server.now = now;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Url = "http://127.0.0.1:" + port + "/";
            string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Server", "codes.txt");
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cols = line.Split('\t');
                if (cols.Length >= 2 && !line.StartsWith("#"))
                    server.codes[cols[0].Trim()] = cols[1].Trim();
            }
            server.listener.Prefixes.Add(server.Url);
            server.listener.Start();
            Task.Run(server.Serve);
            return server;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                int status = 200;
                string reply;
                try
                {
                    string body;
                    using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    using (JsonDocument doc = JsonDocument.Parse(string.IsNullOrWhiteSpace(body) ? "{}" : body))
                    lock (this)
                        reply = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), doc.RootElement);
                    if (reply == null) { status = 404; reply = "{\"error_code\":404}"; }
                }
                catch (Exception) { status = 400; reply = "{\"error_code\":400}"; }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private string Answer(string action, JsonElement req)
        {
            switch (action)
            {
                case "base/currentTime":
                    return "{\"error_code\":0,\"time\":" + now() + "}";
                case "exchange/code":
                    return Exchange(Str(req, "appId"), Str(req, "code"), Str(req, "imei"), Str(req, "sign"));
                case "rank/score":
                {
                    string imei = Str(req, "imei");
                    JsonElement s;
                    int score = req.TryGetProperty("score", out s) && s.ValueKind == JsonValueKind.Number ? s.GetInt32() : 0;
                    int best;
                    if (!bestScores.TryGetValue(imei, out best) || score > best)
                        bestScores[imei] = score;
                    return Rank(imei);
                }
                case "rank/get":
                    return Rank(Str(req, "imei"));
                default:
                    return null;
            }
        }

        private string Exchange(string appId, string code, string imei, string sign)
        {
            string key;
            if (!SignKeys.TryGetValue(appId, out key) || Md5("appId=" + appId + "&code=" + code + "&imei=" + imei + "&" + key) != sign)
                return "{\"error_code\":1}";
            string items;
            if (!codes.TryGetValue(code, out items))
                return "{\"error_code\":2}";
            if (!usedCodes.Add(code + "\n" + imei))
                return "{\"error_code\":3}";
            List<string> list = new List<string>();
            foreach (string item in items.Split('|'))
            {
                string[] idNum = item.Split(':');
                list.Add("{\"id\":" + int.Parse(idNum[0]) + ",\"num\":" + int.Parse(idNum[1]) + "}");
            }
            return "{\"error_code\":0,\"items\":[" + string.Join(",", list) + "]}";
        }

        // Rank 1 is the best score; devices with equal scores share a rank; 0 when the device has none.
        private string Rank(string imei)
        {
            int score;
            int rank = 0;
            if (bestScores.TryGetValue(imei, out score))
            {
                rank = 1;
                foreach (int other in bestScores.Values)
                    if (other > score)
                        rank++;
            }
            return "{\"error_code\":0,\"rank\":" + rank + ",\"score\":" + score + "}";
        }

        private static string Str(JsonElement req, string name)
        {
            JsonElement v;
            return req.ValueKind == JsonValueKind.Object && req.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : string.Empty;
        }

        // As the client signs: MD5 of the ASCII bytes, lower-case hex.
        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.ASCII.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
