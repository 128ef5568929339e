// Stand-in for UnityEngine.MonoBehaviour: script lifecycle, Invoke and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;
        [NonSerialized] internal bool _onEnabled;

        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            // A repeat rate of zero or below is queued as given with no check here, whereas Unity
            // throws a UnityException when the repeat rate is not larger than 0.00001.
            Engine.s_invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.s_invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.s_invokes.RemoveAll(e => e.owner == (object)this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_invokes.RemoveAll(e => e.owner == (object)this && e.method == methodName);
        }

        public bool IsInvoking()
        {
            return Engine.s_invokes.Exists(e => e.owner == (object)this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.s_invokes.Exists(e => e.owner == (object)this && e.method == methodName);
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null || !CanStart()) return null;
            Coroutine c = new Coroutine(this, routine, null);
            Engine.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (!CanStart()) return null;
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = m.Invoke(this, args) as IEnumerator;
            if (routine == null) return null;
            Coroutine c = new Coroutine(this, routine, methodName);
            Engine.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        bool CanStart()
        {
            if (_gameObject != null && _gameObject.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return false;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.s_coroutines)
                if (c._owner == (object)this && c.Root == routine) c._finished = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine._owner == (object)this) routine._finished = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.s_coroutines)
                if (c._owner == (object)this && c._methodName == methodName) c._finished = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.s_coroutines)
                if (c._owner == (object)this) c._finished = true;
        }
    }
}
