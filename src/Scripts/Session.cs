using Evmera.Communication;
using Evmera.Communication.Models;

namespace Evmera
{
    /// <summary>
    /// The SDK's signed-in session with the ad service: its token, settings and localization,
    /// kept alive by the heartbeat.
    /// </summary>
    internal class Session
    {
        #region Static properties
        public static string AccessToken { get; private set; }
        public static SettingsData Settings { get; private set; }
        public static LocalizationData Localization { get; private set; }
        public static bool IsActive { get; private set; }
        #endregion

        #region Events
        public Event ActivatedEvent { get; private set; }
        public Event ActivationFailedEvent { get; private set; }
        #endregion

        private Heartbeat heartbeat;

        public Session()
        {
            ActivatedEvent = new Event();
            ActivationFailedEvent = new Event();

            LoginRequest.SuccessEvent += OnSignedIn;
            LoginRequest.FailEvent += OnSignInFailed;
            LoginRequest.Send();
        }

        private void OnSignedIn(string accessToken, SettingsData settings, LocalizationData localization)
        {
            LoginRequest.FailEvent -= OnSignInFailed;

            AccessToken = accessToken;
            Settings = settings;
            Localization = localization;
            IsActive = true;

            heartbeat = new Heartbeat((float)settings.sessionInterval, (float)settings.sessionDuration);
            heartbeat.Start();

            ActivatedEvent.SafeInvoke();
        }

        private void OnSignInFailed()
        {
            LoginRequest.SuccessEvent -= OnSignedIn;

            ActivationFailedEvent.SafeInvoke();
        }

        public void Deactivate()
        {
            heartbeat.Stop();
            IsActive = false;
        }

        /// <summary>
        /// Drops the session's cookies; the token stays until the next sign-in replaces it,
        /// so requests queued under this session still carry it.
        /// </summary>
        public void Destroy()
        {
            Cookies.Clear();
        }

        /// <summary>
        /// Drops a sign-in that is still pending.
        /// </summary>
        public void Clear()
        {
            LoginRequest.SuccessEvent -= OnSignedIn;
            LoginRequest.FailEvent -= OnSignInFailed;
        }
    }
}
