using Evmera.AdUnit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Evmera.Tests
{
    // jobs: platform switch, scene change
    public class PlatformAndSceneTests
    {
        [Fact]
        public void PlatformSwitchRestartsTheSdkInThatMode()
        {
            using (var server = new AdServer())
            using (var events = new SdkEvents())
            {
                Game.Start();
                Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f), 2f);
                Game.CreateUnit(MeshData.UnitRatio.WideLandscape, new Vector3(0f, 0f, -5f));
                Assert.True(Game.RunUntil(() => events.Activated.Count == 1 && events.Failed.Count == 1));
                try
                {
                    EvmeraSettings.Platform = EvmeraSettings.Mode.VR;

                    Assert.True(Game.RunUntil(() => server.Count("api/postImpression") == 1));
                    Assert.Equal(2, server.Count("api/signin"));
                    Assert.Equal("VR", (string)server.Received("api/v2/getAd")[1]["applicationType"]);
                    Assert.Equal("VR", (string)server.Received("api/postImpression")[0]["applicationType"]);
                    Assert.Empty(events.Exceptions);
                }
                finally
                {
                    EvmeraSettings.Platform = EvmeraSettings.Mode.AR;
                }
            }
        }

        [Fact]
        public void NewSceneRestartsTheSdkAndAnAdditiveSceneDoesNot()
        {
            using (var server = new AdServer())
            using (var events = new SdkEvents())
            {
                Game.Start();
                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                Assert.True(Game.RunUntil(() => events.Impressions.Count == 1));

                SceneManager.LoadScene("Extra", LoadSceneMode.Additive);
                Game.RunUntil(() => false, 1f);
                Assert.Equal(1, server.Count("api/signin"));
                Assert.True(unit != null && AdSessionsManager.Sessions[unit.Id].IsActive);

                Game.Start();
                Game.RunUntil(() => false, 1f);
                Assert.Equal(2, server.Count("api/signin"));
                // the old scene's summary carries the old session's token
                Assert.NotNull((string)server.Received("api/postImpressionSummary")[0]["accessToken"]);
                Assert.True(unit == null);
                Assert.Equal(0, AdSessionsManager.Sessions.Count);
                Assert.Empty(events.Exceptions);
            }
        }
    }
}
