// Stand-in for the game's server (the real one can't be had): answers are computed from the
// requests it received, never canned. Runs reach it as an HTTP proxy (http_proxy=http://127.0.0.1:5080),
// so it answers whatever host a request names and routes by path alone.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace GameServer;

public static class ServerApp
{
    // Builds the app with settings from args and environment; the caller starts it.
    // Settings: Port (5080, unless --urls is given), Version (3), Energy (5), ContestCodes (""), AdLockSeconds (3600).
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(ServerApp).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });
        // Proxy-form requests name their host in the request line; let that win over a differing Host header.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.AllowHostHeaderOverride = true);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var config = builder.Configuration;
        if (string.IsNullOrEmpty(config["urls"]))
            builder.WebHost.UseUrls($"http://127.0.0.1:{config.GetValue("Port", 5080)}");
        double version = config.GetValue("Version", 3.0);
        int energy = config.GetValue("Energy", 5);
        var adLock = TimeSpan.FromSeconds(config.GetValue("AdLockSeconds", 3600));
        var contestCodes = (config["ContestCodes"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        var app = builder.Build();
        var s = new State();
        app.Use(async (context, next) =>
        {
            await next();
            var r = context.Request;
            app.Logger.LogInformation("{Method} {Host}{Path}{Query} -> {Status}", r.Method, r.Host, r.Path, r.QueryString, context.Response.StatusCode);
        });

        app.MapPost("/api/auth", async (HttpRequest r) =>
        {
            string device = (await r.ReadFormAsync())["deviceId"];
            if (string.IsNullOrEmpty(device))
                return Results.BadRequest(new { status = "NO DEVICE" });
            lock (s)
            {
                if (!s.Devices.TryGetValue(device, out var user))
                {
                    user = new User { Id = (++s.LastUserId).ToString(), Energy = energy };
                    s.Devices[device] = s.Users[user.Id] = user;
                }
                return Results.Ok(new { userId = user.Id, screenName = user.Name, status = "OK" });
            }
        });

        app.MapPost("/api/changeName", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            string name = form["screenName"];
            return s.With(form["userId"], u =>
            {
                if (s.Users.Values.Any(other => other != u && other.Name == name))
                    return new { status = "EXISTS" };
                u.Name = name;
                return new { status = "OK" };
            });
        });

        app.MapPost("/api/changePushId", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            return s.With(form["userId"], u =>
            {
                u.PushToken = form["pushToken"];
                u.PushDevice = form["device"];
                return new { status = "OK" };
            });
        });

        app.MapPost("/api/banner", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            return s.With(form["userId"], u =>
            {
                string id = (s.Banners.Count + 1).ToString();
                s.Banners[id] = new Banner(u, form["bannerName"]);
                return new { status = "OK", id };
            });
        });

        app.MapGet("/api/banner", (HttpRequest r) =>
        {
            lock (s)
            {
                if (!s.Banners.TryGetValue(r.Query["id"].ToString(), out var banner))
                    return Results.NotFound();
                string player = WebUtility.HtmlEncode(WebUtility.UrlDecode(banner.User.Name));
                string name = WebUtility.HtmlEncode(banner.Name);
                return Results.Content($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{player}</title></head>"
                    + $"<body><h1>{player}</h1><p>{name}</p></body></html>\n", "text/html; charset=utf-8");
            }
        });

        app.MapGet("/api/info/energy", (HttpRequest r) => s.With(r.Query["userId"], u => new { energy = u.Energy }));

        app.MapPost("/api/start", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            return s.With(form["userId"], u =>
            {
                if (u.Energy <= 0)
                    return new { status = "NO ENERGY" };
                u.Energy--;
                u.LastPromo = RandomNumberGenerator.GetHexString(32, lowercase: true);
                u.PromoClaimed = false;
                return new { status = "OK", promo = u.LastPromo };
            });
        });

        // With promo: a prefix of 8*(1+n) characters of the last start code earns n coffee, once per code.
        // Without promo: one coffee is spent.
        app.MapPost("/api/setCoffee", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            string promo = form["promo"];
            return s.With(form["userId"], u =>
            {
                if (string.IsNullOrEmpty(promo))
                {
                    if (u.Coffee <= 0)
                        return new { status = "NO COFFEE", count = -1 };
                    u.Coffee--;
                    return new { status = "OK", count = u.Coffee };
                }
                int n = promo.Length / 8 - 1;
                if (u.LastPromo == null || promo.Length % 8 != 0 || n < 1 || !u.LastPromo.StartsWith(promo, StringComparison.Ordinal))
                    return new { status = "BAD PROMO", count = u.Coffee };
                if (u.PromoClaimed)
                    return new { status = "USED", count = u.Coffee };
                u.PromoClaimed = true;
                u.Coffee += n;
                return new { status = "OK", count = u.Coffee };
            });
        });

        app.MapGet("/api/info/coffee", (HttpRequest r) => s.With(r.Query["userId"], u => new { coffee = u.Coffee }));

        app.MapGet("/api/info/isLockedAd", (HttpRequest r) => s.With(r.Query["userId"],
            u => new { seconds = Math.Max(0, (int)Math.Ceiling((u.AdLockedUntil - DateTime.UtcNow).TotalSeconds)) }));

        app.MapPost("/api/coffeeUp", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            return s.With(form["userId"], u =>
            {
                if (DateTime.UtcNow < u.AdLockedUntil)
                    return new { status = "LOCKED" };
                u.Coffee++;
                u.AdLockedUntil = DateTime.UtcNow + adLock;
                return new { status = "OK", energy = u.Energy };
            });
        });

        app.MapPost("/api/leaderboard", async (HttpRequest r) =>
        {
            var form = await r.ReadFormAsync();
            string userId = form["userId"], category = form["category"], country = form["country"], result = form["result"];
            return s.With(userId, u =>
            {
                var hash = MD5.HashData(Encoding.UTF8.GetBytes(userId + userId + category + country + result));
                if (form["verify"] != Convert.ToBase64String(hash))
                    return new { status = "BAD VERIFY" };
                if (!decimal.TryParse(result, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    return new { status = "BAD RESULT" };
                s.Scores.Add(new Score(u, category, country, value, result));
                return new { status = "OK" };
            });
        });

        // Each user's best result of the category: lowest first for sort 1, highest first for sort -1.
        app.MapGet("/api/leaderboard", (HttpRequest r) =>
        {
            string category = r.Query["category"], country = r.Query["country"], userId = r.Query["userId"];
            bool descending = r.Query["sort"] == "-1";
            int page = int.TryParse(r.Query["page"], out var p) && p > 1 ? p : 1;
            lock (s)
            {
                var best = s.Scores.Where(x => x.Category == category && x.Country == country).GroupBy(x => x.User)
                    .Select(g => descending ? g.MaxBy(x => x.Value) : g.MinBy(x => x.Value));
                var board = (descending ? best.OrderByDescending(x => x.Value) : best.OrderBy(x => x.Value)).ToList();
                int rank = board.FindIndex(x => x.User.Id == userId) + 1;
                return Results.Ok(new
                {
                    total = board.Count,
                    rank,
                    delta = rank == 0 ? 0 : board[rank - 1].Value - board[0].Value,
                    records = board.Skip((page - 1) * 10).Take(10).SelectMany(x => new[] { x.Text, x.User.Name }).ToArray(),
                });
            }
        });

        app.MapGet("/api/info/version", () => Results.Ok(new { version }));

        app.MapGet("/api/checkContest", (HttpRequest r) => contestCodes.Contains(r.Query["promo"].ToString())
            ? Results.Ok(new { status = "OK" })
            : Results.Ok(new { status = "ERROR", error = "unknown promo code" }));

        return app;
    }
}

public static class Program
{
    public static void Main(string[] args) => ServerApp.Create(args).Run();
}
