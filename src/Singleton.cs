using UnityEngine;

public class Singleton<T> where T : MonoBehaviour, new() {

    // The one live T, made on first use on its own GameObject.
    public static T Instance
    {
        get
        {
            T instance = Object.FindObjectOfType<T>();
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
