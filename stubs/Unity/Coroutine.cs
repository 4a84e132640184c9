// Stand-in for Unity's Coroutine: waits for the next frame (null), for WaitForSeconds in scaled time,
// or for a nested Coroutine to end.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        private IEnumerator routine;
        private int frame;
        private float wait;
        private Coroutine waitFor;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Resume()
        {
            frame = Time.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            WaitForSeconds seconds = routine.Current as WaitForSeconds;
            wait = seconds != null ? seconds.seconds : 0;
            waitFor = routine.Current as Coroutine;
        }

        internal void Tick()
        {
            if (done || frame == Time.frameCount || (waitFor != null && !waitFor.done))
            {
                return;
            }
            wait -= Time.deltaTime;
            if (wait <= 0)
            {
                Resume();
            }
        }
    }
}
