// Stands in for the game's server: a plain HttpListener on 127.0.0.1 answering the endpoints the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class Request
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Query;
        public Dictionary<string, string> Form;
        public byte[] Body;
    }

    public class Server
    {
        class Upload { public int Id; public string ContestId, UserId, Composition; public float Score; public int Hearts, Votes; public byte[] Image; }

        public readonly List<Request> Requests = new List<Request>();
        public string BaseUrl { get; private set; }

        readonly string dataDir, tablesDir;
        readonly List<Upload> uploads = new List<Upload>();
        readonly List<Request> offlineUploads = new List<Request>();
        readonly Dictionary<string, Dictionary<string, string>> players = new Dictionary<string, Dictionary<string, string>>();
        readonly Dictionary<string, int> closetValue = new Dictionary<string, int>();
        readonly HashSet<string> claimed = new HashSet<string>();
        HttpListener listener;
        static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions JsonComments = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };

        // dataDir holds contests.json, config.json, images/ and packs/; tablesDir the JSON tables (src/Resources).
        public Server(string dataDir, string tablesDir)
        {
            this.dataDir = dataDir;
            this.tablesDir = tablesDir;
        }

        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Loop);
            return BaseUrl;
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                try { Handle(ctx); } catch (Exception e) { Reply(ctx, 500, Encoding.UTF8.GetBytes(e.Message)); }
            }
        }

        // A path's first '?' or '&' starts its query: "/player_progress&game_id=1" is /player_progress.
        void Handle(HttpListenerContext ctx)
        {
            string raw = ctx.Request.RawUrl;
            int cut = raw.IndexOfAny(new[] { '?', '&' });
            var req = new Request
            {
                Method = ctx.Request.HttpMethod,
                Path = cut < 0 ? raw : raw.Substring(0, cut),
                Query = ParsePairs(cut < 0 ? "" : raw.Substring(cut + 1)),
                Body = ReadBody(ctx.Request)
            };
            req.Form = req.Path.EndsWith("/add") ? new Dictionary<string, string>() : ParsePairs(Encoding.UTF8.GetString(req.Body));
            lock (this)
            {
                Requests.Add(req);
                byte[] answer = Answer(req);
                Reply(ctx, answer == null ? 404 : 200, answer ?? Encoding.UTF8.GetBytes("not found"));
            }
        }

        byte[] Answer(Request r)
        {
            string p = r.Path;
            if (p.StartsWith("/images/")) return ReadData("images/" + Path.GetFileName(p));
            if (p.StartsWith("/uploads/img/")) return uploads.FirstOrDefault(u => u.Id + ".png" == Path.GetFileName(p))?.Image;
            if (p.StartsWith("/packs/")) return Pack(Path.GetFileNameWithoutExtension(p));
            if (p.StartsWith("/data/")) return ReadFile(Path.Combine(tablesDir, Path.GetFileName(p) + ".json"));
            switch (p)
            {
                case "/contest_schedules": return Text(new JsonObject { ["result"] = Contests().Count > 0 ? Contests() : new JsonArray("-1", "no contests") });
                case "/player_progress": return Text(Progress(Get(r.Query, "userid")));
                case "/submit":
                    if (Get(r.Form, "contestMode") == "register") players[Get(r.Form, "googleId")] = r.Form;
                    return Text("ok");
                case "/uploads/add": return Text(AddUpload(r));
                case "/uploads/forvote": return Text(ForVote(r.Query));
                case "/uploads/vote": return Text(Vote(r.Form));
                case "/uploads/leaderboard": return Text(new JsonObject { ["result"] = Leaderboard(Get(r.Query, "contest_id")) });
                case "/online_uploads/pastentries": return Text(PastEntries(Get(r.Query, "userid")));
                case "/offline_uploads/add":
                    if (r.Method == "POST") offlineUploads.Add(r);
                    return Text("ok");
                case "/update_inventory":
                    string user = Get(r.Form, "user_id");
                    closetValue[user] = closetValue.GetValueOrDefault(user) + int.Parse(Get(r.Form, "unlock_cost", "0"));
                    return Text("ok");
                case "/contest/vote_events": return Text(VoteEvents());
                case "/contest/past_events": return Text(PastEvents(Get(r.Query, "user_id")));
                case "/contest/wins": return Text(Wins(Get(r.Query, "user_id")));
                case "/contest/claim":
                    foreach (var w in Wins(Get(r.Query, "user_id"))["result"].AsArray()) claimed.Add(Get(r.Query, "user_id") + "/" + w["contest_id"]);
                    return Text("ok");
                case "/links": return Text(Config()["links"]);
                case "/games/init": return Text(Config()["init"]);
                case "/clock": return Text(new JsonObject { ["currentDateTime"] = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mmzzz") });
                case "/feedback/submit": return Text("ok");
                case "/android_devices/add": return Text("ok");
            }
            return null;
        }

        string AddUpload(Request r)
        {
            var q = r.Query;
            string contest = Get(q, "contest_id"), user = Get(q, "user_id");
            uploads.RemoveAll(u => u.ContestId == contest && u.UserId == user);
            uploads.Add(new Upload { Id = uploads.Count == 0 ? 1 : uploads.Max(u => u.Id) + 1, ContestId = contest, UserId = user, Composition = Get(q, "composition"), Score = float.Parse(Get(q, "score_earned", "0"), CultureInfo.InvariantCulture), Image = r.Body });
            return "ok";
        }

        // Ten images a page, the voter's own left out.
        JsonObject ForVote(Dictionary<string, string> q)
        {
            int page = int.Parse(Get(q, "page_no", "1"));
            var list = uploads.Where(u => u.ContestId == Get(q, "contest_id") && u.UserId != Get(q, "user_id")).Skip((page - 1) * 10).Take(10);
            return new JsonObject { ["result"] = new JsonArray(list.Select(u => (JsonNode)new JsonObject { ["image_url"] = ImageUrl(u), ["id"] = u.Id.ToString(), ["contest_id"] = u.ContestId }).ToArray()) };
        }

        // votes="image_id,<id>,vote,<hearts>,..."
        string Vote(Dictionary<string, string> form)
        {
            string[] parts = Get(form, "votes").Split(',');
            for (int i = 0; i + 3 < parts.Length; i += 4)
            {
                var u = uploads.FirstOrDefault(x => x.Id.ToString() == parts[i + 1]);
                if (u != null) { u.Hearts += int.Parse(parts[i + 3]); u.Votes++; }
            }
            return "ok";
        }

        List<Upload> Ranked(string contest) => uploads.Where(u => u.ContestId == contest).OrderByDescending(u => u.Score).ThenBy(u => u.Id).ToList();

        JsonArray Leaderboard(string contest)
        {
            var ranked = Ranked(contest);
            return new JsonArray(ranked.Select((u, i) =>
            {
                var pl = players.GetValueOrDefault(u.UserId) ?? new Dictionary<string, string>();
                return (JsonNode)new JsonObject { ["contest_id"] = contest, ["rank"] = (i + 1).ToString(), ["player_id"] = u.UserId, ["player_name"] = Get(pl, "googleName"), ["player_image"] = Get(pl, "avatar_url"), ["image_url"] = ImageUrl(u), ["score"] = u.Score.ToString(CultureInfo.InvariantCulture), ["country_code"] = "" };
            }).ToArray());
        }

        JsonObject Progress(string user)
        {
            var mine = uploads.Where(u => u.UserId == user).ToList();
            var pl = players.GetValueOrDefault(user) ?? new Dictionary<string, string>();
            int votes = mine.Sum(u => u.Votes);
            return new JsonObject
            {
                ["result"] = new JsonObject
                {
                    ["average_score"] = (mine.Count == 0 ? 0 : Math.Round(mine.Average(u => u.Score))).ToString(),
                    ["events_participated"] = mine.Select(u => u.ContestId).Distinct().Count().ToString(),
                    ["closet_value"] = closetValue.GetValueOrDefault(user).ToString(),
                    ["player_name"] = Get(pl, "googleName"),
                    ["player_image"] = Get(pl, "avatar_url"),
                    ["country_code"] = "",
                    ["average_rating"] = (votes == 0 ? 0 : Math.Round((double)mine.Sum(u => u.Hearts) / votes, 1)).ToString(CultureInfo.InvariantCulture),
                    ["coins_earned"] = offlineUploads.Where(o => Get(o.Query, "user_id") == user).Sum(o => int.Parse(Get(o.Query, "coins_earned", "0"))).ToString()
                }
            };
        }

        JsonObject PastEntries(string user)
        {
            var list = new JsonArray();
            foreach (var u in uploads.Where(x => x.UserId == user))
            {
                var c = Contest(u.ContestId);
                if (c == null) continue;
                list.Add(new JsonObject { ["theme"] = (string)c["theme"], ["image_url"] = ImageUrl(u), ["themebackground"] = (string)c["themebackground"], ["desc_v2"] = (string)c["theme_description"], ["contest_id"] = u.ContestId, ["won_contest"] = (Ranked(u.ContestId)[0] == u).ToString().ToLower() });
            }
            return new JsonObject { ["result"] = list };
        }

        JsonObject VoteEvents()
        {
            var list = new JsonArray();
            foreach (var c in Contests())
                list.Add(new JsonObject { ["contest_id"] = (string)c["contest_id"], ["theme"] = (string)c["theme"], ["voting_ends_in_minutes"] = (string)c["voting_ends_in_minutes"], ["themebackground"] = (string)c["themebackground"], ["event_promo_rectangle"] = (string)c["event_promo_rectangle"], ["images_to_vote_on"] = uploads.Count(u => u.ContestId == (string)c["contest_id"]).ToString(), ["award_for_voting"] = c["award_for_voting"].DeepClone(), ["theme_description"] = (string)c["theme_description"] });
            return new JsonObject { ["result"] = list };
        }

        // Every contest of its data, with the player's rank or "--" where the player has no placing.
        JsonObject PastEvents(string user)
        {
            var list = new JsonArray();
            foreach (var c in Contests())
            {
                int rank = Ranked((string)c["contest_id"]).FindIndex(u => u.UserId == user) + 1;
                list.Add(new JsonObject { ["contest_id"] = (string)c["contest_id"], ["theme"] = (string)c["theme"], ["rank"] = rank > 0 ? rank.ToString() : "--", ["Themebackground"] = (string)c["themebackground"], ["event_promo_rectangle"] = (string)c["event_promo_rectangle"] });
            }
            return new JsonObject { ["result"] = list.Count > 0 ? list : new JsonArray("null") };
        }

        // A player wins the prize of each place up to 10 held in a contest.
        JsonObject Wins(string user)
        {
            var list = new JsonArray();
            foreach (var c in Contests())
            {
                var ranked = Ranked((string)c["contest_id"]);
                int pos = ranked.FindIndex(u => u.UserId == user) + 1;
                if (pos > 0 && pos <= 10 && !claimed.Contains(user + "/" + c["contest_id"]))
                    list.Add(new JsonObject { ["contest_id"] = (string)c["contest_id"], ["wins"] = new JsonObject { ["C"] = (string)c["prizes"][pos.ToString()]["c"], ["theme"] = (string)c["theme"], ["score"] = ranked[pos - 1].Score.ToString(CultureInfo.InvariantCulture), ["position"] = pos.ToString() } });
            }
            return new JsonObject { ["result"] = list };
        }

        byte[] Pack(string name)
        {
            string dir = Path.Combine(dataDir, "packs", name);
            if (!Directory.Exists(dir)) return null;
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    zip.CreateEntryFromFile(f, name + "/" + Path.GetRelativePath(dir, f).Replace('\\', '/'));
            return ms.ToArray();
        }

        JsonArray Contests() => JsonNode.Parse(WithBase("contests.json"), null, JsonComments)["contests"].DeepClone().AsArray();
        JsonNode Contest(string id) => Contests().FirstOrDefault(c => (string)c["contest_id"] == id);
        JsonNode Config() => JsonNode.Parse(WithBase("config.json"), null, JsonComments);
        string WithBase(string file) => File.ReadAllText(Path.Combine(dataDir, file)).Replace("{base}", BaseUrl);
        string ImageUrl(Upload u) => BaseUrl + "/uploads/img/" + u.Id + ".png";
        byte[] ReadData(string file) => ReadFile(Path.Combine(dataDir, file));
        static byte[] ReadFile(string path) => File.Exists(path) ? File.ReadAllBytes(path) : null;
        static byte[] Text(object o) => Encoding.UTF8.GetBytes(o is JsonNode n ? n.ToJsonString(Plain) : o.ToString());
        static string Get(Dictionary<string, string> d, string key, string def = "") => d.TryGetValue(key, out string v) ? v : def;

        static Dictionary<string, string> ParsePairs(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) d[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return d;
        }

        static byte[] ReadBody(HttpListenerRequest r)
        {
            var ms = new MemoryStream();
            if (r.HasEntityBody) r.InputStream.CopyTo(ms);
            return ms.ToArray();
        }

        static void Reply(HttpListenerContext ctx, int status, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}
