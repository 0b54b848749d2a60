// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (no Android device: calls are recorded)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No Java runs here. AndroidJavaObject's public constructor, Call, CallStatic and GetStatic
    /// only append a line to calls. Typed results are default, except AndroidJavaObject, which
    /// comes back as a fresh, unrecorded object named after the call.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly List<string> calls = new List<string>();

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new " + className, args);
        }

        internal AndroidJavaObject(bool recordCreation, string className)
        {
            this.className = className;
        }

        void Record(string what, object[] args)
        {
            string[] parts = new string[args == null ? 0 : args.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                object a = args[i];
                AndroidJavaObject j = a as AndroidJavaObject;
                parts[i] = j != null ? j.className : a == null ? "null" : a.ToString();
            }
            lock (calls) calls.Add(what + "(" + string.Join(", ", parts) + ")");
        }

        T Answer<T>(string what)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(false, what);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
            return Answer<ReturnType>(className + "." + methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Record(className + "." + methodName, args);
            return Answer<ReturnType>(className + "." + methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Record(className + "." + fieldName, null);
            return Answer<FieldType>(className + "." + fieldName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(false, className) { }
    }
}
