// Stand-in for the game's outside servers: the level server (map tools), the game server (ServerProxy) and the Jandi chat webhook.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

string storePath = Env("LEVEL_STORE", "stubs/Server/levels.json"), logPath = Env("WEBHOOK_LOG", "stubs/Server/webhook.log");
var db = File.Exists(storePath) ? JsonNode.Parse(File.ReadAllText(storePath)).AsObject() : new JsonObject();
Save();

// Chat webhook: the body is logged and kept, the answer is a plain success.
app.MapPost("/connect-api/webhook/{**rest}", async (HttpRequest req) => {
    string body = await new StreamReader(req.Body).ReadToEndAsync();
    Log("> webhook " + req.Path + " " + body);
    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logPath)));
    File.AppendAllText(logPath, DateTime.Now.ToString("s") + " " + body.ReplaceLineEndings(" ") + "\n");
    Log("< webhook ok");
    return Results.Json(new { ok = true });
});

// Level server and game server: form field "commands" holds one command object or an array of them;
// the answer is always an array with one answer per command, in order.
app.Map("/{**path}", async (HttpRequest req) => {
    if (req.Method == "CONNECT") { Log("> CONNECT " + req.Host + ": https is not served, send the webhook as http"); return Results.StatusCode(501); }
    string text = req.HasFormContentType ? (await req.ReadFormAsync())["commands"].ToString() : "";
    Log("> " + req.Method + " " + req.Host + req.Path + " " + text);
    JsonNode cmds;
    try { cmds = JsonNode.Parse(text); } catch { cmds = null; }
    if (cmds == null) { Log("< 400 no commands"); return Results.BadRequest("form field 'commands' (JSON) expected"); }
    var answers = new JsonArray();
    lock (db) {
        foreach (var c in cmds is JsonArray a ? a : new JsonArray(cmds.DeepClone())) answers.Add(Run(c.AsObject()));
    }
    string json = answers.ToJsonString();
    Log("< " + json);
    return Results.Text(json, "application/json");
});

app.Run();

