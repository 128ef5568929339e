// Stand-in for the game's web API (auth, server manager, device, relay, event, board, log): JSON replies in the
// shapes the client's WebApiPacket classes deserialize, {"data": ...} or {"error": {code, subcode, message}}.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using StandIn;

namespace GameServer
{
    public class WebApiRoutes
    {
        public class Reply
        {
            public string ContentType = "application/json";
            public string Body;
        }

        class Call
        {
            public Match Path;
            public string Bearer;
            public JsonElement Body;
            public NameValueCollection Query;

            public string Seg(int i) { return Path.Groups[i].Value; }
            public int IntSeg(int i) { return int.Parse(Path.Groups[i].Value, CultureInfo.InvariantCulture); }

            public string Str(string name)
            {
                JsonElement v;
                if (Body.ValueKind != JsonValueKind.Object || !Body.TryGetProperty(name, out v))
                    return string.Empty;
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
            }

            public int Int(string name)
            {
                string s = Str(name);
                return s.Length == 0 ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
            }
        }

        class Route
        {
            public string Method;
            public Regex Path;
            public Func<Call, Reply> Handler;
        }

        // Error codes of this stand-in (the client only shows them): code 1 = request refused, with the reason as subcode.
        const int Refused = 1;
        const int NotFound = 1, BadCredentials = 2, Exists = 3;

        readonly List<Route> _routes = new List<Route>();
        readonly WebAuth _auth = new WebAuth();
        readonly CdnPack _files;

        static GameState State { get { return GameState.Instance; } }

        public WebApiRoutes(CdnPack files)
        {
            _files = files;

            // time: auth, server manager and relay share the path and the shape
            Add("GET", @"/api/v1/system/time", Time);

            // auth
            Add("POST", @"/api/v1/credentials/apps/(\d+)", CredentialsLogin);
            Add("GET", @"/api/v1/accounts/(\d+)/apps/(\d+)/block", Block);
            Add("GET", @"/api/v1/links/providers/(\d+)/([^/]+)/apps/(\d+)", GetAccountNo);
            Add("PUT", @"/api/v1/links/providers/(\d+)/([^/]+)/apps/(\d+)", MoveGuestAccount);
            Add("DELETE", @"/api/v1/links/providers/(\d+)/([^/]+)/apps/(\d+)", Unlink);
            Add("POST", @"/api/v1/links/providers/(\d+)/([^/]+)/apps/(\d+)/code", GenerateLinkCode);
            Add("PUT", @"/api/v1/links/providers/(\d+)/([^/]+)/apps/(\d+)/code", EnterLinkCode);
            Add("POST", @"/api/v1/oauth/accounts/([^/]+)", Register);
            Add("POST", @"/api/v1/oauth/accounts/([^/]+)/token", Token);
            Add("DELETE", @"/api/v1/oauth/accounts", Unregister);
            Add("GET", @"/api/v1/oauth/info", TokenInfo);
            Add("GET", @"/api/v1/billing/get_product_list", ProductList);

            // server manager
            Add("GET", @"/api/v1/servers/apps/(\d+)/maintenance", WholeMaintenance);
            Add("GET", @"/api/v1/servers/apps/(\d+)/worlds/(-?\d+)/maintenance", WorldMaintenance);
            Add("GET", @"/api/v1/servers/apps/(\d+)/worlds/(-?\d+)/serverinfo", ServerInfo);
            Add("GET", @"/api/v1/servers/apps/(\d+)/worldno/(-?\d+)/servergrouplist", ServerGroupList);
            Add("GET", @"/api/v1/servers/apps/(\d+)/worldno/(-?\d+)/worldserverstatelist", WorldServerStateList);
            Add("GET", @"/api/v1/servers/apps/(\d+)/accountNo/(\d+)/playerworldlist", PlayerWorldList);
            Add("GET", @"/api/v1/connections/apps/(\d+)/accounts/(\d+)/serverlastconnection", LastConnection);

            // device
            Add("POST", @"/api/v1/devices/apps/(\d+)/platforms/(\d+)/tokens", DeviceTokens);

            // relay
            Add("GET", @"/api/v1/angelstone/account/accounts/(\d+)/worlds", RelayPlayerWorlds);

            // event
            Add("GET", @"/api/v1/angelstone/events/worlds/(-?\d+)/nations/([^/]+)/coming", EventsComing);

            // board
            Add("GET", @"/api/v1/angelstone/evaluations/(-?\d+)/keys/(-?\d+)/articles", c => Data(Obj("best_evaluations", new List<object>(), "evaluations", new List<object>())));
            Add("GET", @"/api/v1/angelstone/evaluations/(-?\d+)/keys/(-?\d+)/articles/(\d+)", c => Data(Obj("evaluations", new List<object>())));
            Add("DELETE", @"/api/v1/angelstone/evaluations/articles/(\d+)", c => Error(Refused, NotFound, "no such article"));
            Add("POST", @"/api/v1/angelstone/evaluations/articles/(\d+)/like", c => Error(Refused, NotFound, "no such article"));
            Add("GET", @"/api/v1/angelstone/guild_logs/guilds/(-?\d+)", c => Data(Obj("guild_logs", State.GuildLogs(long.Parse(c.Seg(1)), 50))));
            Add("GET", @"/Board/Notice/CheckNewNotice/(-?\d+)", c => Data(Obj("NewNoticeNo", State.NewestNoticeNo())));
            Add("GET", @"/InGame/NoticeList/(-?\d+)", c => Data(Obj("NoticeMessage", State.OperatorTexts("TopNotices.txt"))));
            Add("GET", @"/Board/Notice/BoardList/(-?\d+)", c => new Reply { ContentType = "text/html", Body = State.NoticeBoardHtml() });

            // log: each entry kept in the state, empty success
            Add("GET", @"/Entry", LogEntry);
        }

