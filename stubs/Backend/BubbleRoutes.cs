// Stand-in for the bubble game's server (not that server): the *.html GETs that HttpResponse sends
// under its JAVA_URL and the picture upload of Weibo.toShare, with in-memory state (users, their
// diamonds, tickets, items, sign-ins, scores and fish codes). Answers have the shapes the game's
// parsers read (EncapsulateUser, EncapsulateUserItems, EncapsulateDailyReward, the callbacks).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameBackend
{
    public sealed class BubbleRoutes
    {
        /// <summary>One player: the user fields the game reads, plus what the server keeps for it.</summary>
        public sealed class Player
        {
            public string Id, Nickname = "";
            public int Diamonds, Tickets, Strength = 100, Scores, Spins, Boxes;
            public readonly Dictionary<string, (int type, int num, int level)> Items = new Dictionary<string, (int, int, int)>();
            public readonly HashSet<string> Signed = new HashSet<string>();
            public readonly HashSet<int> AllSignTaken = new HashSet<int>();
            public string LoginRewardDay;
        }

        /// <summary>Players by userId; an unknown id is created with a new player's values.</summary>
        public readonly Dictionary<string, Player> Users = new Dictionary<string, Player>();
        /// <summary>Fish codes: code → (maker, fish number, redeemed).</summary>
        public readonly Dictionary<string, (string maker, int fishNo, bool used)> Codes = new Dictionary<string, (string, int, bool)>();
        /// <summary>The shared results: (access_token, status text, picture bytes).</summary>
        public readonly List<(string token, string status, int picBytes)> Shares = new List<(string, string, int)>();
        /// <summary>While above 0, each request answers "error" (the server is down) and counts it down.</summary>
        public int FailNext;

        /// <summary>Daily rewards by day of the week (0 Sunday): type 14 tickets, 4 diamonds, 1 fish number 1 (a test may set a day to it).</summary>
        public readonly int[] DayType = { 4, 14, 14, 4, 14, 14, 4 };
        static readonly int[] DayNum = { 20, 10, 20, 10, 30, 40, 30 };
        /// <summary>All-sign rewards by level: days signed in the week needed, type, number.</summary>
        static readonly (int days, int type, int num)[] AllSign = { (3, 14, 50), (5, 4, 50), (7, 4, 100) };
        const int LoginReward = 50, CodePrice = 10, CodeLimit = 9, FillPrice = 50, QuickGameStrength = 10;
        /// <summary>The prize wheel's slots (six of eight; the rest are blanks).</summary>
        static readonly (string style, int type, int num)[] Wheel = { ("tickets", 14, 10), ("diamonds", 4, 5), ("f1", 1, 1), ("tickets", 14, 50), ("laji_1", 2, 1), ("diamonds", 4, 30) };
        /// <summary>Fish style by level (the game's fishes.json "appear", for the quick-game box) and by id (codes).</summary>
        readonly Dictionary<int, string> levelFish = new Dictionary<int, string>(), fishStyle = new Dictionary<int, string>();
        int nextCode = 1000, nextShare = 1;
        /// <summary>The operator's gift codes (giftcodes.json beside this file): code → items; who took which.</summary>
        readonly Dictionary<string, JsonArray> gifts = new Dictionary<string, JsonArray>();
        readonly HashSet<(string user, string code)> giftsTaken = new HashSet<(string, string)>();

        public BubbleRoutes(Backend b)
        {
            string fishes = FindData("fishes.json");
            if (fishes != null)
                foreach (JsonNode f in JsonNode.Parse(File.ReadAllText(fishes)).AsArray())
                {
                    if (f["appear"].GetValue<int>() != 0) levelFish.TryAdd(f["appear"].GetValue<int>(), f["style"].GetValue<string>());
                    fishStyle.TryAdd(f["id"].GetValue<int>(), f["style"].GetValue<string>());
                }
            string giftFile = Path.Combine(AppContext.BaseDirectory, "giftcodes.json");
            if (File.Exists(giftFile))
                foreach (var g in JsonNode.Parse(File.ReadAllText(giftFile)).AsObject()) gifts[g.Key] = g.Value.AsArray();
            Route(b, "userDatas/updateDiamonds.html", UpdateDiamonds);
            Route(b, "userDatas/setDailyReward.html", r => DailyInfo(User(r)).ToJsonString());
            Route(b, "userDatas/getDailyReward.html", r => Sign(User(r), Today, 0));
            Route(b, "userDatas/fillSign.html", r => Sign(User(r), r.Query["rewardDate"], int.Parse(r.Query["diamond"])));
            Route(b, "userDatas/getAllSignReward.html", GetAllSignReward);
            Route(b, "userDatas/checkStrength.html", CheckStrength);
            Route(b, "userDatas/getActivityReward.html", ActivityReward);
            Route(b, "userDatas/getFish.html", BoxFish);
            Route(b, "userDatas/setTurnTable.html", r => TableInfo(User(r)).ToJsonString());
            Route(b, "userDatas/getRewardBox.html", Spin);
            Route(b, "userDatas/comitScores.html", CommitScores);
            Route(b, "userDatas/getRank.html", Rank);
            Route(b, "fishes/createCode.html", CreateCode);
            Route(b, "fishes/surplus_fishes_code.html", MyCodes);
            Route(b, "fishes/getFish.html", Redeem);
            Route(b, "gameLevels/comitLevels.html", r => new JsonObject { ["levelNo"] = Int(r, "levelNo"), ["levelState"] = Int(r, "levelState") }.ToJsonString());
            Route(b, "2/statuses/upload.json", Upload);
        }

        void Route(Backend b, string path, Func<Request, string> handler) =>
            b.Route(path, r => { if (FailNext > 0) { FailNext--; return "error"; } return handler(r); });

        static string Today => DateTime.Today.ToString("yyyyMMdd");
        static int Int(Request r, string key) => int.TryParse(r.Query[key], out int v) ? v : 0;

        /// <summary>The game's data file, next to the running program (Resources/json) or in the checkout's src.</summary>
        static string FindData(string name)
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                foreach (string p in new[] { "Resources/json/", "src/Resources/json/" })
                    if (File.Exists(Path.Combine(dir.FullName, p + name))) return Path.Combine(dir.FullName, p + name);
            return null;
        }

        public Player User(string id)
        {
            if (!Users.TryGetValue(id, out Player p)) Users[id] = p = new Player { Id = id };
            return p;
        }

        Player User(Request r) => User(r.Query["userId"] ?? "");

        /// <summary>The user as EncapsulateUser reads it (a new player's values for what is not kept here).</summary>
        static JsonObject UserJson(Player p) => new JsonObject
        {
            ["user_id"] = p.Id, ["nickname"] = p.Nickname, ["strength"] = p.Strength, ["strength_ceiling"] = 100,
            ["strength_time"] = DateTime.Now.ToString(), ["scores"] = p.Scores, ["diamonds"] = p.Diamonds, ["tickets"] = p.Tickets,
            ["current_level"] = 1, ["bubbles"] = "0,1,2,3,4,5,6,7", ["sign_days"] = p.Signed.Count,
        };

        /// <summary>Credits a reward: 4 diamonds, 14 tickets, anything else an item of that style.</summary>
        static void Credit(Player p, int type, string style, int num)
        {
            if (type == 4) p.Diamonds += num;
            else if (type == 14) p.Tickets += num;
            else
            {
                p.Items.TryGetValue(style, out var have);
                p.Items[style] = (type, have.num + num, Math.Max(have.level, 1));
            }
        }

        static string Error(string code) => new JsonObject { ["error"] = code }.ToJsonString();

        /// <summary>Spends diamonds (the bubble unlock); answers the user at the top level, or error 1001.</summary>
        string UpdateDiamonds(Request r)
        {
            Player p = User(r);
            int price = Int(r, "diamonds");
            if (p.Diamonds < price) return Error("1001");
            p.Diamonds -= price;
            return UserJson(p).ToJsonString();
        }

        // ---- daily sign-in: the seven days ending today, one reward each by its day of the week ----

        static IEnumerable<DateTime> Week => Enumerable.Range(0, 7).Select(i => DateTime.Today.AddDays(i - 6));

        static JsonObject Record(Player p, string date) => new JsonObject { ["id"] = int.Parse(date), ["state"] = p.Signed.Contains(date) ? 1 : 0, ["sign_date"] = date };

        /// <summary>Level L: -1 taken, 1 reached (days signed this week), 0 not yet.</summary>
        static JsonObject AllSignRecord(Player p, int level)
        {
            int signed = Week.Count(d => p.Signed.Contains(d.ToString("yyyyMMdd")));
            int state = p.AllSignTaken.Contains(level) ? -1 : signed >= AllSign[level].days ? 1 : 0;
            return new JsonObject { ["rewardLevel"] = level, ["state"] = state };
        }

        JsonObject DailyInfo(Player p) => new JsonObject
        {
            ["dailyRewards"] = new JsonArray(Week.Select(d => (JsonNode)new JsonObject
            {
                ["id"] = (int)d.DayOfWeek, ["rewardStyle"] = DayType[(int)d.DayOfWeek] == 4 ? "diamonds" : DayType[(int)d.DayOfWeek] == 1 ? "1" : "tickets",
                ["rewardNum"] = DayNum[(int)d.DayOfWeek].ToString(), ["typeId"] = DayType[(int)d.DayOfWeek].ToString(), ["reward_date"] = d.ToString("yyyyMMdd"),
            }).ToArray()),
            ["dailySignRecords"] = new JsonArray(Week.Select(d => (JsonNode)Record(p, d.ToString("yyyyMMdd"))).ToArray()),
            ["allSignRecords"] = new JsonArray(Enumerable.Range(0, AllSign.Length).Select(l => (JsonNode)AllSignRecord(p, l)).ToArray()),
            ["dailyAllSigns"] = new JsonArray(Enumerable.Range(0, AllSign.Length).Select(l => (JsonNode)new JsonObject
            {
                ["rewardLevel"] = l, ["rewardStyle"] = AllSign[l].type == 4 ? "diamonds" : "tickets",
                ["rewardNum"] = AllSign[l].num.ToString(), ["typeId"] = AllSign[l].type.ToString(),
            }).ToArray()),
            ["currentSignRecord"] = Record(p, Today),
        };

        /// <summary>Signs a day of this week (today free, a past day for the diamonds sent) and credits its
        /// reward once; answers the user, the day's record and the lowest all-sign level not taken.</summary>
        string Sign(Player p, string date, int price)
        {
            DateTime day = Week.FirstOrDefault(d => d.ToString("yyyyMMdd") == date);
            if (day == default) return "error";
            if (p.Diamonds < price) return Error("1001");
            if (p.Signed.Add(date))
            {
                p.Diamonds -= price;
                Credit(p, DayType[(int)day.DayOfWeek], DayType[(int)day.DayOfWeek] == 1 ? fishStyle.GetValueOrDefault(1, "f1") : "", DayNum[(int)day.DayOfWeek]);
            }
            int level = Enumerable.Range(0, AllSign.Length).FirstOrDefault(l => !p.AllSignTaken.Contains(l));
            return new JsonObject { ["user"] = UserJson(p), ["dailySignRecord"] = Record(p, date), ["allSignRecord"] = AllSignRecord(p, level) }.ToJsonString();
        }

        string GetAllSignReward(Request r)
        {
            Player p = User(r);
            int level = Int(r, "rewardLevel");
            if (level < 0 || level >= AllSign.Length) return "error";
            if (AllSignRecord(p, level)["state"].GetValue<int>() == 1)
            {
                p.AllSignTaken.Add(level);
                Credit(p, AllSign[level].type, "", AllSign[level].num);
            }
            return new JsonObject { ["user"] = UserJson(p), ["allSignRecord"] = AllSignRecord(p, level) }.ToJsonString();
        }

        /// <summary>The quick game's strength (type 0): 10 points when there are enough.</summary>
        string CheckStrength(Request r)
        {
            Player p = User(r);
            bool enough = p.Strength >= QuickGameStrength;
            if (enough) p.Strength -= QuickGameStrength;
            return new JsonObject { ["user"] = UserJson(p), ["enough"] = enough }.ToJsonString();
        }

        /// <summary>The login reward: 50 diamonds once a day.</summary>
        string ActivityReward(Request r)
        {
            Player p = User(r);
            if (p.LoginRewardDay != Today) { p.LoginRewardDay = Today; p.Diamonds += LoginReward; }
            return new JsonObject { ["user"] = UserJson(p) }.ToJsonString();
        }

        /// <summary>The quick game's treasure box for a level: every other box (the first too) the
        /// level's fish, the others a piece of rubbish; one item at the top level.</summary>
        string BoxFish(Request r)
        {
            Player p = User(r);
            int level = Int(r, "levelNo");
            bool fish = p.Boxes++ % 2 == 0 && levelFish.ContainsKey(level);
            string style = fish ? levelFish[level] : "laji_" + (p.Boxes % 6 + 1);
            Credit(p, fish ? 1 : 2, style, 1);
            var item = p.Items[style];
            return new JsonObject { ["user_id"] = p.Id, ["item_style"] = style, ["item_type"] = item.type, ["num"] = 1, ["item_level"] = item.level }.ToJsonString();
        }

        // ---- prize wheel: price 10 diamonds more each spin; the prize goes round the slots ----

        static JsonObject Slot((string style, int type, int num) s) => new JsonObject { ["item_style"] = s.style, ["item_type"] = s.type, ["num"] = s.num, ["item_level"] = 1 };

        static JsonObject TableInfo(Player p) => new JsonObject
        {
            ["items"] = new JsonArray(Wheel.Select(s => (JsonNode)Slot(s)).ToArray()), ["price"] = 10 * (p.Spins + 1), ["priceType"] = 4,
        };

        string Spin(Request r)
        {
            Player p = User(r);
            int price = 10 * (p.Spins + 1), type = Int(r, "priceType");
            if (type == 14 ? p.Tickets < price : p.Diamonds < price) return Error(type == 14 ? "1008" : "1001");
            if (type == 14) p.Tickets -= price; else p.Diamonds -= price;
            var prize = Wheel[p.Spins++ % Wheel.Length];
            Credit(p, prize.type, prize.style, prize.num);
            JsonObject answer = TableInfo(p);
            answer["items"] = Slot(prize);
            return answer.ToJsonString();
        }

        // ---- scores and the rank list (ten a page, from page 1) ----

        string CommitScores(Request r)
        {
            Player p = User(r);
            p.Scores = Math.Max(p.Scores, Int(r, "scores"));
            return new JsonObject { ["user"] = UserJson(p) }.ToJsonString();
        }

        string Rank(Request r)
        {
            int page = Int(r, "page");
            var ranked = Users.Values.Where(u => u.Scores > 0).OrderByDescending(u => u.Scores).Skip(Math.Max(0, page - 1) * 10).Take(page < 1 ? 0 : 10);
            return new JsonObject
            {
                ["users"] = new JsonArray(ranked.Select(u => (JsonNode)new JsonObject { ["user_id"] = u.Id, ["nickname"] = u.Nickname, ["scores"] = u.Scores }).ToArray()),
            }.ToJsonString();
        }

        // ---- fish codes: 10 diamonds a code, at most 9 unused; a code gives its fish once ----

        string CreateCode(Request r)
        {
            Player p = User(r);
            if (p.Diamonds < CodePrice) return Error("1001");
            if (Codes.Values.Count(c => c.maker == p.Id && !c.used) >= CodeLimit) return Error("1002");
            p.Diamonds -= CodePrice;
            string code = "FC" + (nextCode++) + "-" + Int(r, "fishNo");
            Codes[code] = (p.Id, Int(r, "fishNo"), false);
            return new JsonObject { ["fish_code"] = code }.ToJsonString();
        }

        string MyCodes(Request r)
        {
            string id = r.Query["userId"] ?? "";
            return new JsonArray(Codes.Where(c => c.Value.maker == id && !c.Value.used)
                .Select(c => (JsonNode)new JsonObject { ["style"] = c.Value.fishNo, ["fish_code"] = c.Key }).ToArray()).ToJsonString();
        }

        /// <summary>Redeems a code: a player's code gives its fish (item type 1, level 1) once; a gift code
        /// (giftcodes.json) its items once per player. Items and balances are the redeemer's; the reply
        /// lists the items in fishCode's parallel lists. An unknown or used code answers codeError.</summary>
        string Redeem(Request r)
        {
            Player p = User(r);
            string code = r.Query["code"] ?? "";
            JsonArray items;
            if (Codes.TryGetValue(code, out var c) && !c.used)
            {
                Codes[code] = (c.maker, c.fishNo, true);
                items = new JsonArray(new JsonObject { ["item_type"] = 1, ["num"] = 1, ["style"] = c.fishNo, ["item_level"] = 1 });
            }
            else if (!gifts.TryGetValue(code, out items) || !giftsTaken.Add((p.Id, code)))
                return new JsonObject { ["codeError"] = true }.ToJsonString();
            foreach (JsonNode i in items)
            {
                int type = i["item_type"].GetValue<int>();
                string style = i["style"].ToString();
                Credit(p, type, type == 1 ? fishStyle.GetValueOrDefault(int.Parse(style), "f" + style) : "laji_" + style, i["num"].GetValue<int>());
            }
            var fishCode = new JsonObject();
            foreach (string key in new[] { "item_type", "num", "style", "item_level" })
                fishCode[key] = string.Join(",", items.Select(i => i[key].ToString()));
            return new JsonObject { ["codeError"] = false, ["user"] = UserJson(p), ["fishCode"] = fishCode }.ToJsonString();
        }

        /// <summary>The picture upload: multipart form with "status" and "pic"; answers the post's id and text.</summary>
        string Upload(Request r)
        {
            string status = Field(r.Body, "status");
            int pic = Field(r.Body, "pic")?.Length ?? 0;
            Shares.Add((r.Query["access_token"] ?? "", status, pic));
            return new JsonObject { ["id"] = nextShare++, ["text"] = status }.ToJsonString();
        }

        /// <summary>A multipart form field's content (as text), or null.</summary>
        static string Field(string body, string name)
        {
            int at = body.IndexOf("name=\"" + name + "\"");
            if (at < 0) at = body.IndexOf("name=" + name + ";");
            if (at < 0) at = body.IndexOf("name=" + name + "\r");
            if (at < 0) return null;
            int start = body.IndexOf("\r\n\r\n", at) + 4;
            int end = body.IndexOf("\r\n--", start);
            return body.Substring(start, end - start);
        }
    }
}
