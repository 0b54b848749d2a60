// Stand-in for the Unity engine: coroutines, yield instructions and Invoke
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time - 1e-5f; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal object waitFor;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool endOfFrame;
    }

    internal static class Scheduler
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double time;
            internal float repeat;
            internal bool cancelled;
        }

        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal static void Clear()
        {
            foreach (Coroutine c in running) c.finished = true;
            running.Clear();
            invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.finished = true;
                return c;
            }
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.ReportException(e, c.owner);
                more = false;
            }
            if (!more || c.finished)
            {
                Finish(c);
                return;
            }
            object y = c.routine.Current;
            c.waitFor = null;
            c.endOfFrame = false;
            c.resumeFrame = Time.frameCount + 1;
            c.resumeTime = 0.0;
            if (y is WaitForSeconds w) c.resumeTime = Time.exactTime + w.seconds - 1e-5;
            else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.resumeFrame = Time.frameCount; }
            else if (y is Coroutine inner) c.waitFor = inner;
            else if (y is AsyncOperation op) c.waitFor = op;
            else if (y is CustomYieldInstruction cy) c.waitFor = cy;
            else if (y is IEnumerator e) c.waitFor = Start(c.owner, e, null);
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.endOfFrame != endOfFrame) return false;
            if (Time.frameCount < c.resumeFrame) return false;
            if (Time.exactTime < c.resumeTime) return false;
            object w = c.waitFor;
            if (w is Coroutine inner) return inner.finished;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy)
            {
                try { return !cy.keepWaiting; }
                catch (Exception e) { Engine.ReportException(e, c.owner); return true; }
            }
            return true;
        }

        internal static void Step(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished) continue;
                MonoBehaviour o = c.owner;
                if (o.destroyed || o.gameObject == null || !o.gameObject.activeInHierarchy) { Finish(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null) return;
            // The owner argument is ignored, so a Coroutine is stopped whichever behaviour this is
            // called on; Unity stops it only when StopCoroutine is called on the MonoBehaviour
            // that started it.
            if (running.Contains(routine)) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner && ReferenceEquals(c.routine, routine)) Finish(c);
        }

        internal static void StopNamed(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner) && c.methodName == name) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner)) Finish(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (owner.destroyed) return;
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.exactTime + Math.Max(0f, time) - 1e-5, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes.ToArray())
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                    invokes.Remove(e);
                }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }

        internal static void RunInvokes()
        {
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in invokes)
                if (e.time <= Time.exactTime) due.Add(e);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0f) e.time += e.repeat;
                else invokes.Remove(e);
                Messages.Call(e.owner, e.method);
            }
        }
    }
}
