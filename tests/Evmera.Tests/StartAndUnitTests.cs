using System.Collections.Generic;
using System.Text.Json.Nodes;
using Evmera.AdUnit;
using Evmera.Communication.Models;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // jobs: start, create a unit
    public class StartAndUnitTests
    {
        [Fact]
        public void SceneLoadSignsInKeepsTheSettingsAndAsksForAds()
        {
            using (var server = new AdServer())
            {
                Game.Start();

                Assert.Equal("evmera-example", (string)server.Received("api/signin")[0]["appId"]);
                Assert.Equal(1, Session.Settings.durationBestCase);
                Assert.Equal("Ad by Evmera", Session.Localization.adWatermark);

                Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                Assert.True(Game.RunUntil(() => server.Count("api/v2/getAd") == 1));
                Assert.Equal(Session.AccessToken, (string)server.Received("api/v2/getAd")[0]["accessToken"]);
            }
        }

        [Fact]
        public void RefusedSignInStartsNoSessionAndAsksForNoAd()
        {
            using (var server = new AdServer(data => data["apps"] = new JsonArray()))
            using (var events = new SdkEvents())
            {
                var started = false;
                System.Action onStart = () => started = true;
                Evmera.StartEvent += onStart;
                Game.LoadScene();
                Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                Game.RunUntil(() => false, 2f);
                Evmera.StartEvent -= onStart;

                Assert.False(started);
                Assert.Equal(1, server.Count("api/signin"));
                Assert.Equal(0, server.Count("api/v2/getAd"));
                Assert.Empty(events.Exceptions);
            }
        }

        [Fact]
        public void UnitFactoryScalesTheUnitMeshByRatioAndMatchedSide()
        {
            var landscape = Game.CreateUnit(MeshData.UnitRatio.Landscape, Vector3.zero, 2f);
            Assert.StartsWith("AdUnit-", landscape.name);
            Assert.Equal(242, landscape.MeshFilter.sharedMesh.vertexCount);
            AssertScale(new Vector3(2f, 2f / 1.77f, 2f), landscape.transform.localScale);

            var config = new Configuration();
            config.MeshData = new MeshData { Size = 3f, Ratio = MeshData.UnitRatio.Portrait, MatchWidthOrHeight = MeshData.WidthHeight.Height };
            AssertScale(new Vector3(1.5f, 3f, 1.5f), UnitFactory.Create(config).transform.localScale);
        }

        [Fact]
        public void UnitFactoryRefusesAnotherMeshAndATooSmallSize()
        {
            var errors = new List<string>();
            Application.LogCallback onLog = (message, stackTrace, type) => { if (type == LogType.Error) errors.Add(message); };
            Application.logMessageReceived += onLog;

            var config = new Configuration();
            config.MeshData = new MeshData { Size = 1f };
            Assert.Null(UnitFactory.Create(config, new Mesh()));
            config.MeshData = new MeshData { Size = 0f };
            Assert.Null(UnitFactory.Create(config));

            Application.logMessageReceived -= onLog;
            Assert.Equal(new[] { "Evmera generated mesh is required", "Evmera unit requires meshData.size to be greater than 0.0001" }, errors);
        }

        private static void AssertScale(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
            Assert.Equal(expected.z, actual.z, 3);
        }
    }
}
