// Stand-in for the Evmera ad service: a plain local HTTP server the SDK talks to, not a rebuild of the service.
// Usage: dotnet run --project stubs/AdServer -- [--port 5080] [--data <folder holding server.json, images/, pages/>]
// It prints one line per request: method, path as received, body (compact JSON or "-"), answer code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

var arguments = new ConfigurationBuilder().AddCommandLine(args).Build();    // only the arguments, not the environment
var port = int.Parse(arguments["port"] ?? "5080");
var dataDir = Path.GetFullPath(arguments["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
builder.Logging.SetMinimumLevel(LogLevel.Warning);

// server.json: apps, debugDevices, failures { "<path>": count of 500 answers }, delays { "<path>": milliseconds },
// localization, settings, ads
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "server.json")));
var apps = data["apps"].AsArray().Select(n => (string)n).ToHashSet();
var debugDevices = data["debugDevices"].AsArray().Select(n => (string)n).ToHashSet();
var failures = data["failures"].AsObject().ToDictionary(p => p.Key.TrimStart('/'), p => (int)p.Value);
var delays = data["delays"].AsObject().ToDictionary(p => p.Key.TrimStart('/'), p => (int)p.Value);
var ads = data["ads"].AsArray().ToList();

var gate = new object();
var tokens = new HashSet<string>();
var nextAd = new Dictionary<int, int>();
var contentTypes = new FileExtensionContentTypeProvider();

var app = builder.Build();

app.Use(async (context, next) =>
{
    context.Request.EnableBuffering();
    var body = await new StreamReader(context.Request.Body, leaveOpen: true).ReadToEndAsync();
    context.Request.Body.Position = 0;
    context.Items["body"] = body;
    var received = context.Request.Path.Value;
    // the line is written before the answer leaves, so a client that has the answer finds its request in the log
    context.Response.OnStarting(() =>
    {
        Console.WriteLine($"{context.Request.Method} {received} {Compact(body)} {context.Response.StatusCode}");
        Console.Out.Flush();
        return System.Threading.Tasks.Task.CompletedTask;
    });

    var key = context.Request.Path.Value.Substring(1);
    var fail = false;
    lock (gate)
    {
        if (failures.TryGetValue(key, out var count) && count > 0)
        {
            failures[key] = count - 1;
            fail = true;
        }
    }
    if (delays.TryGetValue(key, out var delay))
        await System.Threading.Tasks.Task.Delay(delay);
    if (fail)
    {
        context.Response.StatusCode = 500;
        await context.Response.WriteAsJsonAsync(Errors(500, "forced failure"));
    }
    else
        await next();
});
app.UseRouting();

app.MapPost("api/signin", (HttpContext context) =>
{
    var appId = (string)Field(context, "appId");
    if (appId == null || !apps.Contains(appId))
        return Results.Json(Errors(401, "unknown appId"), statusCode: 401);
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
    lock (gate)
        tokens.Add(token);
    context.Response.Cookies.Append("evmera_session", token);
    return Results.Json(new JsonObject
    {
        ["data"] = new JsonObject
        {
            ["accessToken"] = token,
            ["settings"] = new JsonObject { ["version"] = 1, ["fields"] = data["settings"].DeepClone() },
            ["localization"] = data["localization"].DeepClone()
        }
    });
});

app.MapPost("api/v2/getAd", (HttpContext context) => Signed(context, body =>
{
    var answers = new JsonArray();
    foreach (var unit in body["adUnits"].AsArray())
    {
        var ratioId = (int)unit["ratioId"];
        var answer = new JsonObject { ["adUnitId"] = (int)unit["adUnitId"] };
        var fitting = ads.Where(ad => (int)ad["ratioId"] == ratioId).ToList();
        if (fitting.Count > 0)
        {
            JsonNode ad;
            lock (gate)
            {
                nextAd.TryGetValue(ratioId, out var index);
                ad = fitting[index % fitting.Count];
                nextAd[ratioId] = index + 1;
            }
            var host = $"{context.Request.Scheme}://{context.Request.Host}/";
            answer["adId"] = (string)ad["id"];
            answer["stages"] = new JsonArray(ad["stages"].AsArray()
                .Select(stage => (JsonNode)new JsonObject { ["name"] = (string)stage["name"], ["url"] = host + (string)stage["file"] })
                .ToArray());
        }
        answers.Add(answer);
    }
    return Results.Json(new JsonObject { ["data"] = new JsonObject { ["ads"] = answers } });
}));

foreach (var path in new[] { "api/heartbeat", "api/postImpression", "api/postImpressionSummary", "api/ad-rendered",
    "api/stage-action", "api/video-viewed", "api/web-page-shown" })
    app.MapPost(path, (HttpContext context) => Signed(context, body => Results.Json(new JsonObject())));

app.MapGet("api/debug-enabled/{deviceId}", (string deviceId) =>
    Results.Json(new JsonObject { ["IsDebugEnabled"] = debugDevices.Contains(deviceId) }));

foreach (var folder in new[] { "images", "pages" })
    app.MapGet(folder + "/{file}", (string file) =>
    {
        var path = Path.Combine(dataDir, folder, file);
        if (!File.Exists(path))
            return Results.NotFound();
        contentTypes.TryGetContentType(path, out var type);
        return Results.File(path, type ?? "application/octet-stream");
    });

app.Start();
Console.WriteLine($"AdServer listening on http://127.0.0.1:{port}/ with data {dataDir}");
Console.Out.Flush();
app.WaitForShutdown();

// Answers 400 (the SDK's session error) unless the body carries an access token this server issued.
IResult Signed(HttpContext context, Func<JsonNode, IResult> answer)
{
    var token = (string)Field(context, "accessToken");
    bool known;
    lock (gate)
        known = token != null && tokens.Contains(token);
    if (!known)
        return Results.Json(Errors(400, "unknown access token"), statusCode: 400);
    return answer(JsonNode.Parse((string)context.Items["body"]));
}

// A top-level member of the JSON body, or null when there is none.
JsonNode Field(HttpContext context, string name)
{
    try
    {
        return JsonNode.Parse((string)context.Items["body"])?[name];
    }
    catch (Exception e) when (e is JsonException || e is InvalidOperationException)
    {
        return null;
    }
}

JsonObject Errors(int code, string detail)
{
    return new JsonObject { ["errors"] = new JsonArray(new JsonObject { ["code"] = code, ["detail"] = detail }) };
}

string Compact(string body)
{
    if (string.IsNullOrWhiteSpace(body))
        return "-";
    try
    {
        return JsonNode.Parse(body).ToJsonString();
    }
    catch (JsonException)
    {
        return body.Replace("\r", "").Replace("\n", " ");
    }
}