        void Add(string method, string pattern, Func<Call, Reply> handler)
        {
            _routes.Add(new Route { Method = method, Path = new Regex("^" + pattern + "$"), Handler = handler });
        }

        // PUT, DELETE ... arrive as POST to path + "/action/<METHOD>" (WebComponent.request).
        public Reply Handle(string method, string path, string authorization, string body, NameValueCollection query)
        {
            Match action = Regex.Match(path, "^(.*)/action/([A-Z]+)$");
            if (method == "POST" && action.Success)
            {
                path = action.Groups[1].Value;
                method = action.Groups[2].Value;
            }

            foreach (Route route in _routes)
            {
                if (route.Method != method)
                    continue;
                Match m = route.Path.Match(path);
                if (!m.Success)
                    continue;

                Call call = new Call { Path = m, Query = query };
                if (authorization != null && authorization.StartsWith("Bearer "))
                    call.Bearer = authorization.Substring("Bearer ".Length);
                call.Body = body.Trim().Length > 0 ? JsonDocument.Parse(body).RootElement : default(JsonElement);
                return route.Handler(call);
            }
            return null;
        }

        // ---- replies

        static Dictionary<string, object> Obj(params object[] pairs)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                d[(string)pairs[i]] = pairs[i + 1];
            return d;
        }

        static Reply Data(object data)
        {
            return new Reply { Body = JsonSerializer.Serialize(Obj("data", data)) };
        }

        static Reply Error(int code, int subcode, string message)
        {
            return new Reply { Body = JsonSerializer.Serialize(Obj("error", Obj("code", code, "subcode", subcode, "message", message))) };
        }

