// Stand-in for Unity: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < until; }
        }
    }

    /// <summary>
    /// Resumes in the coroutine pass after LateUpdate; nothing is rendered here, so that pass
    /// stands for Unity's end of frame after rendering.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Has no wait of its own here: a coroutine yielding it resumes in the next frame's coroutine
    /// pass after Update, not right after the next FixedUpdate as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeTime;
        int yieldFrame;
        bool endOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFramePhase)
        {
            if (finished)
            {
                return false;
            }
            if (endOfFrame)
            {
                return endOfFramePhase;
            }
            if (endOfFramePhase || Time.frameCount <= yieldFrame)
            {
                return false;
            }
            if (waitingOn is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            if (waitingOn is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)waitingOn).keepWaiting;
            }
            if (waitingOn is Coroutine)
            {
                return ((Coroutine)waitingOn).finished;
            }
            if (waitingOn is AsyncOperation)
            {
                return ((AsyncOperation)waitingOn).isDone;
            }
            return true;
        }

        // Runs the routine on to its next yield, as Unity does when it resumes a coroutine.
        internal void Advance()
        {
            endOfFrame = false;
            waitingOn = null;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                    Stop();
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                waitingOn = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    resumeTime = Time.time + ((WaitForSeconds)current).seconds;
                }
                endOfFrame = current is WaitForEndOfFrame;
                return;
            }
        }
    }
}
