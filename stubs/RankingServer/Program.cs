// Ranking server stand-in. The game's score/ranking server cannot be had and a game's server is
// not rebuilt: this is a plain stand-in on loopback (127.0.0.1) for setscore.php and showranking.php.
// It takes the game's requests as they come through a proxy (http_proxy=http://127.0.0.1:PORT):
// absolute-form request lines with any host are routed by the ending of the path alone.
// Usage: dotnet run --project stubs/RankingServer -- [PORT]   (default 8080)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8080;
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = Array.Empty<string>() });
builder.Logging.ClearProviders();
// Absolute-form targets with a Host header naming another host: take the target's host, not 400.
builder.WebHost.ConfigureKestrel(o => o.AllowHostHeaderOverride = true);
var app = builder.Build();
string url = "http://127.0.0.1:" + port;
app.Urls.Clear();
app.Urls.Add(url);

// Each device's latest upload, by ID.
var records = new Dictionary<string, Record>();
object gate = new object();

app.Run(async context =>
{
    string path = context.Request.Path.Value ?? "";
    if (path.EndsWith("/setscore.php", StringComparison.Ordinal) && HttpMethods.IsPost(context.Request.Method))
    {
        if (!context.Request.HasFormContentType) { context.Response.StatusCode = 400; return; }
        var form = await context.Request.ReadFormAsync();
        string id = form["ID"].ToString();
        if (id.Length == 0 || !long.TryParse(form["Score"].ToString(), NumberStyles.AllowLeadingSign,
                CultureInfo.InvariantCulture, out long score))
        {
            context.Response.StatusCode = 400;
            await context.Response.WriteAsync("Bad Request");
            return;
        }
        // ':' and '#' separate fields and records in the ranking answer: stored as a space.
        var rec = new Record(Clean(form["Country"]), Clean(id), Clean(form["PName"]), score, Clean(form["CheckDigit"]));
        lock (gate) { records[id] = rec; }
        await context.Response.WriteAsync("OK");
    }
    else if (path.EndsWith("/showranking.php", StringComparison.Ordinal) && HttpMethods.IsGet(context.Request.Method))
    {
        List<Record> all;
        lock (gate) { all = records.Values.ToList(); }
        var lines = all.OrderByDescending(r => r.Score).ThenBy(r => r.Id, StringComparer.Ordinal)
            .Select(r => string.Join(":", r.Area, r.Id, r.Name, r.Score.ToString(CultureInfo.InvariantCulture), r.CheckDigit));
        context.Response.ContentType = "text/plain; charset=utf-8";
        await context.Response.WriteAsync(string.Join("#", lines));
    }
    else
    {
        context.Response.StatusCode = 404;
    }
});

app.Start();
Console.WriteLine("RankingServer listening on " + url);
app.WaitForShutdown();

static string Clean(string s) => (s ?? "").Replace(':', ' ').Replace('#', ' ');

record Record(string Area, string Id, string Name, long Score, string CheckDigit);