        // Dates as the client's Convert.ToDateTime reads them.
        static string Date(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static string Base64UrlDecode(string s)
        {
            string b = s.Replace('-', '+').Replace('_', '/');
            switch (b.Length % 4)
            {
                case 2: b += "=="; break;
                case 3: b += "="; break;
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(b));
        }

        Account Caller(Call c)
        {
            int credentials;
            if (c.Bearer == null || !int.TryParse(c.Bearer, out credentials))
                return null;
            return _auth.ByCredentials(credentials);
        }

        // ---- handlers

        Reply Time(Call c)
        {
            DateTime now = DateTime.Now;
            int offset = (int)TimeZoneInfo.Local.GetUtcOffset(now).TotalSeconds;
            return Data(Obj("year", now.Year, "month", now.Month, "day", now.Day,
                "hour", now.Hour, "minute", now.Minute, "second", now.Second,
                "offset", offset, "date_time", Date(now)));
        }

        Reply AccountReply(Account account)
        {
            return Data(Obj("account_no", account.AccountNo, "credentials", account.Credentials, "account_id", account.Name));
        }

        // string1 is the provider's own account id (the SDK token is the account name); with provider 1 it may also be the
        // access token of an id/password account, which stands for that id.
        Reply CredentialsLogin(Call c)
        {
            int provider = c.Int("provider");
            string id = c.Str("string1");
            string user = provider == 1 ? _auth.UserOfToken(id) : null;
            if (user != null)
                id = user;
            if (id.Length == 0)
                return Error(Refused, BadCredentials, "empty account id");
            return AccountReply(_auth.Login(provider, id));
        }

        Reply Block(Call c)
        {
            // The state keeps no blocks: every account is free.
            return Data(Obj("account_blocks", new List<object>()));
        }

        Reply GetAccountNo(Call c)
        {
            Account account = _auth.Linked(c.IntSeg(1), Base64UrlDecode(c.Seg(2)));
            return Data(Obj("account_no", account == null ? 0L : account.AccountNo));
        }

        // Links the provider account in the body to the device account of the path.
        Reply MoveGuestAccount(Call c)
        {
            Account account = Caller(c);
            Account device = _auth.Linked(c.IntSeg(1), Base64UrlDecode(c.Seg(2)));
            if (account == null || device != account)
                return Error(Refused, BadCredentials, "not this account");
            string id = c.Str("string1");
            if (_auth.Linked(c.Int("provider"), id) != null)
                return Error(Refused, Exists, "already linked");
            _auth.Link(c.Int("provider"), id, account);
            return Data(Obj("credentials", account.Credentials));
        }

        Reply Unlink(Call c)
        {
            Account account = Caller(c);
            if (account == null)
                return Error(Refused, BadCredentials, "bad credentials");
            if (!_auth.Unlink(c.IntSeg(1), Base64UrlDecode(c.Seg(2)), account))
                return Error(Refused, NotFound, "no such link");
            return Data(Obj());
        }

        Reply GenerateLinkCode(Call c)
        {
            Account account = Caller(c);
            if (account == null)
                return Error(Refused, BadCredentials, "bad credentials");
            int minutes = c.Int("linkcode_invalidation_time_minutes");
            return Data(Obj("linkcode", _auth.NewLinkCode(account, minutes > 0 ? minutes : 5)));
        }

        // The provider account of the path joins the account that made the code.
        Reply EnterLinkCode(Call c)
        {
            Account account = _auth.UseLinkCode(c.Str("linkcode"));
            if (account == null)
                return Error(Refused, NotFound, "no such link code");
            _auth.Link(c.IntSeg(1), Base64UrlDecode(c.Seg(2)), account);
            return Data(Obj());
        }

        Reply Register(Call c)
        {
            string user = Uri.UnescapeDataString(c.Seg(1));
            if (!_auth.Register(user, c.Str("password")))
                return Error(Refused, Exists, "id in use");
            return Data(Obj());
        }

        Reply Token(Call c)
        {
            string token = _auth.NewToken(Uri.UnescapeDataString(c.Seg(1)), c.Str("password"));
            if (token == null)
                return Error(Refused, BadCredentials, "wrong id or password");
            return Data(Obj("access_token", token));
        }

        Reply Unregister(Call c)
        {
            string user = _auth.UserOfToken(c.Bearer);
            if (user == null)
                return Error(Refused, BadCredentials, "unknown access token");
            _auth.Unregister(user);
            return Data(Obj());
        }

        Reply TokenInfo(Call c)
        {
            string user = _auth.UserOfToken(c.Bearer);
            if (user == null)
                return Error(Refused, BadCredentials, "unknown access token");
            Account account = _auth.Login(1, user);
            long expires = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds();
            return Data(Obj("app_id", 1, "account_id", account.AccountNo, "user_id", user,
                "expires_at", expires, "role_no", 0, "authorities", new List<object>()));
        }

        Reply ProductList(Call c)
        {
            List<object> list = new List<object>();
            foreach (KeyValuePair<string, string> p in _files.Products)
                list.Add(Obj("product_id", p.Key, "product_amount", p.Value));
            return Data(list);
        }

        Reply WholeMaintenance(Call c)
        {
            return Data(Obj("progress", false, "end_time", Date(DateTime.Now)));
        }

        Reply WorldMaintenance(Call c)
        {
            World world = State.World((short)c.IntSeg(2));
            bool on = world != null && world.Maintenance;
            return Data(Obj("progress", on, "end_time", Date(DateTime.Now)));
        }

        // host_address / host_port: the world's load balancer on this machine.
        Dictionary<string, object> WorldEntry(World w)
        {
            return Obj("world_no", w.WorldNo, "group_name", w.GroupName, "world_name", w.WorldName,
                "host_address", StandinSettings.Host, "host_port", TcpServers.LoadBalancerPort(w.WorldNo),
                "ready", w.Ready, "is_new", w.IsNew, "is_create_limit", w.IsCreateLimit,
                "maintenance", w.Maintenance, "maintenance_end_time", Date(DateTime.Now));
        }

        Reply ServerInfo(Call c)
        {
            World world = State.World((short)c.IntSeg(2));
            if (world == null)
                return Error(Refused, NotFound, "no such world");
            lock (State.Sync)
                return Data(WorldEntry(world));
        }

        // The group of the asked world (or the first group) is the selected one; world_no names a world of each group.
        Reply ServerGroupList(Call c)
        {
            List<object> groups = new List<object>();
            lock (State.Sync)
            {
                World asked = State.World((short)c.IntSeg(2));
                string selected = asked != null ? asked.GroupName : (State.Worlds.Count > 0 ? State.Worlds[0].GroupName : null);
                List<string> seen = new List<string>();
                foreach (World w in State.Worlds)
                {
                    if (seen.Contains(w.GroupName))
                        continue;
                    seen.Add(w.GroupName);
                    World first = asked != null && asked.GroupName == w.GroupName ? asked : w;
                    groups.Add(Obj("group_name", w.GroupName, "is_selected", w.GroupName == selected, "world_no", first.WorldNo));
                }
            }
            return Data(Obj("group_status", groups));
        }

        // The worlds of the asked world's group (or of the first group); the asked world (or the first) is selected.
        Reply WorldServerStateList(Call c)
        {
            List<object> worlds = new List<object>();
            lock (State.Sync)
            {
                World asked = State.World((short)c.IntSeg(2));
                if (asked == null && State.Worlds.Count > 0)
                    asked = State.Worlds[0];
                foreach (World w in State.Worlds)
                {
                    if (asked == null || w.GroupName != asked.GroupName)
                        continue;
                    Dictionary<string, object> e = WorldEntry(w);
                    e["is_selected"] = w == asked;
                    worlds.Add(e);
                }
            }
            return Data(Obj("world_status", worlds));
        }

        // The worlds where the account has players, with the player's name.
        Reply PlayerWorldList(Call c)
        {
            List<object> list = new List<object>();
            Account account = State.AccountByNo(long.Parse(c.Seg(2), CultureInfo.InvariantCulture));
            if (account != null)
            {
                lock (State.Sync)
                {
                    foreach (Player p in account.Players)
                    {
                        World w = State.World(p.WorldNo);
                        if (w == null)
                            continue;
                        Dictionary<string, object> e = WorldEntry(w);
                        e["player_name"] = p.Name;
                        list.Add(e);
                    }
                }
            }
            return Data(Obj("player_world_status", list));
        }

        // world_no 0 while the account never entered a world: the client then opens the server selection.
        Reply LastConnection(Call c)
        {
            Account account = State.AccountByNo(long.Parse(c.Seg(2), CultureInfo.InvariantCulture));
            lock (State.Sync)
            {
                World w = account != null && account.LastWorld > 0 ? State.World(account.LastWorld) : null;
                if (w == null)
                    return Data(Obj("world_no", 0, "group_name", string.Empty, "world_name", string.Empty));
                return Data(Obj("world_no", w.WorldNo, "group_name", w.GroupName, "world_name", w.WorldName));
            }
        }

        Reply DeviceTokens(Call c)
        {
            if (Caller(c) == null)
                return Error(Refused, BadCredentials, "bad credentials");
            return Data(Obj());
        }

        Reply RelayPlayerWorlds(Call c)
        {
            List<object> list = new List<object>();
            Account account = State.AccountByNo(long.Parse(c.Seg(1), CultureInfo.InvariantCulture));
            if (account != null)
            {
                lock (State.Sync)
                {
                    foreach (Player p in account.Players)
                        list.Add(Obj("world_no", p.WorldNo, "player_name", p.Name));
                }
            }
            return Data(Obj("player_worlds", list));
        }

        // WebApiValrelioLogPacket's parameters: the log type, the device's platform, the player's country, the device model.
        Reply LogEntry(Call c)
        {
            State.AddLogEntry(c.Query["type"], c.Query["platform"], c.Query["country"], c.Query["device_model"]);
            return new Reply { Body = string.Empty };
        }

        Reply EventsComing(Call c)
        {
            // The events of the servers' calendar (State/Events.txt).
            return Data(Obj("events", GameState.Instance.ComingEvents()));
        }
    }
}
