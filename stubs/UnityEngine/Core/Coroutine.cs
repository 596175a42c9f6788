// Stand-in for UnityEngine.Coroutine (Unity engine, not available here): a running IEnumerator and the player's scheduling of it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Nested
        }

        // Every running coroutine, in the order started.
        internal static readonly List<Coroutine> Running = new List<Coroutine>();
        private readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private Wait _wait;
        private int _frame;
        private double _due;
        private Coroutine _nested;
        private bool _done;
        private bool _completed;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopAll(Component owner)
        {
            foreach (var coroutine in Running.ToArray())
            {
                if (ReferenceEquals(coroutine._owner, owner))
                {
                    coroutine.Stop();
                }
            }
        }

        // The coroutine step of a frame (endOfFrame: the WaitForEndOfFrame step).
        internal static void Tick(bool endOfFrame)
        {
            foreach (var coroutine in Running.ToArray())
            {
                if (coroutine._done)
                {
                    continue;
                }
                if (coroutine._owner.Destroyed)
                {
                    coroutine.Stop();
                }
                else if (endOfFrame ? coroutine._wait == Wait.EndOfFrame : coroutine.IsDue())
                {
                    coroutine.Step();
                }
            }
        }

        internal void Stop()
        {
            _done = true;
            Running.Remove(this);
        }

        private bool IsDue()
        {
            switch (_wait)
            {
                case Wait.NextFrame: return Time.frameCount > _frame;
                case Wait.Seconds: return Time.Now + 1e-6 >= _due;
                case Wait.Nested: return _nested._completed;
                default: return false;
            }
        }

        private void Step()
        {
            while (!_done)
            {
                bool more;
                try
                {
                    more = _routine.MoveNext();
                }
                catch (Exception e)
                {
                    Player.Report(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    Complete();
                    return;
                }
                var yielded = _routine.Current;
                _frame = Time.frameCount;
                if (yielded is IEnumerator)
                {
                    yielded = Start(_owner, (IEnumerator)yielded);
                }
                var nested = yielded as Coroutine;
                if (nested != null)
                {
                    if (nested._completed)
                    {
                        continue;
                    }
                    _nested = nested;
                    _wait = Wait.Nested;
                    return;
                }
                var seconds = yielded as WaitForSeconds;
                if (seconds != null)
                {
                    _due = Time.Now + seconds.Seconds;
                    _wait = Wait.Seconds;
                    return;
                }
                // Any other yielded value, such as null, WaitForFixedUpdate or an AsyncOperation,
                // resumes on the next frame in this stub, unlike Unity, which waits for the next
                // physics step or until the operation is done.
                _wait = yielded is WaitForEndOfFrame ? Wait.EndOfFrame : Wait.NextFrame;
                return;
            }
        }

        // A coroutine waiting for this one resumes at once.
        private void Complete()
        {
            _completed = true;
            Stop();
            foreach (var waiting in Running.ToArray())
            {
                if (!waiting._done && waiting._wait == Wait.Nested && waiting._nested == this)
                {
                    waiting.Step();
                }
            }
        }
    }
}
