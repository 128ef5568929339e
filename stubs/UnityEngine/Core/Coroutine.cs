// Stand-in for UnityEngine.Coroutine: a routine stepped once a frame by the engine loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly string _methodName;
        internal readonly List<IEnumerator> _stack = new List<IEnumerator>();
        internal bool _finished;
        internal object _wait;
        internal float _waitUntil;
        internal int _lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            _owner = owner;
            _methodName = methodName;
            _stack.Add(routine);
            _lastFrame = Time.frameCount;
        }

        internal IEnumerator Root { get { return _stack.Count > 0 ? _stack[0] : null; } }

        internal bool WaitsForEndOfFrame { get { return _wait is WaitForEndOfFrame; } }

        // True while the current yield value still holds the routine.
        internal bool Waiting()
        {
            object w = _wait;
            if (w == null) return false;
            if (w is WaitForSeconds) return Time.time < _waitUntil;
            WWW www = w as WWW;
            if (www != null) return !www.isDone;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return !op.isDone;
            Coroutine c = w as Coroutine;
            if (c != null) return !c._finished;
            // Any other yield value, WaitForFixedUpdate included, holds the routine for no time,
            // so it resumes at its next step; Unity holds it until the next fixed update.
            return false;
        }

        // Advances the routine to its next yield.
        internal void Step()
        {
            _wait = null;
            while (!_finished && _stack.Count > 0)
            {
                IEnumerator top = _stack[_stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _finished = true;
                    return;
                }
                if (!more)
                {
                    _stack.RemoveAt(_stack.Count - 1);
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    _stack.Add(nested);
                    continue;
                }
                _wait = y;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) _waitUntil = Time.time + ws._seconds;
                return;
            }
            _finished = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
