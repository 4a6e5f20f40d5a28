// Test helpers: the stand-in ad server in its own process, and the host's part (scene, main camera, units,
// frames) done the way the example does it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Evmera;
using Evmera.AdUnit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evmera.Tests
{
    internal sealed class AdServer : IDisposable
    {
        private static readonly string ServerDll = typeof(AdServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .First(attribute => attribute.Key == "AdServerDll").Value;

        private static readonly System.Net.Http.HttpClient Http = new System.Net.Http.HttpClient();

        private readonly Process process;
        private readonly List<string> log = new List<string>();

        public string DataDir { get; private set; }

        // whether Dispose ends the test's scene first
        public bool EndsScene = true;

        // edit: changes to server.json (a copy) before the server starts
        public AdServer(Action<JsonNode> edit = null)
        {
            DataDir = Path.Combine(Path.GetTempPath(), "evmera-tests-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(Path.GetDirectoryName(ServerDll), "data"), DataDir);
            var file = Path.Combine(DataDir, "server.json");
            var data = JsonNode.Parse(File.ReadAllText(file));
            if (edit != null)
                edit(data);
            File.WriteAllText(file, data.ToJsonString());

            var port = new Uri(string.Format(EvmeraSettings.HostUrl, "")).Port;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            foreach (var argument in new[] { ServerDll, "--port", port.ToString(), "--data", DataDir })
                start.ArgumentList.Add(argument);
            process = Process.Start(start);
            var listening = new ManualResetEventSlim();
            process.OutputDataReceived += (sender, line) =>
            {
                if (line.Data == null)
                    return;
                lock (log)
                    log.Add(line.Data);
                if (line.Data.StartsWith("AdServer listening"))
                    listening.Set();
            };
            process.BeginOutputReadLine();
            Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the stand-in ad server did not start");
        }

        // bodies of the requests that reached the path (e.g. "api/postImpression"), in order
        public List<JsonNode> Received(string path)
        {
            // the server logs a request before answering it; once this request's line is read, so are all before it
            var marker = "sync-" + Guid.NewGuid().ToString("N");
            Http.GetAsync(string.Format(EvmeraSettings.HostUrl, marker)).Wait();
            SpinWait.SpinUntil(() => { lock (log) return log.Any(line => line.Contains(marker)); });
            lock (log)
            {
                return log.Select(line => line.Split(' '))
                    .Where(parts => parts.Length > 3 && parts[1] == "/" + path)
                    .Select(parts => string.Join(" ", parts.Skip(2).Take(parts.Length - 3)))
                    .Select(body => body == "-" ? null : JsonNode.Parse(body))
                    .ToList();
            }
        }

        public int Count(string path)
        {
            return Received(path).Count;
        }

        public void Dispose()
        {
            // the test's scene ends while its server still answers, so that none of its requests reach the next test
            if (EndsScene && Session.IsActive)
            {
                SceneManager.LoadScene("End");
                Host.Run(1f);
            }
            process.Kill();
            process.WaitForExit();
            Directory.Delete(DataDir, true);
        }

        private static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }

    // what a game sees of the SDK while a test runs: EvmeraEvents, impressions, bounce-backs and logged exceptions
    internal sealed class SdkEvents : IDisposable
    {
        public readonly List<Unit> Activated = new List<Unit>();
        public readonly List<Unit> Failed = new List<Unit>();
        public readonly List<Unit> Deactivated = new List<Unit>();
        public readonly List<Unit> VideoDone = new List<Unit>();
        public readonly List<int> Impressions = new List<int>();
        public readonly List<int> BounceBacks = new List<int>();
        public readonly List<string> Exceptions = new List<string>();
        public int WebViewsOpened;
        public int WebViewsClosed;

        public SdkEvents()
        {
            EvmeraEvents.UnitActivatedEvent += OnActivated;
            EvmeraEvents.UnitFailedActivationEvent += Failed.Add;
            EvmeraEvents.UnitDeactivatedEvent += Deactivated.Add;
            EvmeraEvents.VideoDoneEvent += VideoDone.Add;
            EvmeraEvents.WebViewOpenedEvent += OnWebViewOpened;
            EvmeraEvents.WebViewClosedEvent += OnWebViewClosed;
            AdSessionDataHandler.ImpressionEvent += Impressions.Add;
            AdSessionDataHandler.BounceBackEvent += BounceBacks.Add;
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            EvmeraEvents.UnitActivatedEvent -= OnActivated;
            EvmeraEvents.UnitFailedActivationEvent -= Failed.Add;
            EvmeraEvents.UnitDeactivatedEvent -= Deactivated.Add;
            EvmeraEvents.VideoDoneEvent -= VideoDone.Add;
            EvmeraEvents.WebViewOpenedEvent -= OnWebViewOpened;
            EvmeraEvents.WebViewClosedEvent -= OnWebViewClosed;
            AdSessionDataHandler.ImpressionEvent -= Impressions.Add;
            AdSessionDataHandler.BounceBackEvent -= BounceBacks.Add;
            Application.logMessageReceived -= OnLog;
        }

        private void OnActivated(Unit unit, AdConfiguration configuration)
        {
            Activated.Add(unit);
        }

        private void OnWebViewOpened()
        {
            WebViewsOpened++;
        }

        private void OnWebViewClosed()
        {
            WebViewsClosed++;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception)
                Exceptions.Add(condition + "\n" + stackTrace);
        }
    }

    internal static class Game
    {
        public static Camera Camera { get; private set; }

        static Game()
        {
            // the device id the stand-in ad server enables debug mode for
            SystemInfo.deviceUniqueIdentifier = "debug-device";
        }

        // a new scene (which restarts the SDK) with the main camera at the origin looking along +z
        public static void LoadScene()
        {
            SceneManager.LoadScene("Test");
            var gameObject = new GameObject("Main Camera");
            gameObject.tag = "MainCamera";
            Camera = gameObject.AddComponent<Camera>();
        }

        // a scene whose SDK has signed in
        public static void Start()
        {
            var started = false;
            Action onStart = () => started = true;
            Evmera.StartEvent += onStart;
            LoadScene();
            RunUntil(() => started);
            Evmera.StartEvent -= onStart;
            Assert.True(started, "the SDK did not start");
        }

        public static Unit CreateUnit(MeshData.UnitRatio ratio, Vector3 position, float size = 1f, bool immediateActivation = true, bool allowInteraction = true)
        {
            var config = new Configuration();
            config.MeshData = new MeshData { Size = size, Ratio = ratio, MatchWidthOrHeight = MeshData.WidthHeight.Width };
            config.Behavior = new UnitBehavior { ImmediateActivation = immediateActivation, AllowInteraction = allowInteraction };
            var unit = UnitFactory.Create(config);
            unit.transform.position = position;
            return unit.GetComponent<Unit>();
        }

        // runs frames until the condition holds or the time is out; the condition's last value
        public static bool RunUntil(Func<bool> condition, float seconds = 10f)
        {
            for (float time = 0f; time < seconds && !condition(); time += 0.05f)
                Host.Run(0.05f);
            return condition();
        }
    }
}
