// Stand-in for the Unity engine: the player loop. Whoever hosts the stand-in runs the frames that
// Unity would run, one Run call per frame.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public static class Frames
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static int frame;

        /// <summary>
        /// One frame: Awake and Start for new behaviours, Update for the active and enabled ones,
        /// then coroutines, Invoke timers and the destroys that are due.
        /// </summary>
        public static void Run(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = GameObject.Scene.Where(z => z.activeInHierarchy).SelectMany(z => z.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Wake();
            foreach (MonoBehaviour behaviour in behaviours.Where(z => !z.started && Runs(z)))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(z => z.started && Runs(z)))
                behaviour.Send("Update");
            foreach (Coroutine coroutine in coroutines.Where(z => z.frame != frame).ToList())
                Step(coroutine);
            foreach (var call in invokes.Where(z => z.at <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) call.owner.Send(call.method);
            }
            foreach (var destroy in destroys.Where(z => z.at <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.target is GameObject gameObject) gameObject.DestroyNow();
                else if (destroy.target is Component component && component) component.gameObject.DestroyComponent(component);
            }
        }

        /// <summary>
        /// Calls OnApplicationQuit on every behaviour.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in GameObject.Scene.SelectMany(z => z.GetComponents<MonoBehaviour>()).ToList())
                behaviour.Send("OnApplicationQuit");
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Destroy(Object target, float at) => destroys.Add((target, at));

        internal static void Invoke(MonoBehaviour owner, string method, float at) => invokes.Add((owner, method, at));

        /// <summary>
        /// The routine runs at once up to its first yield, then on in later frames.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine) { frame = frame };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// null waits a frame, WaitForSeconds waits that much game time, and a nested routine or
        /// coroutine runs to its end first. A coroutine ends with its behaviour's GameObject.
        /// </summary>
        static void Step(Coroutine coroutine)
        {
            coroutine.frame = frame;
            while (!coroutine.done)
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    Finish(coroutine);
                    return;
                }
                if (coroutine.waitFor != null && !coroutine.waitFor.done || Time.time < coroutine.resumeAt) return;
                IEnumerator routine = coroutine.stack.Peek();
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(coroutine);
                    return;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    if (coroutine.stack.Count == 0) Finish(coroutine);
                    continue;
                }
                coroutine.waitFor = routine.Current as Coroutine;
                if (routine.Current is IEnumerator nested) coroutine.stack.Push(nested);
                else if (routine.Current is WaitForSeconds wait)
                {
                    coroutine.resumeAt = Time.time + wait.seconds;
                    return;
                }
                else if (coroutine.waitFor == null) return;
            }
        }

        static void Finish(Coroutine coroutine)
        {
            coroutine.done = true;
            coroutines.Remove(coroutine);
        }
    }
}
