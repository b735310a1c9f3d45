// Stand-in for the Unity engine (MonoBehaviour, coroutines): not Unity's code, only what the game's scripts call.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Host.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;
        public WaitForSecondsRealtime(float time) { end = Host.time + time; }
        public override bool keepWaiting => Host.time < end;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        // What the routine waits for: null (next frame), WaitForEndOfFrame or a CustomYieldInstruction.
        internal object waitingFor;
        internal int lastStep;

        // Runs the routine up to its next wait; a wait that is already over does not hold it.
        internal void Step()
        {
            lastStep = Host.frame;
            while (true)
            {
                if (owner == null || !routine.MoveNext())
                {
                    Host.coroutines.Remove(this);
                    return;
                }
                waitingFor = routine.Current;
                if (!(waitingFor is CustomYieldInstruction wait) || wait.keepWaiting) return;
            }
        }
    }
}
