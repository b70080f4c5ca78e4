// Stand-in for the Unity engine (UnityEngine): scripts, coroutines and the waits they yield.
// Plain C#, written from the scripts' calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs script coroutines for a host loop: StartCoroutine refuses inactive objects, registers
    /// the routine with its behaviour and the host, and runs it at once to its first yield. Advance
    /// walks nested enumerators on a stack, and Ready tells the host in which phase the recorded
    /// wait may resume.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enableCalled;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineHost.coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = this, method = methodName, due = Time.time + time }); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Other }
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Wait waiting;
        internal float resumeAt;
        internal object waitingOn;
        internal int frameStarted;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(Wait phase)
        {
            if (finished) return false;
            switch (waiting)
            {
                case Wait.Frame: return phase == Wait.Frame && frameStarted < EngineHost.frame;
                case Wait.Seconds: return phase == Wait.Frame && Time.time >= resumeAt - 1e-5f;
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.FixedUpdate: return phase == Wait.FixedUpdate && frameStarted < EngineHost.frame;
                default:
                    if (phase != Wait.Frame) return false;
                    if (waitingOn is Coroutine c) return c.finished;
                    if (waitingOn is AsyncOperation op) return op.isDone;
                    return true;
            }
        }

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineHost.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                frameStarted = EngineHost.frame;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y == null) waiting = Wait.Frame;
                else if (y is WaitForSeconds w) { waiting = Wait.Seconds; resumeAt = Time.time + w.seconds; }
                else if (y is WaitForEndOfFrame) waiting = Wait.EndOfFrame;
                else if (y is WaitForFixedUpdate) waiting = Wait.FixedUpdate;
                else { waiting = Wait.Other; waitingOn = y; }
                return;
            }
        }
    }
}