JsonObject Run(JsonObject c) {
    string cmd = S(c["cmd"]) ?? "";
    var p = c["params"] as JsonObject ?? new JsonObject();
    var r = new JsonObject { ["success"] = true, ["id"] = c["id"]?.DeepClone() ?? 0 };
    if (cmd.StartsWith("get_game_all_")) {
        // Every level of the table, by gid; the editors count the gids.
        r["result"] = new JsonArray(Table("spec_game_" + cmd.Substring(13)).OrderBy(x => Num(x["gid"]))
            .Select(x => (JsonNode)new JsonObject { ["gid"] = S(x["gid"]) }).ToArray());
    } else if (cmd == "get_data" || cmd == "set_data") {
        string t = S(p["from"]), op = S(p["op"]);
        if (t == null) return Fail(r, "params.from missing");
        var rows = Table(t);
        var where = p["where"] as JsonObject;
        var datas = p["datas"] as JsonObject ?? new JsonObject();
        if (op == "select") {
            r["result"] = new JsonArray(rows.Where(x => Match(x, where)).Select(x => (JsonNode)Out(t, x.AsObject())).ToArray());
        } else if (op == "update" || op == "insert") {
            // Update by where, insert keyed by gid/order in datas; a row that is not there yet is added (upsert).
            var key = op == "update" ? where : new JsonObject(datas.Where(kv => kv.Key == "gid" || kv.Key == "order")
                .Select(kv => KeyValuePair.Create(kv.Key, kv.Value?.DeepClone())));
            var hit = key != null && key.Count > 0 ? rows.Where(x => Match(x, key)).Select(x => x.AsObject()).ToList() : new List<JsonObject>();
            if (hit.Count == 0) {
                var row = New(t);
                foreach (var kv in key ?? new JsonObject()) row[kv.Key] = S(kv.Value);
                rows.Add(row);
                hit.Add(row);
            }
            foreach (var row in hit) foreach (var kv in datas) row[kv.Key] = S(kv.Value);
            Save();
            r["result"] = new JsonObject { ["op"] = op, ["rows"] = hit.Count };
        } else return Fail(r, "unknown op " + op);
    } else if (cmd == "set_new_stage") {
        // A stage is 15 levels: stage n adds empty levels (n-1)*15+1 .. n*15 where missing; the answer
        // lists the stage's gids (MapToolManager counts them into its level list).
        int stage = (int)Num(p["stage_id"]);
        foreach (string t in p["table"] != null ? new[] { S(p["table"]) } : new[] { "spec_game_a", "spec_game_b" }) {
            var rows = Table(t);
            for (int g = (stage - 1) * 15 + 1; g <= stage * 15; g++) {
                if (rows.Any(x => Num(x["gid"]) == g)) continue;
                var row = New(t);
                row["gid"] = g.ToString();
                rows.Add(row);
            }
        }
        Save();
        r["result"] = new JsonArray(Enumerable.Range((stage - 1) * 15 + 1, 15).Select(g => (JsonNode)new JsonObject { ["gid"] = g.ToString() }).ToArray());
    } else if (cmd == "check_version") {
        // GAME_VERSION is the newest version (default: the client's), FORCE_UPDATE_VERSION the lowest one allowed.
        int client = (int)Num(p["version"]), force = int.Parse(Env("FORCE_UPDATE_VERSION", "0"));
        int latest = Math.Max(int.Parse(Env("GAME_VERSION", client.ToString())), force);
        var lang = new JsonObject();
        foreach (string l in "en de it fr pt ru es ja nl ko zh".Split(' ')) lang["lang_" + l + "_ver"] = 1;
        r["result"] = new JsonObject {
            ["seq"] = "1", ["device"] = S(p["device"]), ["version"] = latest, ["force_update"] = client < force ? 1 : 0,
            ["title"] = latest > client ? "Update" : "", ["message"] = latest > client ? "Version " + latest + " is available." : "",
            ["link"] = Env("UPDATE_LINK", "https://play.google.com/store/apps")
        };
        r["lang"] = lang;
    } else if (cmd == "check_auth") {
        // Known by ca_uid or device id, else a new user is registered.
        var users = Table("users");
        string ca = S(p["ca_uid"]), dev = S(p["device_id"]);
        var u = users.FirstOrDefault(x => !string.IsNullOrEmpty(ca) && S(x["ca_uid"]) == ca)
            ?? users.FirstOrDefault(x => !string.IsNullOrEmpty(dev) && S(x["device_id"]) == dev);
        bool exist = u != null;
        if (!exist) {
            u = new JsonObject { ["ca_uid"] = "CA" + (users.Count + 1).ToString("D6"), ["device_id"] = dev, ["locale"] = S(p["locale"]), ["ad_id"] = S(p["ad_id"]) };
            users.Add(u);
            Save();
        }
        r["valid"] = true;
        r["user_group"] = "A";
        r["result"] = new JsonObject { ["exist"] = exist ? "1" : "0", ["ca_uid"] = S(u["ca_uid"]) };
    } else if (cmd == "check_game_options") {
        // Options from the JSON object in GAME_OPTIONS (id: value), else these defaults.
        string f = Environment.GetEnvironmentVariable("GAME_OPTIONS");
        var opts = f != null ? JsonNode.Parse(File.ReadAllText(f)).AsObject()
            : new JsonObject { ["boomerang_rate"] = "1:100,2:50,3:60,4:80,5:100", ["fast_hint_level"] = "30", ["force_missmatch_level"] = "15" };
        int oid = 1;
        r["result"] = new JsonObject { ["optionList"] = new JsonArray(opts.Select(kv => (JsonNode)new JsonObject {
            ["oid"] = oid++, ["option_id"] = kv.Key, ["option_value"] = S(kv.Value) }).ToArray()) };
    } else if (cmd == "game_level_rank") {
        // Ranking of one level from the stored table game_rank (rows gid, ca_uid, fb_uid, best_score, star_point; filled with set_data).
        int gid = (int)Num(p["gid"]), rank = 1;
        r["gid"] = gid;
        r["result"] = new JsonObject { ["ranking"] = new JsonArray(Table("game_rank").Where(x => Num(x["gid"]) == gid)
            .OrderByDescending(x => Num(x["best_score"])).Select(x => (JsonNode)new JsonObject {
                ["rank"] = rank++, ["ca_uid"] = S(x["ca_uid"]), ["fb_uid"] = S(x["fb_uid"]) ?? "", ["best_score"] = S(x["best_score"]) ?? "0",
                ["star_point"] = (int)Num(x["star_point"]), ["nBestScore"] = (int)Num(x["best_score"]) }).ToArray()) };
    } else return Fail(r, "unknown cmd " + cmd);
    return r;
}

