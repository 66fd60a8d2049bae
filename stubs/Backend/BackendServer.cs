// Stand-in of the game's backend server (Obtatix) and of the ipinfo country lookup.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Backend
{
    /// <summary>
    /// Answers the routes ObtatixClient calls (registration, token, get, syncnget, sync) and the
    /// ipinfo route. Players live in memory; with a store file they are also written to disk after
    /// every change and read back on start.
    /// </summary>
    public class BackendServer : IDisposable
    {
        public const string DataFileName = "backend-data.json";

        private const int MalformedRequest = 10000;
        private const int InternalError = 10001;
        private const int TokenNotFound = 10002;
        private const int PlayerBanned = 20000;

        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        private readonly object sync = new object();
        private readonly Catalogue catalogue;
        private readonly string storeFile;
        private Store store = new Store();
        private WebApplication app;
        private string url;

        /// <summary>
        /// Where each request is written as one line; null (the default) writes nothing.
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// The real base address, ending in "/", e.g. "http://127.0.0.1:41234/".
        /// </summary>
        public string Url
        {
            get { return url; }
        }

        public string DataFile { get; private set; }

        /// <summary>
        /// Null when players are kept in memory only.
        /// </summary>
        public string StoreFile
        {
            get { return storeFile; }
        }

        private BackendServer(string dataFile, string storeFile)
        {
            DataFile = dataFile;
            this.storeFile = storeFile;
            catalogue = JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(dataFile), Json);
            if (catalogue == null || catalogue.newPlayer == null)
            {
                throw new InvalidDataException("Backend data file has no newPlayer template: " + dataFile);
            }
            if (storeFile != null && File.Exists(storeFile))
            {
                store = JsonSerializer.Deserialize<Store>(File.ReadAllText(storeFile), Json) ?? new Store();
            }
        }

        /// <summary>
        /// Starts serving at once. A url with port 0 (e.g. "http://127.0.0.1:0") picks a free port;
        /// read Url for the real address. dataFile null means the env var BACKEND_DATA, else
        /// backend-data.json next to this assembly. storeFile null means memory only.
        /// </summary>
        public static BackendServer Start(string url, string dataFile = null, string storeFile = null)
        {
            if (dataFile == null) dataFile = DefaultDataFile();
            var server = new BackendServer(dataFile, storeFile);
            server.Run(url.Replace("://localhost:0", "://127.0.0.1:0"));
            return server;
        }

        public static string DefaultDataFile()
        {
            string fromEnv = Environment.GetEnvironmentVariable("BACKEND_DATA");
            if (!String.IsNullOrEmpty(fromEnv)) return fromEnv;
            string nextToAssembly = Path.Combine(Path.GetDirectoryName(typeof(BackendServer).Assembly.Location), DataFileName);
            if (File.Exists(nextToAssembly)) return nextToAssembly;
            return Path.Combine(AppContext.BaseDirectory, DataFileName);
        }

        private void Run(string listenUrl)
        {
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = new string[0] });
            builder.Logging.ClearProviders();
            builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            builder.WebHost.UseUrls(listenUrl);
            app = builder.Build();

            app.MapPost("registration/{account?}", new RequestDelegate(Registration));
            app.MapGet("token/{email}", new RequestDelegate(TokenByEmail));
            app.MapGet("get/{token}", new RequestDelegate(Get));
            app.MapPost("syncnget/{token}", new RequestDelegate(SyncNGet));
            app.MapPost("sync/{token}", new RequestDelegate(Sync));
            app.MapGet("ipinfo/{**rest}", new RequestDelegate(IpInfo));

            app.StartAsync().GetAwaiter().GetResult();
            url = app.Urls.First();
            if (!url.EndsWith("/")) url += "/";
        }

        public void Stop()
        {
            if (app == null) return;
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
            app = null;
        }

        public void Dispose()
        {
            Stop();
        }

        // ---- helpers for tests -------------------------------------------------------------

        /// <summary>
        /// Registers a new player as the registration route does and returns its token.
        /// </summary>
        public string Register(string account = null)
        {
            lock (sync)
            {
                return NewPlayer(account).token;
            }
        }

        /// <summary>
        /// Flags a player as banned (get/sync/syncnget then answer error 20000). False if the token
        /// is unknown.
        /// </summary>
        public bool SetBanned(string token, bool banned)
        {
            lock (sync)
            {
                StoredPlayer player = Find(token);
                if (player == null) return false;
                player.banned = banned;
                Save();
                return true;
            }
        }

        /// <summary>
        /// The stored record of a player as JSON (token, account, banned, player, statistics), or
        /// null if the token is unknown.
        /// </summary>
        public string GetPlayerJson(string token)
        {
            lock (sync)
            {
                StoredPlayer player = Find(token);
                return player == null ? null : JsonSerializer.Serialize(player, Json);
            }
        }

        // ---- routes ------------------------------------------------------------------------

        private Task Registration(HttpContext ctx)
        {
            string account = (string)ctx.Request.RouteValues["account"];
            if (String.IsNullOrEmpty(account)) account = null;
            string token;
            lock (sync)
            {
                token = NewPlayer(account).token;
            }
            return Text(ctx, 200, token);
        }

        private Task TokenByEmail(HttpContext ctx)
        {
            string email = (string)ctx.Request.RouteValues["email"];
            string token;
            lock (sync)
            {
                StoredPlayer player = store.players.LastOrDefault(p => p.account == email);
                if (player == null) player = NewPlayer(email);
                token = player.token;
            }
            return Text(ctx, 200, token);
        }

        private Task Get(HttpContext ctx)
        {
            return Answer(ctx, null, true);
        }

        private async Task SyncNGet(HttpContext ctx)
        {
            await Answer(ctx, await ReadBody(ctx), true);
        }

        private async Task Sync(HttpContext ctx)
        {
            await Answer(ctx, await ReadBody(ctx), false);
        }

        /// <summary>
        /// Shared by get, syncnget and sync: checks the token, applies the body if there is one,
        /// then answers the user data (get, syncnget) or "OK" (sync).
        /// </summary>
        private Task Answer(HttpContext ctx, string body, bool answerUser)
        {
            string token = (string)ctx.Request.RouteValues["token"];
            try
            {
                lock (sync)
                {
                    StoredPlayer player = Find(token);
                    if (player == null) return Error(ctx, TokenNotFound, "Token not found");
                    if (player.banned) return Error(ctx, PlayerBanned, "Player is banned");

                    if (!String.IsNullOrWhiteSpace(body))
                    {
                        SyncData data;
                        try
                        {
                            data = JsonSerializer.Deserialize<SyncData>(body, Json);
                        }
                        catch (JsonException e)
                        {
                            return Error(ctx, MalformedRequest, "Malformed request: " + e.Message);
                        }
                        if (data == null) return Error(ctx, MalformedRequest, "Malformed request: null body");
                        Apply(player, data);
                        Save();
                    }

                    if (!answerUser) return Text(ctx, 200, "OK");

                    var user = new UserData();
                    user.player = player.player;
                    user.gameConfigs = catalogue.gameConfigs;
                    user.inventories = catalogue.inventories;
                    user.cases = catalogue.cases;
                    user.prizes = catalogue.prizes;
                    return JsonReply(ctx, 200, JsonSerializer.Serialize(user, Json));
                }
            }
            catch (Exception e)
            {
                return Error(ctx, InternalError, "Internal error: " + e.Message);
            }
        }

        private Task IpInfo(HttpContext ctx)
        {
            var info = new IpInfoData();
            var remote = ctx.Connection.RemoteIpAddress;
            info.ip = remote == null ? "127.0.0.1" : (remote.IsIPv4MappedToIPv6 ? remote.MapToIPv4() : remote).ToString();
            // Unlike ipinfo, which locates the caller's IP address, this takes the country from
            // this machine's region setting, and hostname, city, region, loc, org and postal are
            // always the fixed values set in IpInfoData.
            info.country = LocalCountry();
            return JsonReply(ctx, 200, JsonSerializer.Serialize(info, Json));
        }

        /// <summary>
        /// The two-letter region of this machine's region setting; "US" when it is invariant or
        /// can't be read.
        /// </summary>
        public static string LocalCountry()
        {
            try
            {
                string code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                if (code != null && code.Length == 2 && code != "IV" && Char.IsLetter(code[0]) && Char.IsLetter(code[1]))
                {
                    return code.ToUpperInvariant();
                }
            }
            catch (Exception)
            {
                // Invariant globalization mode or an unknown culture: use the fallback.
            }
            return "US";
        }

        // ---- players -----------------------------------------------------------------------

        private StoredPlayer Find(string token)
        {
            if (token == null) return null;
            return store.players.Find(p => p.token == token);
        }

        /// <summary>
        /// Caller holds the lock.
        /// </summary>
        private StoredPlayer NewPlayer(string account)
        {
            var player = new StoredPlayer();
            player.token = Guid.NewGuid().ToString("N");
            player.account = account;
            player.player = JsonSerializer.Deserialize<PlayerData>(JsonSerializer.Serialize(catalogue.newPlayer, Json), Json);
            player.player.email = account;
            store.players.Add(player);
            Save();
            return player;
        }

        /// <summary>
        /// The sync's player replaces the stored profile fields (not the e-mail); its statistics
        /// are added to the stored totals.
        /// </summary>
        private static void Apply(StoredPlayer stored, SyncData data)
        {
            PlayerData p = data.player;
            if (p != null)
            {
                PlayerData target = stored.player;
                target.name = p.name;
                target.coins = p.coins;
                target.points = p.points;
                target.rank = p.rank;
                target.shootingRangeBullets = p.shootingRangeBullets;
                target.gameServicesConnected = p.gameServicesConnected;
                target.cases = (p.cases ?? new string[0]).Where(c => c != null).ToArray();
                target.inventories = (p.inventories ?? new PlayerInventoryData[0])
                    .Where(i => i != null && i.inventoryId != null)
                    .Select(i => new PlayerInventoryData { inventoryId = i.inventoryId, selected = i.selected })
                    .ToArray();
            }

            StatisticsData s = data.statistics;
            if (s != null)
            {
                StatisticsData total = stored.statistics;
                Add(total.shootHardLine, s.shootHardLine);
                Add(total.shootMiddleLine, s.shootMiddleLine);
                Add(total.shootEasyLine, s.shootEasyLine);
                if (s.matchStatistics != null)
                {
                    total.matchStatistics = total.matchStatistics.Concat(s.matchStatistics.Where(m => m != null)).ToArray();
                }
            }
        }

        private static void Add(ShootStatisticsData total, ShootStatisticsData add)
        {
            if (add == null) return;
            total.shootCount += add.shootCount;
            total.hitCount += add.hitCount;
            total.winCoins += add.winCoins;
        }

        /// <summary>
        /// Caller holds the lock. Writes the whole store to a temp file and moves it over the old
        /// one.
        /// </summary>
        private void Save()
        {
            if (storeFile == null) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(storeFile));
            Directory.CreateDirectory(dir);
            string temp = storeFile + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(store, new JsonSerializerOptions(Json) { WriteIndented = true }));
            File.Move(temp, storeFile, true);
        }

        // ---- replies -----------------------------------------------------------------------

        private static async Task<string> ReadBody(HttpContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
            {
                string body = await reader.ReadToEndAsync();
                // A zero byte (as sent by registration) counts as no body.
                return body.Trim('\0');
            }
        }

        private Task Text(HttpContext ctx, int status, string text)
        {
            return Reply(ctx, status, "text/plain; charset=utf-8", text);
        }

        private Task JsonReply(HttpContext ctx, int status, string json)
        {
            return Reply(ctx, status, "application/json; charset=utf-8", json);
        }

        private Task Error(HttpContext ctx, int code, string message)
        {
            var error = new ErrorData();
            error.errorMessage = message;
            error.errorCode = code;
            error.errorId = Guid.NewGuid().ToString();
            return JsonReply(ctx, 500, JsonSerializer.Serialize(error, Json));
        }

        private Task Reply(HttpContext ctx, int status, string contentType, string body)
        {
            TextWriter log = Log;
            if (log != null)
            {
                log.WriteLine(ctx.Request.Method + " " + ctx.Request.Path + " -> " + status);
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            return ctx.Response.WriteAsync(body, Encoding.UTF8);
        }

        /// <summary>
        /// Keeps the host from taking Ctrl+C and SIGTERM of the process it runs in (tests,
        /// Program).
        /// </summary>
        private class QuietLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
            public Task StopAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
        }
    }

    // ---- JSON shapes: field names are those of src/Obtatix/ObtatixDtos.cs ----------------------

    internal class InventoryData
    {
        public string id;
        public string name;
        public string code;
        public int numberCode;
        public int saleCost;
        public int cost;
    }

    internal class CaseInventoryData
    {
        public string inventory;
        public long weight;
    }

    internal class CaseData
    {
        public string id;
        public string name;
        public string code;
        public int cost;
        public int numberCode;
        public int saleCost;
        public CaseInventoryData[] inventories = new CaseInventoryData[0];
    }

    internal class PrizeData
    {
        public string type;
        public int count;
        public int weight;
    }

    internal class GameConfigData
    {
        public string key;
        public string stringValue;
        public float numberValue;
        public bool booleanValue;
    }

    internal class PlayerInventoryData
    {
        public string inventoryId;
        public bool selected;
    }

    internal class PlayerData
    {
        public string name;
        public string email;
        public int coins;
        public int points;
        public int rank;
        public bool gameServicesConnected;
        public int shootingRangeBullets;
        public string[] cases = new string[0];
        public PlayerInventoryData[] inventories = new PlayerInventoryData[0];
    }

    internal class ShootStatisticsData
    {
        public long shootCount;
        public long winCoins;
        public long hitCount;
    }

    internal class MatchStatisticsData
    {
        public int bulletsFired;
        public int rearmsCount;
        public int avgSpeed;
        public int kills;
        public int deaths;
    }

    internal class StatisticsData
    {
        public ShootStatisticsData shootHardLine = new ShootStatisticsData();
        public ShootStatisticsData shootMiddleLine = new ShootStatisticsData();
        public ShootStatisticsData shootEasyLine = new ShootStatisticsData();
        public MatchStatisticsData[] matchStatistics = new MatchStatisticsData[0];
    }

    internal class SyncData
    {
        public PlayerData player;
        public StatisticsData statistics;
    }

    internal class UserData
    {
        public PlayerData player;
        public GameConfigData[] gameConfigs = new GameConfigData[0];
        public InventoryData[] inventories = new InventoryData[0];
        public CaseData[] cases = new CaseData[0];
        public PrizeData[] prizes = new PrizeData[0];
    }

    internal class ErrorData
    {
        public string errorMessage;
        public int errorCode;
        public string errorId;
    }

    internal class IpInfoData
    {
        public string ip;
        public string hostname = "localhost";
        public string city = "";
        public string region = "";
        public string country;
        public string loc = "0.0000,0.0000";
        public string org = "";
        public string postal = "";
    }

    /// <summary>
    /// The data file: the catalogue answered to every player and the new-player template.
    /// </summary>
    internal class Catalogue
    {
        public InventoryData[] inventories = new InventoryData[0];
        public CaseData[] cases = new CaseData[0];
        public PrizeData[] prizes = new PrizeData[0];
        public GameConfigData[] gameConfigs = new GameConfigData[0];
        public PlayerData newPlayer;
    }

    internal class StoredPlayer
    {
        public string token;
        public string account;
        public bool banned;
        public PlayerData player;
        public StatisticsData statistics = new StatisticsData();
    }

    internal class Store
    {
        public List<StoredPlayer> players = new List<StoredPlayer>();
    }
}
