// Stand-in for Unity's Resources: gives what the host registered for a path, and a blank placeholder
// (art or sound) otherwise.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // An asset is kept out of the scene: it gets no frames and Find does not see it.
        public static void Add(string path, GameObject asset)
        {
            assets[path] = asset;
            Unlist(asset.transform);
        }

        private static void Unlist(Transform transform)
        {
            GameObject.all.Remove(transform.gameObject);
            foreach (Transform child in transform.children)
            {
                Unlist(child);
            }
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            Object asset;
            if (assets.TryGetValue(path, out asset) && asset is T)
            {
                return (T)asset;
            }
            T placeholder = new T();
            placeholder.name = path;
            return placeholder;
        }
    }
}
