using System.Linq;
using System.Text.Json.Nodes;
using Evmera.AdUnit;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // jobs: image ad, delayed activation, ad lifetime, unit removal
    public class AdTests
    {
        private static readonly Vector3 InView = new Vector3(0f, 0f, 5f);
        private static readonly Vector3 BehindCamera = new Vector3(0f, 0f, -5f);

        [Fact]
        public void ImageAdIsShownWithTheWatermarkAndReported()
        {
            // its second stage, also an image, is built from that stage
            using (var server = new AdServer(data => data["ads"].AsArray().First(ad => (string)ad["id"] == "landscape-image")["stages"]
                .AsArray().Add(new JsonObject { ["name"] = "Image", ["file"] = "images/wide.jpg" })))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, InView);
                Assert.True(Game.RunUntil(() => events.Activated.Contains(unit)));

                var material = unit.MeshRenderer.material;
                Assert.Equal(480, material.mainTexture.width);
                Assert.Equal(270, material.mainTexture.height);
                Assert.NotNull(material.GetTexture("_WatermarkTex"));
                Assert.EndsWith("wide.jpg", AdSessionsManager.Sessions[unit.Id].Behaviour.Child.AdStage.Url);
                Assert.True(Game.RunUntil(() => server.Count("api/ad-rendered") == 1));
                Assert.Equal("landscape-image", (string)server.Received("api/ad-rendered")[0]["adId"]);
            }
        }

        [Fact]
        public void UnitsWhoseAdsArriveInDifferentFramesBothShowTheirImages()
        {
            using (var server = new AdServer(data => data["delays"] = new JsonObject { ["images/landscape.jpg"] = 1500 }))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var first = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(-1f, 0f, 5f));
                Game.RunUntil(() => server.Count("api/v2/getAd") == 1);
                Game.RunUntil(() => false, 0.5f);
                var second = Game.CreateUnit(MeshData.UnitRatio.Portrait, new Vector3(1f, 0f, 5f));

                Assert.True(Game.RunUntil(() => events.Activated.Count == 2));
                Assert.Equal(270, first.MeshRenderer.material.mainTexture.height);
                Assert.Equal(600, second.MeshRenderer.material.mainTexture.height);
            }
        }

        [Fact]
        public void NoAdOrAnImageThatIsNotJpegFailsTheActivation()
        {
            var noLandscapeAds = new AdServer(data => data["ads"] = new JsonArray(data["ads"].AsArray()
                .Where(ad => (int)ad["ratioId"] != 3).Select(ad => ad.DeepClone()).ToArray()));
            using (var server = noLandscapeAds)
            using (var events = new SdkEvents())
            {
                Game.Start();
                var noAd = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(-1f, 0f, 5f));
                var png = Game.CreateUnit(MeshData.UnitRatio.WideLandscape, new Vector3(1f, 0f, 5f));

                Assert.True(Game.RunUntil(() => events.Failed.Count == 2));
                Assert.Contains(noAd, events.Failed);
                Assert.Contains(png, events.Failed);
                Assert.Equal(1, server.Count("images/wide.png"));
                Assert.Null(png.MeshRenderer.material.mainTexture);
                Assert.Empty(events.Activated);
            }
        }

        [Fact]
        public void ServerErrorIsRetriedThreeTimesThenFailsTheActivation()
        {
            using (var server = new AdServer(data => data["failures"] = new JsonObject { ["api/v2/getAd"] = 4 }))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, InView);

                Assert.True(Game.RunUntil(() => events.Failed.Contains(unit)));
                Assert.Equal(4, server.Count("api/v2/getAd"));
            }
        }

        [Fact]
        public void DelayedActivationAppliesTheReadyAdWhenVisibilityChanges()
        {
            using (var server = new AdServer())
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, BehindCamera, immediateActivation: false);
                Assert.True(Game.RunUntil(() => server.Count("images/landscape.jpg") == 1));
                Game.RunUntil(() => false, 1f);
                Assert.Empty(events.Activated);
                Assert.Equal(0, server.Count("api/ad-rendered"));

                unit.transform.position = InView;
                Assert.True(Game.RunUntil(() => events.Activated.Contains(unit)), string.Join("\n", events.Exceptions));
                Assert.True(Game.RunUntil(() => server.Count("api/ad-rendered") == 1));
            }
        }

        [Fact]
        public void ExpiredAdIsDeactivatedAndANewAdLoaded()
        {
            using (var server = new AdServer(data => data["settings"]["adSessionDuration"] = 3))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Box, InView);
                Assert.True(Game.RunUntil(() => events.Activated.Count == 1));

                Assert.True(Game.RunUntil(() => events.Activated.Count == 2, 6f));
                Assert.Equal(new[] { unit }, events.Deactivated);
                Assert.True(Game.RunUntil(() => server.Count("api/ad-rendered") == 2));
                Assert.Equal(new[] { "box-image", "box-image-video" }, server.Received("api/ad-rendered").Select(body => (string)body["adId"]));
            }
        }

        [Fact]
        public void DestroyingAUnitEndsItsSession()
        {
            using (var server = new AdServer(data => data["failures"] = new JsonObject { ["images/box.jpg"] = 100 }))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var shown = Game.CreateUnit(MeshData.UnitRatio.Landscape, InView);
                var pending = Game.CreateUnit(MeshData.UnitRatio.Box, InView);
                Assert.True(Game.RunUntil(() => events.Activated.Contains(shown)));
                var id = shown.Id;

                Object.Destroy(shown.gameObject);
                Game.RunUntil(() => false, 0.5f);
                Assert.Null(AdSessionsManager.Sessions[id]);
                Assert.DoesNotContain(shown, AdSessionsManager.RenderingUnits);

                // the SDK restarts with a unit whose ad never arrived
                Game.Start();
                Assert.Empty(events.Exceptions);
            }
        }
    }
}
