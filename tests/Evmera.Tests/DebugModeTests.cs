using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Evmera.AdDebug;
using Evmera.AdDebug.UIBuilder;
using Evmera.AdDebug.Views;
using Evmera.AdUnit;
using Evmera.DebugMode;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Evmera.Tests
{
    // job: debug mode
    public class DebugModeTests
    {
        // the volume keys whose cumulative values are DebugSettings.ActivationSequence
        private const string Sequence = "+--+++++-++-+--+--";
        private const string DebugPath = "api/debug-enabled/debug-device";

        [Fact]
        public void SequenceStartsDebugModeWithTheConsoleAndImpViz()
        {
            using (var server = new AdServer())
            {
                Game.Start();
                // behind the camera until ImpViz is on, so that its impression comes after that however slow the server is
                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, -5f));
                PressKeys(Sequence);
                Assert.True(Game.RunUntil(Shown));
                Assert.Equal(1, server.Count(DebugPath));

                for (int i = 0; i < 30; i++)
                    Debug.Log("line " + i);
                Press("Console");
                Assert.Equal(Debug.GetLastLogs(3), ConsoleLines());
                Debug.Log("new line");
                Assert.EndsWith("new line", ConsoleLines().Last());
                Debug.Log("{0} of {1}", "one", "two");
                Assert.EndsWith("one of two", ConsoleLines().Last());
                Assert.Equal(Debug.GetLastLogs(3), ConsoleLines());
                Press("Expand");
                Assert.Equal(Debug.GetLastLogs(30), ConsoleLines());

                Press("ImpViz");
                Assert.NotNull(unit.GetComponent<ImpVizComponent>());
                unit.transform.position = new Vector3(0f, 0f, 5f);
                Assert.True(Game.RunUntil(() => IsGreenish(unit.MeshRenderer.material.GetColor("_Color"))));

                Press("Close");
                Assert.False(Shown());
                // again after a scene load, which starts the SDK again
                Game.Start();
                PressKeys(Sequence);
                Assert.True(Game.RunUntil(Shown));
                Assert.Equal(2, server.Count(DebugPath));
                Press("Close");
            }
        }

        [Fact]
        public void DeviceTheServerDoesNotEnableGetsNoDebugMode()
        {
            using (var server = new AdServer(data => data["debugDevices"] = new JsonArray()))
            {
                Game.Start();
                PressKeys(Sequence);
                Assert.True(Game.RunUntil(() => server.Count(DebugPath) == 1));
                Game.RunUntil(() => false, 0.5f);
                Assert.False(Shown());

                // after a refusal the SDK's detector stays on until the app restarts: turned off for the next tests
                var detector = typeof(DebugManager).GetField("debugViewDetector", BindingFlags.NonPublic | BindingFlags.Static);
                ((DebugViewDetector)detector.GetValue(null)).DeactivateDebug();
            }
        }

        [Fact]
        public void WrongStepResetsTheSequenceAndVolumeMessagesEnterItToo()
        {
            using (var server = new AdServer())
            {
                Game.Start();
                PressKeys("+--+++-");
                Game.RunUntil(() => false, 0.5f);
                Assert.Equal(0, server.Count(DebugPath));

                foreach (char key in Sequence)
                    Host.SendMessage("YWR2ZXJ0eQ==", "OnVolumeChanged", key.ToString());
                Assert.True(Game.RunUntil(Shown));
                Assert.Equal(1, server.Count(DebugPath));
                Press("Close");
            }
        }

        [Fact]
        public void ConsoleLogKeepsItsLastLinesInOrder()
        {
            // the debug UI, whose console has the log message template that the views copy
            Assert.NotNull(DebugViewManager.DebugConsoleView);
            var parent = new GameObject("Console", typeof(RectTransform));
            var views = new IDebugViewBuilder[] { CollapsedConsoleViewBuilder.Create(), ExpandedConsoleViewBuilder.Create() }
                .Select(builder => (ConsoleLogView)builder.Build(parent)).ToArray();
            Assert.Equal(new[] { 3, 30 }, views.Select(view => view.LogMessageCount));

            foreach (var view in views)
            {
                for (int i = 0; i <= view.LogMessageCount; i++)
                    view.AddLogMessage("message " + i);
                var expected = Enumerable.Range(1, view.LogMessageCount).Select(i => "message " + i);
                Assert.Equal(expected, Lines(view));
            }
        }

        private static void PressKeys(string keys)
        {
            foreach (char key in keys)
            {
                Host.PressKey(key == '+' ? KeyCode.Plus : KeyCode.Minus);
                Host.Frame();
            }
        }

        private static bool Shown()
        {
            return Object.FindObjectsOfType<DebugCanvasView>().Length == 1;
        }

        private static void Press(string button)
        {
            Object.FindObjectsOfType<Button>().Single(found => found.gameObject.name == button).onClick.Invoke();
            Host.Frame();
        }

        private static string[] ConsoleLines()
        {
            return Lines(Object.FindObjectsOfType<ConsoleLogView>().Single());
        }

        // the texts of the view's log container, in sibling order
        private static string[] Lines(ConsoleLogView view)
        {
            var container = view.GetComponentInChildren<VerticalLayoutGroup>(true).transform;
            return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<Text>().text).ToArray();
        }

        private static bool IsGreenish(Color color)
        {
            return color.g == 1f && color.r < 0.5f && color.b < 0.5f;
        }
    }
}
