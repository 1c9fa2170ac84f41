/*
 * Stand-in for the device-farm server that the ZALDAVAN.WebService clients and Device's display
 * socket talk to. It is not the real server: it keeps sign-in sessions in memory, stores uploaded
 * images in a folder of its own, lists the devices of devices.json, and logs the commands sent to
 * each device's display socket without sending any frames. It listens on 127.0.0.1 only, on the
 * port of the Port setting (appsettings.json, or --Port on the command line); the Token setting is
 * the bearer token that the device list accepts.
 */
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.WebHost.UseUrls("http://127.0.0.1:" + builder.Configuration["Port"]);
var app = builder.Build();
app.UseWebSockets();

var sessions = new ConcurrentDictionary<string, Session>();
const string SessionCookie = "ssid";
string token = app.Configuration["Token"];
string uploadFolder = Path.Combine(AppContext.BaseDirectory, app.Configuration["UploadFolder"]);

Session FindSession(HttpRequest request) =>
    request.Cookies.TryGetValue(SessionCookie, out var id) && sessions.TryGetValue(id, out var session) ? session : null;

app.MapPost("/auth/api/v1/mock", async (HttpRequest request) =>
{
    var body = await JsonSerializer.DeserializeAsync<JsonObject>(request.Body);
    string name = (string)body?["name"], email = (string)body?["email"];
    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(email))
        return Results.Json(new { success = "false", description = "name and email are required" }, statusCode: 400);
    string id = Guid.NewGuid().ToString("N");
    sessions[id] = new Session(name, email, Guid.NewGuid().ToString("N"));
    app.Logger.LogInformation("signed in {Name} <{Email}>", name, email);
    return Results.Json(new { success = "true", name, email, redirect = "auth/mock/" + id });
});

app.MapGet("/auth/mock/{id}", (string id, HttpResponse response) =>
{
    if (!sessions.TryGetValue(id, out var session))
        return Results.Json(new { success = false, description = "unknown session" }, statusCode: 404);
    response.Cookies.Append("XSRF-TOKEN", session.Xsrf);
    response.Cookies.Append(SessionCookie, id, new CookieOptions { HttpOnly = true });
    return Results.Json(new { success = true });
});

app.MapGet("/app/api/v1/webconfig", (HttpRequest request) =>
{
    var session = FindSession(request);
    if (session == null) return Results.Json(new { success = false, description = "not signed in" }, statusCode: 401);
    return Results.Json(new { user = new { session.Name, session.Email }, websocketUrl = "ws://" + request.Host + "/display/" });
});

app.MapPost("/uploadImg", async (HttpRequest request) =>
{
    var session = FindSession(request);
    if (session == null) return Results.Json(new { success = false, info = "not signed in" }, statusCode: 401);
    if (request.Headers["XSRF-TOKEN"] != session.Xsrf) return Results.Json(new { success = false, info = "XSRF-TOKEN header does not match" }, statusCode: 403);
    var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["uploadImg"] : null;
    if (file == null) return Results.Json(new { success = false, info = "no file in the field uploadImg" }, statusCode: 400);
    Directory.CreateDirectory(uploadFolder);
    string stored = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(file.FileName);
    using (var target = File.Create(Path.Combine(uploadFolder, stored))) await file.CopyToAsync(target);
    app.Logger.LogInformation("stored {File} of {Length} bytes from {Name}", stored, file.Length, session.Name);
    return Results.Json(new { success = true, info = stored + " (" + file.Length + " bytes)" });
});

app.MapGet("/api/v1/devices", (HttpRequest request) =>
{
    if (request.Headers.Authorization != "Bearer " + token)
        return Results.Json(new { success = false, description = "bad token" }, statusCode: 401);
    var devices = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "devices.json"))).AsArray();
    foreach (var device in devices)
        device["display"]["url"] = "ws://" + request.Host + "/display/" + device["serial"];
    return Results.Json(new JsonObject { ["success"] = true, ["devices"] = devices });
});

app.Map("/display/{serial}", async (string serial, HttpContext context) =>
{
    if (!context.WebSockets.IsWebSocketRequest) { context.Response.StatusCode = 400; return; }
    using var socket = await context.WebSockets.AcceptWebSocketAsync();
    app.Logger.LogInformation("display {Serial}: connected", serial);
    var buffer = new byte[4096];
    try
    {
        while (true)
        {
            var received = await socket.ReceiveAsync(buffer, CancellationToken.None);
            if (received.MessageType == WebSocketMessageType.Close) break;
            app.Logger.LogInformation("display {Serial}: {Command}", serial, Encoding.UTF8.GetString(buffer, 0, received.Count));
        }
        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
    }
    catch (WebSocketException)
    {
        // The client went away without the close handshake, e.g. when its program ended.
    }
    app.Logger.LogInformation("display {Serial}: disconnected", serial);
});

app.Run();

record Session(string Name, string Email, string Xsrf);
