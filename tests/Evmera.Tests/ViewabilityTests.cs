using System.Linq;
using Evmera.AdUnit;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // jobs: viewability and impression, summary
    public class ViewabilityTests
    {
        [Fact]
        public void UnitsInViewGetOneImpressionWithFiguresFromTheGeometry()
        {
            using (var server = new AdServer())
            using (var events = new SdkEvents())
            {
                Game.Start();
                Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(-1.5f, 0f, 4f), 2f);
                Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(1.5f, 0f, 8f), 1f);
                Assert.True(Game.RunUntil(() => events.Activated.Count == 2));
                var activatedAt = Time.time;

                Assert.True(Game.RunUntil(() => server.Count("api/postImpression") == 2));
                Assert.InRange(Time.time - activatedAt, 1f, 3f);
                Game.RunUntil(() => false, 2f);
                var impressions = server.Received("api/postImpression").ToDictionary(body => (string)body["adId"]);
                Assert.Equal(2, impressions.Count);
                Assert.True((int)impressions["landscape-image"]["fovCoverage"] > (int)impressions["box-image"]["fovCoverage"]);
                Assert.Equal(100, (int)impressions["box-image"]["lightCondition"]);
                Assert.Equal(0, (int)impressions["box-image"]["blockingOpacity"]);
            }
        }

        [Fact]
        public void UnitsOffScreenTooSmallOrBadlyLitGetNoImpression()
        {
            using (var server = new AdServer())
            using (var events = new SdkEvents())
            {
                RenderSettings.ambientIntensity = 2f;
                try
                {
                    Game.Start();
                    Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                    Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(0f, 0f, -5f));
                    Game.CreateUnit(MeshData.UnitRatio.Portrait, new Vector3(0f, 0f, 40f), 0.2f);
                    Assert.True(Game.RunUntil(() => events.Activated.Count == 3), string.Join("\n", events.Exceptions) + events.Failed.Count);
                    Game.RunUntil(() => false, 3f);
                    Assert.Equal(0, server.Count("api/postImpression"));

                    RenderSettings.ambientIntensity = 1f;
                    Game.RunUntil(() => false, 3f);
                    Assert.Equal(new[] { "landscape-image" }, server.Received("api/postImpression").Select(body => (string)body["adId"]));
                }
                finally
                {
                    RenderSettings.ambientIntensity = 1f;
                }
            }
        }

        [Fact]
        public void SummaryBeforeExpiryHasTheImpressionedSessionsWithTheirBounceBacks()
        {
            using (var server = new AdServer(data => data["settings"]["adSessionDuration"] = 6))
            using (var events = new SdkEvents())
            {
                Game.Start();
                var seen = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                Game.CreateUnit(MeshData.UnitRatio.Box, new Vector3(0f, 0f, -5f));
                Assert.True(Game.RunUntil(() => events.Impressions.Contains(seen.Id)));

                Game.Camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                Game.RunUntil(() => false, 0.5f);
                Game.Camera.transform.rotation = Quaternion.identity;
                Assert.True(Game.RunUntil(() => events.BounceBacks.Contains(seen.Id)));
                Assert.Single(events.Impressions);

                Assert.True(Game.RunUntil(() => server.Count("api/postImpressionSummary") == 1));
                var summary = server.Received("api/postImpressionSummary")[0]["impressions"].AsArray().Single();
                Assert.Equal("landscape-image", (string)summary["adId"]);
                Assert.Equal(1, (int)summary["bounceBack"]);
                Assert.True((long)summary["totalViewTime"] > 0);
                Assert.True(Game.RunUntil(() => events.Deactivated.Count == 2));
            }
        }
    }
}
