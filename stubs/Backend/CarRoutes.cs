// Stand-in for the car game's servers (not those servers): the config POST that AdServer sends,
// the register/login POST of GameServer and the stats lines of StatServer, with in-memory state.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameBackend
{
    public sealed class CarRoutes
    {
        public const string ConfigPath = "minigame/beetleB";
        public const string GamePath = "beetleD/android/game";
        public const string StatPath = "beetleD/android/log";

        /// <summary>Registered players: uid → number of logins.</summary>
        public readonly Dictionary<string, int> Users = new Dictionary<string, int>();
        /// <summary>The stats lines received, in order.</summary>
        public readonly List<string> Stats = new List<string>();
        /// <summary>The versions that asked for the config.</summary>
        public readonly List<string> ConfigVersions = new List<string>();
        int nextUid = 10000;

        public CarRoutes(Backend b)
        {
            b.Route(ConfigPath, Config);
            b.Route(GamePath, Game);
            b.Route(StatPath, Stat);
        }

        /// <summary>{"version"} → the AdConf fields, all strings; the ad ids name the version.</summary>
        string Config(Request r)
        {
            string version = JsonNode.Parse(r.Body)?["version"]?.GetValue<string>() ?? "";
            ConfigVersions.Add(version);
            return new JsonObject
            {
                ["bannerAd"] = "banner-" + version, ["screenAd"] = "interstitial-" + version,
                ["arenaActiveLevel"] = "11", ["arenaTime"] = "60", ["aiRevive"] = "0.5",
                ["seasonSwitch"] = "1", ["seasonTime"] = "10", ["seasonScaleSize"] = "3", ["seasonDayGames"] = "3",
                ["seasonWinScore"] = "100", ["seasonWinMoney"] = "100", ["seasonLostScore"] = "30", ["seasonLostMoney"] = "30",
                ["seasonUnlockLevel"] = "6", ["normalWinMoney"] = "50",
            }.ToJsonString();
        }

        /// <summary>{"act":1} registers a new uid; {"act":2,"uid"} logs that player in (an unknown uid
        /// is created as a new player). Answers {act, uid, sync}; act 0 for anything else.</summary>
        string Game(Request r)
        {
            JsonNode body = JsonNode.Parse(r.Body);
            int act = body?["act"]?.GetValue<int>() ?? 0;
            string uid = body?["uid"]?.ToString();
            if (act == 1) uid = (nextUid++).ToString();
            else if (act != 2 || string.IsNullOrEmpty(uid)) return new JsonObject { ["act"] = 0, ["uid"] = "", ["sync"] = "" }.ToJsonString();
            Users.TryGetValue(uid, out int logins);
            Users[uid] = act == 2 ? logins + 1 : 0;
            return new JsonObject { ["act"] = act, ["uid"] = uid, ["sync"] = uid + "-" + Users[uid] }.ToJsonString();
        }

        /// <summary>{"log": "Name,common columns...,extends"} is kept.</summary>
        string Stat(Request r)
        {
            Stats.Add(JsonNode.Parse(r.Body)?["log"]?.GetValue<string>() ?? "");
            return "{\"ret\":0}";
        }
    }
}
