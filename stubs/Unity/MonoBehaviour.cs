// Stand-in for Unity's MonoBehaviour: a script component that runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // As in Unity, the coroutine runs at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }
    }
}