JsonObject Fail(JsonObject r, string error) {
    r["success"] = false;
    r["error"] = error;
    return r;
}

// A table of the store; a level table not stored yet starts as a copy of the game's bundled levels.
JsonArray Table(string name) {
    if (db[name] is JsonArray rows) return rows;
    rows = new JsonArray();
    string seed = Env("LEVEL_SEED", Directory.Exists("src/Resources/InitData") ? Directory.GetFiles("src/Resources/InitData", "HexaGameInit_first.*").FirstOrDefault() : null);
    if (name.StartsWith("spec_game") && !name.Contains("_sub") && File.Exists(seed)) {
        try {
            foreach (var lv in JsonNode.Parse(File.ReadAllText(seed))[0]["result"]["gameRankList"].AsArray()) {
                var row = new JsonObject();
                foreach (var kv in lv.AsObject()) if (kv.Value is JsonValue) row[kv.Key] = S(kv.Value);
                rows.Add(row);
            }
        } catch (Exception e) { Log("seed " + seed + " not read: " + e.Message); }
    }
    db[name] = rows;
    return rows;
}

// A new row with the level tables' column defaults; block, tile and drop data stay absent until saved.
JsonObject New(string t) {
    var row = new JsonObject();
    if (!t.StartsWith("spec_game")) return row;
    foreach (string k in "game_mode star_point_1 star_point_2 star_point_3 moves is_drop".Split(' ')) row[k] = "0";
    row["random_data"] = "";
    return row;
}

// A level row as answered: sub_cnt (a number) counts its rows in the matching sub-level table.
JsonObject Out(string t, JsonObject row) {
    var o = row.DeepClone().AsObject();
    if (t.StartsWith("spec_game") && !t.Contains("_sub"))
        o["sub_cnt"] = (db[t.Replace("spec_game", "spec_game_sub")] as JsonArray ?? new JsonArray()).Count(x => S(x["gid"]) == S(row["gid"]));
    return o;
}

bool Match(JsonNode row, JsonObject where) => where == null || where.All(kv => S(row[kv.Key]) == S(kv.Value));

// Values are kept as the database would hand them back: text, with true/false as "1"/"0".
string S(JsonNode n) => n == null ? null : n.GetValueKind() switch {
    JsonValueKind.String => n.GetValue<string>(), JsonValueKind.True => "1", JsonValueKind.False => "0",
    JsonValueKind.Number => double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
    _ => n.ToJsonString() };

double Num(JsonNode n) => double.TryParse(S(n), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;

string Env(string name, string def) => Environment.GetEnvironmentVariable(name) ?? def;

void Save() {
    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(storePath)));
    File.WriteAllText(storePath, db.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
}

void Log(string line) {
    Console.WriteLine(line.Length > 2000 ? line.ReplaceLineEndings(" ").Substring(0, 2000) + "..." : line.ReplaceLineEndings(" "));
}
