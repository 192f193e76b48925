// Stands in for the Unity engine (UnityEngine.dll): coroutines and the things they can wait for.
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
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        internal enum Phase { Update, Fixed, EndOfFrame }

        // Whether the routine may go on in this phase of the frame.
        internal bool Ready(Phase phase)
        {
            if (done)
                return false;
            if (wait is WaitForFixedUpdate)
                return phase == Phase.Fixed && PlayerLoopHost.frameCount > waitFrame;
            if (wait is WaitForEndOfFrame)
                return phase == Phase.EndOfFrame;
            if (phase != Phase.Update)
                return false;
            if (wait is WaitForSeconds)
                return Time.time >= waitUntil;
            if (wait is Coroutine)
                return ((Coroutine)wait).done;
            if (wait is WWW)
                return ((WWW)wait).isDone;
            if (wait is AsyncOperation)
                return ((AsyncOperation)wait).isDone;
            return PlayerLoopHost.frameCount > waitFrame;
        }

        // Runs the routine up to its next yield; a yielded IEnumerator runs nested, in place.
        internal void Advance()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is YieldInstruction))
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                wait = current;
                waitFrame = PlayerLoopHost.frameCount;
                if (current is WaitForSeconds)
                    waitUntil = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
            done = true;
        }
    }
}
