/*
 * Boots the game against a separate server process and checks what the game sent by searching that
 * process's console output. ServerStandIn runs once for the collection and exposes Url and Log.
 * The first test passes Url as the game's server address. Both tests look for exact request text
 * in Log, so what they assert depends on the server echoing each request it receives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The servers' stand-in (stubs/Server) for the "server" collection: started on a free loopback port with a fresh
// store (bounded wait), stopped when the collection ends; the game's own URLs reach it through http_proxy.
[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerStandIn> { }

public class ServerStandIn : IDisposable
{
    /// <summary>
    /// The log is filled on the process's output thread and read on the test thread, so every
    /// access takes this lock.
    /// </summary>
    static readonly StringBuilder log = new StringBuilder();
    readonly Process process;
    public static string Url;

    public ServerStandIn()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "Server"))) root = Path.GetDirectoryName(root);
        // Port 0 lets the system choose a free port. The listener only reads that number and is
        // stopped so the server can bind it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --project stubs/Server -- --urls " + address) { WorkingDirectory = root, RedirectStandardOutput = true };
        // One new GUID names both the level store and the webhook log, so each collection run
        // starts with new files.
        string store = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        start.Environment["LEVEL_STORE"] = store + ".json";
        start.Environment["WEBHOOK_LOG"] = store + ".log";
        start.Environment["FORCE_UPDATE_VERSION"] = "1";
        process = Process.Start(start);
        // The handler is attached before BeginOutputReadLine, so no early line such as "Now
        // listening" is lost.
        process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        // Polls every 100 ms and fails if two minutes pass or the process exits before it reports
        // listening.
        for (DateTime end = DateTime.Now.AddMinutes(2); !Log().Contains("Now listening"); Thread.Sleep(100))
            Assert.True(DateTime.Now < end && !process.HasExited, "server stand-in did not start");
        Environment.SetEnvironmentVariable("http_proxy", address);
        Environment.SetEnvironmentVariable("BESTHTTP_HTTPS_AS_HTTP", "1");
        Url = address;
    }

    /// <summary>
    /// Kill(true) ends the whole process tree, including the server that dotnet run started as a
    /// child.
    /// </summary>
    public void Dispose() { process.Kill(true); }

    public static string Log() { lock (log) return log.ToString(); }
}

// The start-up server check and the debug log to the chat webhook, through the server stand-in.
[Collection("server")]
public class ServerTests
{
    [Fact]
    public void StartUpCheckIsAnsweredAForcedUpdateOpensThePopupAndALevelAsksItsRanking()
    {
        // The server address is set only for this test and cleared in finally.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerStandIn.Url);
        try
        {
            StartTests.Boot();
            NetworkManager net = Singleton<NetworkManager>.Instance;
            Assert.Contains("[{\"cmd\":\"check_version\",\"id\":0,\"params\":{\"device\":\"android\",\"version\":\"0\"", ServerStandIn.Log());
            Assert.True(net.checkAuthFinished);
            Assert.Equal("1:100,2:50,3:60,4:80,5:100", net.gameOptionList.Find(o => o.option_id == "boomerang_rate").option_value);
            Assert.Equal(1, net.forceUpdate.force);
            Assert.True(Singleton<ForceUpdatePopup>.Instance.Switch.activeSelf);
            Assert.False(Singleton<ForceUpdatePopup>.Instance.CloseObject.activeSelf);

            // Keeps the bundled ranking object, so the NotSame check below proves the level
            // replaced it with the server's answer.
            object bundled = net.levelInfoList[0].ranking;
            GameHost.Command("tap 120 1180");
            GameHost.Run(1f);
            Assert.Contains("\"cmd\":\"game_level_rank\",\"id\":0,\"params\":{\"ca_uid\":null,\"gid\":1", ServerStandIn.Log());
            Assert.NotSame(bundled, net.levelInfoList[0].ranking);
            // Back in the lobby, the server's options still stand over the bundled ones.
            List<GameOptionInfo_List> options = net.gameOptionList;
            foreach (string c in new[] { "send UIManager PauseButton", "send InGameOptionPopup QuitButton" }) { GameHost.Command(c); GameHost.Run(1f); }
            Assert.Equal("LobbyTestScene", SceneManager.GetActiveScene().name);
            Assert.Same(options, net.gameOptionList);
            Assert.Empty(EngineLoop.Exceptions);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        }
    }

    [Fact]
    public void DebugLogPostArrivesAtTheWebhook()
    {
        StartTests.Boot();
        // The GUID makes the text unique, so Contains matches this test's post and not an earlier
        // line in the shared log.
        string trace = "trace " + Guid.NewGuid();
        UnityEngine.Object.FindObjectOfType<SRLogSendToJandi>().LogString.text = trace;
        Assert.Equal("", GameHost.Command("send SRLogSendToJandi OnPressSendToJandi"));
        GameHost.Run(0f);
        Assert.Contains("> webhook /connect-api/webhook/YOUR_TEAM_ID/YOUR_WEBHOOK_TOKEN {\"body\":\"Debug Log Trace\",\"connectColor\":\"#FF9966\",\"connectInfo\":[{\"title\":\"Log\",\"description\":\"" + trace, ServerStandIn.Log());
    }
}
