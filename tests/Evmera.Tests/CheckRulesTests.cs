using System.Collections.Generic;
using Evmera.AdUnit;
using Evmera.Checks;
using Evmera.Native;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // rules of the viewability checks (on the settings of a sign-in) and of the web view's native events
    public class CheckRulesTests : System.IDisposable
    {
        private class WebViewEvents : IWebViewNativeEventsListener
        {
            public readonly List<string> Calls = new List<string>();
            public int Id { get; set; }
            public void Error() { Calls.Add("error"); }
            public void PageLoaded() { Calls.Add("loaded"); }
            public void Done() { Calls.Add("done"); }
            public void ClosedNatively() { Calls.Add("closed"); }
        }

        private static readonly VisibilityCheckResult Seen = new VisibilityCheckResult { VisiblePointsCount = 5, GrayscaleDifferenceSum = 5f };

        private readonly List<Unit> units = new List<Unit>();

        // keeps the units out of later tests' frames
        public void Dispose()
        {
            foreach (var unit in units)
                Object.DestroyImmediate(unit.gameObject);
        }

        private Unit CreateUnit(MeshData.UnitRatio ratio, Vector3 position, float size = 1f)
        {
            units.Add(Game.CreateUnit(ratio, position, size));
            return units[units.Count - 1];
        }

        private static void SignIn()
        {
            using (new AdServer())
                Game.Start();
        }

        private static List<OverlapCheckResult> Check(UnitsCheckStrategy strategy, params Unit[] units)
        {
            var results = new List<OverlapCheckResult>();
            strategy.UnitCheckDoneEvent += result => results.Add((OverlapCheckResult)result);
            strategy.Setup(units);
            strategy.Execute();
            strategy.Complete();
            return results;
        }

        private static List<OverlapCheckResult> Overlap(params Unit[] units)
        {
            return Check(new OverlapCheckStrategy(Game.Camera), units);
        }

        private static void SendNativeEvent(NativeEventsListener listener, int id, int eventId)
        {
            listener.OnNativeEvent("{\"Id\":" + id + ",\"EventId\":" + eventId + "}");
        }

        [Fact]
        public void OverlapCoverageGrowsWhenNearerShrinksWhenTurnedAwayAndMustReachTheMinimum()
        {
            SignIn();
            var unit = CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 4f));
            var facing = Overlap(unit)[0];
            Assert.True(facing.IsVisible);

            unit.transform.position = new Vector3(0f, 0f, 2f);
            var nearer = Overlap(unit)[0];
            Assert.True(nearer.FovCoverage > 3.5f * facing.FovCoverage);
            Assert.True(nearer.QualityFactor > facing.QualityFactor);

            // turned by 60 degrees: the projected area and the viewing-angle factor (cos 60) both halve it
            unit.transform.rotation = Quaternion.Euler(0f, 60f, 0f);
            var turned = Overlap(unit)[0];
            Assert.True(turned.IsVisible);
            Assert.InRange(turned.FovCoverage / nearer.FovCoverage, 0.2f, 0.3f);

            unit.transform.rotation = Quaternion.identity;
            unit.transform.position = new Vector3(0f, 0f, 8f);
            var far = Overlap(unit)[0];
            Assert.True(far.FovCoverage < Session.Settings.arMinimalOverlapArea);
            Assert.False(far.IsVisible);
        }

        [Fact]
        public void OfTwoOverlappingUnitsTheFartherOneIsHiddenWhenItsCentreIsCovered()
        {
            SignIn();
            var near = CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 4f));
            var behind = CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 5f));
            var aside = CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0.9f, 0f, 5f));

            var results = Overlap(near, behind);
            Assert.True(results[0].IsVisible);
            Assert.False(results[1].IsVisible);
            results = Overlap(behind, near);
            Assert.False(results[0].IsVisible);
            Assert.True(results[1].IsVisible);

            // overlapped, but its centre is outside the nearer unit
            results = Overlap(aside, near);
            Assert.True(results[0].IsVisible);
            Assert.True(results[1].IsVisible);
        }

        [Fact]
        public void VROverlapGivesNothingForAUnitFarOffTheViewAxis()
        {
            SignIn();
            // 40 degrees off the axis: in the mono view, outside the stereo view (half the 60 degree field of view)
            var side = CreateUnit(MeshData.UnitRatio.Portrait, Quaternion.Euler(0f, 40f, 0f) * Vector3.forward, 0.3f);
            side.transform.rotation = Quaternion.Euler(0f, 40f, 0f);
            Assert.True(Overlap(side)[0].IsVisible);
            Assert.False(Check(new VROverlapCheckStrategy(Game.Camera), side)[0].IsVisible);

            Game.Camera.fieldOfView = 130f;
            var ahead = CreateUnit(MeshData.UnitRatio.Landscape, new Vector3(0f, 0f, 0.8f));
            // 61 degrees off the axis (over 1.05 rad), facing the camera and in view
            var aside = CreateUnit(MeshData.UnitRatio.Portrait, Quaternion.Euler(0f, 61f, 0f) * Vector3.forward, 0.5f);
            aside.transform.rotation = Quaternion.Euler(0f, 61f, 0f);

            var vr = Check(new VROverlapCheckStrategy(Game.Camera), ahead, aside);
            Assert.True(vr[0].IsVisible);
            Assert.False(vr[1].IsVisible);
            Assert.Equal(0f, vr[1].FovCoverage);
            Assert.True(Overlap(aside)[0].IsVisible);
        }

        [Fact]
        public void VisibilityResultIsValidForMeanLightWithinTheBoundsLittleBlockingAndThreePoints()
        {
            SignIn();
            System.Func<int, float, int, float, bool> valid = (points, light, blocked, opacity) => new ValidateVisibilityCheck().Validate(
                new VisibilityCheckResult { VisiblePointsCount = points, GrayscaleDifferenceSum = light, BlockingOpacityPointsCount = blocked, BlockingOpacitySum = opacity });

            Assert.True(valid(4, 4f, 0, 0f));
            Assert.True(valid(4, 2.04f, 0, 0f));
            Assert.False(valid(4, 2f, 0, 0f));  // mean light 0.5
            Assert.True(valid(4, 5.96f, 0, 0f));
            Assert.False(valid(4, 6f, 0, 0f));  // mean light 1.5
            Assert.True(valid(4, 4f, 4, 2f));  // mean blocking opacity 0.5
            Assert.False(valid(4, 4f, 4, 2.04f));
            Assert.True(valid(3, 3f, 0, 0f));
            Assert.False(valid(2, 2f, 0, 0f));
        }

        [Fact]
        public void ViewIsRegisteredWhenBothChecksAddUpTheBestCaseTimeAndLowQualityAddsLess()
        {
            SignIn();
            var overlap = new OverlapResultHandlerBehavior();
            var visibility = new VisibilityResultHandlerBehavior();

            var data = new AdSessionData();
            for (int i = 0; i < 8; i++)
                visibility.AddResult(data, Seen);
            Assert.Equal(1f, data.CurrentViewTime);
            Assert.False(data.ViewRegistered);  // no overlap check yet
            overlap.AddResult(data, new OverlapCheckResult { IsVisible = true, QualityFactor = 1f });
            Assert.True(data.ViewRegistered);

            var weak = new AdSessionData();
            overlap.AddResult(weak, new OverlapCheckResult { IsVisible = true, QualityFactor = 0f });
            Assert.Equal(0.0625f, weak.CurrentViewTime);  // durationWorstCase 2 s for durationBestCase 1 s
            for (int i = 0; i < 7; i++)
                visibility.AddResult(weak, Seen);
            Assert.False(weak.ViewRegistered);
            visibility.AddResult(weak, Seen);
            Assert.True(weak.ViewRegistered);
        }

        [Fact]
        public void InvalidResultResetsTheViewAndABounceBackCountsOnlyAfterAView()
        {
            SignIn();
            var overlap = new OverlapResultHandlerBehavior();
            var visibility = new VisibilityResultHandlerBehavior();
            var visible = new OverlapCheckResult { IsVisible = true, QualityFactor = 1f };

            var data = new AdSessionData();
            overlap.AddResult(data, visible);
            visibility.AddResult(data, Seen);
            overlap.AddResult(data, new OverlapCheckResult { IsVisible = false });
            Assert.Equal(0f, data.CurrentViewTime);
            Assert.False(data.RequiredChecksExecuted);
            Assert.Equal(0, data.BounceBackCount);

            for (int i = 0; i < 8; i++)
                overlap.AddResult(data, visible);
            visibility.AddResult(data, Seen);
            Assert.True(data.ViewStateChange);
            data.Viewed = true;  // as AdSessionDataHandler does on the change
            visibility.AddResult(data, new VisibilityCheckResult { VisiblePointsCount = 2, GrayscaleDifferenceSum = 2f });
            Assert.Equal(1, data.BounceBackCount);
            Assert.False(data.Viewed);
            Assert.False(data.ViewRegistered);
        }

        [Fact]
        public void NativeWebViewEventsReachTheirListenerById()
        {
            var listener = new GameObject("Native events").AddComponent<NativeEventsListener>();
            var first = new WebViewEvents();
            var second = new WebViewEvents();
            first.Id = NativeEventsListener.Add<IWebViewNativeEventsListener, WebViewNativeEventsHandler>(first);
            second.Id = NativeEventsListener.Add<IWebViewNativeEventsListener, WebViewNativeEventsHandler>(second);

            foreach (var eventId in new[] { 0, 1, 2, 3, 9 })
                SendNativeEvent(listener, first.Id, eventId);
            SendNativeEvent(listener, second.Id, 1);
            Assert.Equal(new[] { "error", "loaded", "done", "closed" }, first.Calls);
            Assert.Equal(new[] { "loaded" }, second.Calls);

            NativeEventsListener.Remove(first.Id);
            NativeEventsListener.Remove(second.Id);
            Object.Destroy(listener.gameObject);
        }

        [Fact]
        public void OnlyOneWebViewIsOpenAtATimeAndDoneClosesIt()
        {
            var listener = new GameObject("Native events").AddComponent<NativeEventsListener>();
            var view = new StandaloneWebView();
            var other = new StandaloneWebView();
            int closed = 0, done = 0;
            System.Action onClose = () => closed++;
            WebView.CloseEvent += onClose;
            view.DoneEvent += () => done++;

            view.Open("https://example.com");
            Assert.True(WebView.IsOpen);
            Assert.ThrowsAny<System.Exception>(() => other.Open("https://example.com"));
            SendNativeEvent(listener, view.Id, 2);
            Assert.False(WebView.IsOpen);
            Assert.Equal((1, 1), (closed, done));

            WebView.CloseEvent -= onClose;
            NativeEventsListener.Remove(view.Id);
            NativeEventsListener.Remove(other.Id);
            Object.Destroy(listener.gameObject);
        }
    }
}
