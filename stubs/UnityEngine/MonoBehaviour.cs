// Stand-in for the Unity engine (a host, not rebuilt): MonoBehaviour with coroutines and Invoke timers, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every AsyncOperation in this stub starts out done, unlike Unity, where isDone stays
        /// false until the operation finishes.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal bool waitInEnd, done;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!Alive || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            World.coroutines.Add(co);
            World.Step(co);
            return co;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.timers.Add(new World.Timer { target = this, method = methodName, due = Time.time + time, rate = Math.Max(repeatRate, 0.0001f) });
        public void CancelInvoke() => World.timers.RemoveAll(t => t.target == (object)this);
    }
}
