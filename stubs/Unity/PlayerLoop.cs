// Stand-in for Unity's player loop, driven by the host: each frame runs Start before a behaviour's first Update,
// Update on each enabled behaviour of an active object, then the coroutines.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<Behaviour> started = new HashSet<Behaviour>();

        // Empties the scene, as loading a new one does.
        public static void Reset()
        {
            GameObject.all.Clear();
            Resources.assets.Clear();
            coroutines.Clear();
            started.Clear();
            Time.timeScale = 1;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void RunFrame(float step)
        {
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            List<Behaviour> behaviours = new List<Behaviour>();
            foreach (GameObject obj in GameObject.all.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    behaviours.AddRange(obj.GetComponents<Behaviour>());
                }
            }
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    if (started.Add(behaviour))
                    {
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Tick();
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            Input.keysDown.Clear();
        }
    }
}
