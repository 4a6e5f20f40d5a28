// Stand-in for the Unity engine: the engine's own work (the scene list, script messages, activation,
// coroutines, the frame, destruction). Host drives it; see Host.cs for the order of one frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        // every live game object, in the order of creation
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();

        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly ConcurrentQueue<Action> mainThreadWork = new ConcurrentQueue<Action>();
        private static readonly Dictionary<string, MethodInfo> messageMethods = new Dictionary<string, MethodInfo>();

        #region Frame
        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            RunMainThreadWork();
            RunScripts();
            RunCoroutines();
            Render();
            DestroyPending();
        }

        // Start on the scripts that have not started, then Update, then LateUpdate, on the scripts that
        // existed when the step began
        private static void RunScripts()
        {
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.isActiveAndEnabled)
                {
                    Send(script, "Update");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.isActiveAndEnabled)
                {
                    Send(script, "LateUpdate");
                }
            }
        }

        // the main camera renders the scene
        private static void Render()
        {
            Camera camera = Camera.main;
            if (camera != null)
            {
                Camera.current = camera;
                SendToEnabled(camera.gameObject, "OnPreRender");
            }
            foreach (GameObject gameObject in GameObjects.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    var renderer = component as Renderer;
                    if (renderer == null || renderer.destroyed)
                    {
                        continue;
                    }
                    bool inView = camera != null && renderer.enabled && gameObject.activeInHierarchy && camera.Sees(renderer);
                    if (inView)
                    {
                        SendToEnabled(gameObject, "OnWillRenderObject");
                    }
                    if (inView != renderer.isVisible)
                    {
                        renderer.isVisible = inView;
                        SendToEnabled(gameObject, inView ? "OnBecameVisible" : "OnBecameInvisible");
                    }
                }
            }
            if (camera != null)
            {
                try
                {
                    camera.RunCommandBuffers();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Camera.current = null;
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.isActiveAndEnabled)
                {
                    Send(script, "OnApplicationQuit");
                }
            }
        }

        private static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObjects)
            {
                foreach (Component component in gameObject.components)
                {
                    var script = component as MonoBehaviour;
                    if (script != null)
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }
        #endregion

        #region Work handed over from other threads
        internal static void Post(Action work)
        {
            mainThreadWork.Enqueue(work);
        }

        private static void RunMainThreadWork()
        {
            Action work;
            while (mainThreadWork.TryDequeue(out work))
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
        #endregion

        #region Messages
        // calls the script's method of that name (private or public, inherited too) if it has one;
        // an exception is logged
        internal static bool Send(Object target, string message, params object[] args)
        {
            MethodInfo method = FindMessage(target.GetType(), message, args.Length);
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                var routine = result as IEnumerator;
                var script = target as MonoBehaviour;
                if (routine != null && script != null)
                {
                    StartCoroutine(script, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static void SendToEnabled(GameObject gameObject, string message)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                var script = component as MonoBehaviour;
                if (script != null && script.enabled && !script.destroyed)
                {
                    Send(script, message);
                }
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argumentCount)
        {
            string key = type.AssemblyQualifiedName + ":" + message + ":" + argumentCount;
            MethodInfo found;
            if (messageMethods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type declaring = type; found == null && declaring != null && declaring != typeof(MonoBehaviour) && declaring != typeof(ScriptableObject); declaring = declaring.BaseType)
            {
                foreach (MethodInfo method in declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int parameterCount = method.GetParameters().Length;
                    if (method.Name == message && (parameterCount == 0 || parameterCount == argumentCount))
                    {
                        found = method;
                        break;
                    }
                }
            }
            messageMethods[key] = found;
            return found;
        }
        #endregion

        #region Activation
        // gives Awake and OnEnable, or OnDisable, to the behaviours of the object and its children whose
        // activeInHierarchy has changed
        internal static void RefreshActivation(GameObject gameObject)
        {
            bool active = gameObject.activeInHierarchy;
            if (active != gameObject.activated)
            {
                gameObject.activated = active;
                foreach (Component component in gameObject.components.ToArray())
                {
                    var behaviour = component as Behaviour;
                    if (gameObject.activated != active)
                    {
                        break; // a script changed it again
                    }
                    if (behaviour == null || behaviour.destroyed)
                    {
                        continue;
                    }
                    if (active)
                    {
                        Activate(behaviour);
                    }
                    else
                    {
                        Deactivate(behaviour);
                        StopCoroutines(behaviour);
                    }
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                RefreshActivation(child.gameObject);
            }
        }

        // Awake the first time, then OnEnable if enabled
        internal static void Activate(Behaviour behaviour)
        {
            bool script = behaviour is MonoBehaviour;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                if (script)
                {
                    Send(behaviour, "Awake");
                }
            }
            if (behaviour.enabled && !behaviour.enableGiven && !behaviour.destroyed && behaviour.gameObject.activated)
            {
                behaviour.enableGiven = true;
                if (script)
                {
                    Send(behaviour, "OnEnable");
                }
            }
        }

        internal static void Deactivate(Behaviour behaviour)
        {
            if (behaviour.enableGiven)
            {
                behaviour.enableGiven = false;
                if (behaviour is MonoBehaviour)
                {
                    Send(behaviour, "OnDisable");
                }
            }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if ((object)coroutine.owner == owner)
                {
                    coroutine.finished = true;
                }
            }
        }

        private static void RunCoroutines()
        {
            RunMainThreadWork();
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.finished)
                {
                    continue;
                }
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.finished = true;
                    continue;
                }
                if (IsReady(coroutine))
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.finished);
        }

        // runs the routine to its next yield and notes what it waits for
        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.finished = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.finished = true;
                Debug.LogException(e);
                return;
            }
            if (coroutine.finished)
            {
                return; // stopped by its own step
            }
            object current = coroutine.routine.Current;
            var nested = current as IEnumerator;
            if (nested != null)
            {
                current = StartCoroutine(coroutine.owner, nested);
            }
            coroutine.waitingFor = current;
            coroutine.yieldFrame = Time.frameCount;
            var seconds = current as WaitForSeconds;
            if (seconds != null)
            {
                coroutine.resumeTime = Time.timeAsDouble + seconds.seconds;
            }
        }

        // a coroutine goes on in a later frame than the one it yielded in
        private static bool IsReady(Coroutine coroutine)
        {
            if (Time.frameCount <= coroutine.yieldFrame)
            {
                return false;
            }
            object waitingFor = coroutine.waitingFor;
            if (waitingFor is WaitForSeconds)
            {
                return Time.timeAsDouble >= coroutine.resumeTime;
            }
            if (waitingFor is AsyncOperation)
            {
                return ((AsyncOperation)waitingFor).isDone;
            }
            if (waitingFor is Coroutine)
            {
                return ((Coroutine)waitingFor).finished;
            }
            return true;
        }
        #endregion

        #region Destruction
        internal static void DestroyLater(Object obj)
        {
            if ((object)obj != null && !obj.destroyed && !toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        private static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
                return;
            }
            var component = obj as Component;
            if (component == null)
            {
                if (obj is ScriptableObject)
                {
                    Send(obj, "OnDisable");
                    Send(obj, "OnDestroy");
                }
                obj.destroyed = true;
                return;
            }
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            var behaviour = component as Behaviour;
            if (behaviour != null)
            {
                Deactivate(behaviour);
                StopCoroutines(behaviour);
                if (behaviour.awoken && behaviour is MonoBehaviour)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }

        // OnDisable on all of the object and its children, then OnDestroy on all, then they are gone
        private static void DestroyGameObject(GameObject root)
        {
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (GameObject gameObject in all)
            {
                gameObject.activated = false;
                foreach (Component component in gameObject.components.ToArray())
                {
                    var behaviour = component as Behaviour;
                    if (behaviour != null)
                    {
                        Deactivate(behaviour);
                        StopCoroutines(behaviour);
                    }
                }
            }
            foreach (GameObject gameObject in all)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.awoken && !behaviour.destroyed)
                    {
                        Send(behaviour, "OnDestroy");
                    }
                }
            }
            root.transform.Attach(null);
            foreach (GameObject gameObject in all)
            {
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
                GameObjects.Remove(gameObject);
                gameObject.destroyed = true;
            }
        }

        private static void Collect(GameObject gameObject, List<GameObject> all)
        {
            all.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }
        #endregion
    }
}
