// Stand-in for the Unity engine: the host API (not Unity's) through which a program or a test drives the engine.
// One frame: time advances; the input pressed since the last frame takes effect; Start, Update, LateUpdate;
// coroutines; the main camera renders; objects given to Object.Destroy are destroyed.
using System;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        // frames per simulated second
        public static float FrameRate = 60f;

        // runs exactly one frame of deltaTime = 1 / FrameRate
        public static void Frame()
        {
            Engine.Frame(1f / FrameRate);
        }

        // runs frames for that many simulated seconds, sleeping so that simulated time keeps pace with real time
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * FrameRate);
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                Frame();
                double ahead = (i + 1) / (double)FrameRate - clock.Elapsed.TotalSeconds;
                if (ahead > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(ahead));
                }
            }
        }

        // Input.GetKeyDown(key) is true during the next frame
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // Input.GetMouseButtonDown(0) is true during the next frame
        public static void Click()
        {
            Input.Click();
        }

        // a native plug-in's UnitySendMessage: calls the method of the named object's components with the message
        public static void SendMessage(string objectName, string methodName, string message)
        {
            Engine.GameObjects.Find(gameObject => gameObject.name == objectName).SendMessage(methodName, message);
        }

        // OnApplicationQuit on every active MonoBehaviour
        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
