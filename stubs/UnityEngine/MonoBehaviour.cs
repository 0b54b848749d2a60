// Stand-in for the Unity engine: MonoBehaviour (Invoke, coroutines)
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = value == null ? Messages.Call(this, methodName) : Messages.Call(this, methodName, value);
            if (result is IEnumerator e) return Scheduler.Start(this, e, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!", this);
            return null;
        }

        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }

        public void StopCoroutine(string methodName) { Scheduler.StopNamed(this, methodName); }

        public void StopAllCoroutines() { Scheduler.StopAll(this); }
    }
}
