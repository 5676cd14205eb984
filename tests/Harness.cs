using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game server stand-in for the whole run, on a free port; Config/AppLocal (the game's own
/// local override) points the game at it.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public readonly GameServerHost server = new GameServerHost();
    public readonly string url;
    public readonly string dir = Path.Combine(Path.GetTempPath(), "tinyfarm-tests-" + Guid.NewGuid().ToString("N"));

    public GameFixture()
    {
        url = server.Start(0);
        Directory.CreateDirectory(Path.Combine(dir, "Config"));
        File.WriteAllText(Path.Combine(dir, "Config", "AppLocal.json"), "{\"game.service-url\": \"" + url + "\"}");
        EngineHost.resourcesOverlayRoot = dir;
        // The environment is read once per process, with the profiles of the first context that
        // reads it: the farm game's, whichever test runs first.
        Zalrevik.Env.activeProfiles = EnvCfg.GetProfiles(false, AppChannelType.demo, AppBuildType.debug);
    }

    /// <summary>Posts a request body (a JSON array of {type, data}) to the server with the access token; returns the reply.</summary>
    public string Post(string token, string body)
    {
        using (var http = new HttpClient())
        {
            return http.PostAsync(url + "?accessToken=" + token, new StringContent(body, Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result;
        }
    }

    public void Dispose()
    {
        server.Stop();
        Directory.Delete(dir, true);
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>
/// A scene as the player builds it, stepped frame by frame; every log line is kept.
/// </summary>
public sealed class Scene : IDisposable
{
    public readonly List<string> logs = new List<string>();
    public readonly GameObject root;

    public Scene(GameFixture fixture, string prefs, params string[] objects)
    {
        EngineHost.Reset();
        AccessTokenHolder.accessToken = null;
        PlayerPrefs.filePath = Path.Combine(fixture.dir, prefs + ".json");
        Application.logMessageReceived += OnLog;
        root = objects.Length > 0 ? UnityPlayer.Program.BuildScene(objects) : null;
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (logs)
        {
            logs.Add(type + ": " + condition);
        }
    }

    public int Count(string part)
    {
        lock (logs)
        {
            return logs.Count(l => l.Contains(part));
        }
    }

    /// <summary>True once every request sent has had its response.</summary>
    public bool Idle()
    {
        return Count("[HTTP] Request") == Count("[HTTP] Response:");
    }

    /// <summary>
    /// Steps frames of dt game seconds until the condition holds, for at most ten real seconds.
    /// While a request waits for its response, a frame is a millisecond at most, so game time
    /// does not run ahead of a slow reply (to a timer such as the keep-alive).
    /// </summary>
    public bool RunUntil(Func<bool> condition, float dt = 0.1f)
    {
        var end = DateTime.UtcNow.AddSeconds(10);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
            {
                return false;
            }
            EngineHost.Frame(Idle() ? dt : Math.Min(dt, 0.001f));
            Thread.Sleep(2);
        }
        return true;
    }

    /// <summary>Steps frames until game time has moved on by the given seconds.</summary>
    public void Run(float seconds, float dt = 0.1f)
    {
        float end = Time.time + seconds;
        while (Time.time < end)
        {
            EngineHost.Frame(dt);
            Thread.Sleep(1);
        }
    }

    public GameObject Find(string name)
    {
        return EngineHost.RootObjects.SelectMany(Descendants).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    private static IEnumerable<GameObject> Descendants(GameObject g)
    {
        yield return g;
        foreach (Transform child in g.transform)
        {
            foreach (var d in Descendants(child.gameObject))
            {
                yield return d;
            }
        }
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineHost.Reset();
    }
}
