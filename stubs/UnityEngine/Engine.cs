// Stand-in for the Unity engine: the host loop API
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        static bool quit;
        static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        internal static event Action FrameStarted;
        internal static event Action Resetting;

        public static bool HasQuit { get { return quit; } }

        public static IReadOnlyList<Exception> Errors { get { return errors; } }

        internal static void SetQuit() { quit = true; }

        static readonly HashSet<string> reported = new HashSet<string>();

        internal static void ReportException(Exception e, Object context)
        {
            if (errors.Count < 10000) errors.Add(e);
            string head = "[Exception] " + e.GetType().Name + ": " + e.Message + (ReferenceEquals(context, null) ? "" : " (" + context.GetType().Name + ")");
            if (!reported.Add(head + e.StackTrace)) return;
            Console.WriteLine(head);
            Console.WriteLine(e.StackTrace);
        }

        public static void Step(float dt = 0.02f)
        {
            Time.Advance(dt);
            FrameStarted?.Invoke();
            WWW.AwaitPending();
            SceneManagement.SceneManager.ActivatePending();
            RunStarts();
            foreach (MonoBehaviour mb in World.LiveBehaviours())
                if (Running(mb) && mb.started) Messages.Send(mb, "Update");
            Scheduler.RunInvokes();
            Scheduler.Step(false);
            foreach (MonoBehaviour mb in World.LiveBehaviours())
                if (Running(mb) && mb.started) Messages.Send(mb, "LateUpdate");
            Scheduler.Step(true);
            World.RunPendingDestroys();
            Input.EndFrame();
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in World.LiveBehaviours())
                {
                    if (mb.started || !Running(mb)) continue;
                    mb.started = true;
                    any = true;
                    Messages.Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            if (dt <= 0f) throw new ArgumentOutOfRangeException("dt");
            long steps = (long)Math.Ceiling(seconds / (double)dt - 1e-4);
            for (long i = 0; i < steps && !quit; i++) Step(dt);
        }

        public static void Reset()
        {
            World.Clear();
            Scheduler.Clear();
            Time.Reset();
            Input.Clear();
            Screen.Reset();
            PlayerPrefs.ResetMemory();
            SceneManagement.SceneManager.Reset();
            resources.Clear();
            errors.Clear();
            reported.Clear();
            quit = false;
            Resetting?.Invoke();
        }

        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject g)
            {
                if (g.tf.parentTf != null) g.tf.SetParent(null, true);
                World.SetAsset(g, true);
                World.RefreshTree(g);
            }
        }

        internal static Object LoadResource(string path)
        {
            if (path != null && resources.TryGetValue(path, out Object o) && o) return o;
            return null;
        }

        public static void SetTouch(params Vector2[] positions) { Input.SetTouches(positions); }

        public static void SetMouse(Vector3 position, bool buttonDown) { Input.SetMouse(position, buttonDown); }

        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        public static void Focus(bool focus) { SendToAll("OnApplicationFocus", focus); }

        internal static void SendToAll(string method, params object[] args)
        {
            foreach (MonoBehaviour mb in World.LiveBehaviours())
                if (!mb.destroyed) Messages.Send(mb, method, args);
        }

        public static T Fill<T>(T component) where T : Component
        {
            Filler.Fill(component);
            return component;
        }
    }
}
