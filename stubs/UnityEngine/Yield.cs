// Stand-in for Unity's yield instructions and Coroutine (Unity engine), stepped by the EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unity resumes after the next FixedUpdate, but this stub's Coroutine.Ready has no case for
    /// this type and reports it ready at once.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal bool done;
        private object waitingFor;
        private float resumeAt;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            if (routine != null) stack.Push(routine);
        }

        /// <summary>True when the thing it waits for is over and it may run on.</summary>
        internal bool Ready()
        {
            if (waitingFor == null) return true;
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            Coroutine other = waitingFor as Coroutine;
            if (other != null) return other.done;
            CustomYieldInstruction custom = waitingFor as CustomYieldInstruction;
            if (custom != null) return !custom.keepWaiting;
            PropertyInfo isDone = waitingFor.GetType().GetProperty("isDone");
            if (isDone != null && isDone.PropertyType == typeof(bool)) return (bool)isDone.GetValue(waitingFor, null);
            return true;
        }

        internal void Step()
        {
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingFor = y;
                atEndOfFrame = y is WaitForEndOfFrame;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            Finish();
        }

        private void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
