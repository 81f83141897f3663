// Stand-in for UnityEngine.Coroutine: a running coroutine. It waits a frame on yield null, the
// scaled seconds of a WaitForSeconds, or the end of a nested routine or coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitFor;
        float resumeAt;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Runs the routine on to its next wait, unless what it waits for is still pending.</summary>
        internal void Advance()
        {
            if (done) return;
            if (waitFor is WaitForSeconds && Time.time < resumeAt) return;
            if (waitFor is Coroutine && !((Coroutine)waitFor).done) return;
            if (waitFor == null && Time.frameCount < resumeFrame) return;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    more = false;
                    stack.Clear();
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                waitFor = y;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                if (y == null || !(y is YieldInstruction)) { waitFor = null; resumeFrame = Time.frameCount + 1; }
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
