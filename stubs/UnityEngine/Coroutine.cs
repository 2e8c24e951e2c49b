// Engine stand-in: stands in for Unity's coroutines, yield instructions and AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal bool Finished;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitFor;
        private int _waitFrame;
        private float _waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal bool IsReady => _waitFor switch
        {
            null => Time.frameCount > _waitFrame,
            WaitForSeconds _ => Time.time >= _waitUntil,
            AsyncOperation operation => operation.isDone,
            Coroutine other => other.Finished,
            _ => true
        };

        /// <summary>Runs to the next yield; a yielded IEnumerator runs nested to its end.</summary>
        internal void Step()
        {
            while (!Finished)
            {
                bool more;
                try
                {
                    more = _stack.Peek().MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Finished = true;
                    return;
                }

                if (Finished)
                {
                    return;
                }

                if (!more)
                {
                    _stack.Pop();
                    Finished = _stack.Count == 0;
                    continue;
                }

                _waitFor = _stack.Peek().Current;
                if (_waitFor is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }

                _waitFrame = Time.frameCount;
                _waitUntil = Time.time + ((_waitFor as WaitForSeconds)?.Seconds ?? 0f);
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _seconds;
        private float _until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_until < 0f)
                {
                    _until = Time.realtimeSinceStartup + _seconds;
                }

                return Time.realtimeSinceStartup < _until;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>False for an unload, which has no activation to hold back.</summary>
        internal bool Activates = true;
    }
}
