using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Evmera.AdUnit;
using Evmera.AdUnit.Behavior;
using Evmera.Native;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // job: interaction with a multi-stage ad, and the native side's answers through NativeEventsListener
    public class InteractionTests
    {
        private const string SDK_OBJECT_NAME = "YWR2ZXJ0eQ==";

        [Fact]
        public void ClickOpensTheVideoStageWhileChecksPauseAndNativeDoneReportsIt()
        {
            using (var server = new AdServer(data => KeepAd(data, "box-image-video")))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(0f, 0f, 5f));
                Assert.True(Game.RunUntil(() => events.Activated.Contains(unit) && unit.IsRendered));

                Host.Click();
                Assert.True(Game.RunUntil(() => server.Count("api/stage-action") == 1), string.Join("\n", events.Exceptions));
                var action = server.Received("api/stage-action")[0];
                Assert.Equal("box-image-video", (string)action["adId"]);
                Assert.Equal("AdInteracted", (string)action["stageAction"]);
                Assert.Equal(1, events.WebViewsOpened);
                Game.RunUntil(() => false, 2f);
                Assert.Empty(events.Impressions);

                SendNativeEvent(unit, 2);
                Assert.True(Game.RunUntil(() => server.Count("api/video-viewed") == 1), string.Join("\n", events.Exceptions) + " closed=" + events.WebViewsClosed + " done=" + events.VideoDone.Count);
                Assert.Equal(new[] { unit }, events.VideoDone);
                Assert.Equal(1, events.WebViewsClosed);
                Assert.True(Game.RunUntil(() => events.Impressions.Contains(unit.Id)));
            }
        }

        [Fact]
        public void PageLoadedOnAWebPageStageIsReported()
        {
            using (var server = new AdServer(data => KeepAd(data, "box-image-webpage")))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(0f, 0f, 5f));
                Assert.True(Game.RunUntil(() => events.Activated.Contains(unit) && unit.IsRendered));
                Host.Click();
                Assert.True(Game.RunUntil(() => events.WebViewsOpened == 1));

                SendNativeEvent(unit, 1);
                Assert.True(Game.RunUntil(() => server.Count("api/web-page-shown") == 1));
                SendNativeEvent(unit, 3);
                Game.RunUntil(() => events.WebViewsClosed == 1);
                Assert.Equal(1, events.WebViewsClosed);
            }
        }

        [Fact]
        public void ClickOutsideTheAngleOrOnAUnitWithoutInteractionDoesNothing()
        {
            using (var server = new AdServer(data => KeepAd(data, "box-image-video")))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var aside = Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(4f, 0f, 5f));
                var noInteraction = Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(0f, 0f, 5f), allowInteraction: false);
                Assert.True(Game.RunUntil(() => events.Activated.Count == 2 && aside.IsRendered && noInteraction.IsRendered));

                Host.Click();
                Game.RunUntil(() => false, 1f);
                Assert.Equal(0, server.Count("api/stage-action"));
                Assert.Equal(0, events.WebViewsOpened);
            }
        }

        private static void KeepAd(JsonNode data, string id)
        {
            data["ads"] = new JsonArray(data["ads"].AsArray().Where(ad => (string)ad["id"] == id).Select(ad => ad.DeepClone()).ToArray());
        }

        // the native web view answers with its listener id, which the SDK gave it when it opened
        private static void SendNativeEvent(Unit unit, int eventId)
        {
            var stage = AdSessionsManager.Sessions[unit.Id].Behaviour.Child;
            var webView = (WebView)typeof(WebViewAdBehaviour).GetProperty("WebView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(stage);
            Host.SendMessage(SDK_OBJECT_NAME, "OnNativeEvent", "{\"Id\":" + webView.Id + ",\"EventId\":" + eventId + "}");
        }
    }
}
