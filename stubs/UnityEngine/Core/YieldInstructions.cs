// Stand-in for the Unity engine: what a coroutine yields to wait (Coroutine, WaitForEndOfFrame,
// WaitForSeconds, AsyncOperation).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // a running coroutine; yielding it waits until it has finished
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingFor;
        internal int yieldFrame;
        internal double resumeTime;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    // the stand-in resumes it in the next frame's coroutine step
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // yielding it waits until isDone
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
