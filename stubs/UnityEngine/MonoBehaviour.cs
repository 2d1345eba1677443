// Stand-in for the engine's MonoBehaviour with its coroutines and Invoke, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool engineAwoken;
        [NonSerialized] internal bool engineEnabled;
        [NonSerialized] internal bool engineStarted;
        [NonSerialized] internal List<Routine> engineRoutines = new List<Routine>();

        /// <summary>
        /// Only this single Invoke form is offered, with no InvokeRepeating or CancelInvoke as in
        /// Unity.
        /// </summary>
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be engineStarted!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public sealed class Coroutine
    {
        [NonSerialized] internal readonly Routine routine;

        internal Coroutine(Routine routine) { this.routine = routine; }
    }

    /// <summary>
    /// In Unity, Coroutine, WaitForSeconds and WaitForEndOfFrame derive from YieldInstruction, but
    /// in this stub these three have no base class besides object.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    internal enum WaitKind { NextFrame, Seconds, EndOfFrame, Routine }

    internal sealed class Routine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal WaitKind kind;
        internal int readyFrame;
        internal double until;
        internal Routine other;
    }
}
