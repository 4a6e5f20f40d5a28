using System.Text.Json.Nodes;
using Evmera.AdUnit;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // jobs: heartbeat and session error; the requests' network error
    public class SessionTests
    {
        [Fact]
        public void HeartbeatsArriveAtTheirInterval()
        {
            using (var server = new AdServer(data => data["settings"]["sessionInterval"] = 1))
            {
                Game.Start();
                Game.RunUntil(() => false, 3.5f);
                Assert.InRange(server.Count("api/heartbeat"), 3, 4);
            }
        }

        [Fact]
        public void SessionErrorAfterTheServerRestartsSignsInAgainAndReloadsTheUnits()
        {
            System.Action<JsonNode> fastHeartbeat = data => data["settings"]["sessionInterval"] = 1;
            using (var events = new SdkEvents())
            {
                using (new AdServer(fastHeartbeat) { EndsScene = false })
                {
                    Game.Start();
                    Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                    Assert.True(Game.RunUntil(() => events.Activated.Count == 1));
                }

                // the restarted server does not know the old token: its answer 400 is the SDK's session error
                using (var server = new AdServer(fastHeartbeat))
                {
                    Assert.True(Game.RunUntil(() => events.Activated.Count == 2));
                    Assert.Equal(1, server.Count("api/heartbeat"));
                    Assert.Equal(1, server.Count("api/signin"));
                    Assert.Equal(1, server.Count("api/v2/getAd"));
                }
            }
        }

        [Fact]
        public void NetworkErrorIsRetriedThenFailsTheRequest()
        {
            using (var events = new SdkEvents())
            {
                using (new AdServer())
                    Game.Start();

                var unit = Game.CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
                Assert.True(Game.RunUntil(() => events.Failed.Contains(unit), 3f));
            }
        }
    }
}
