/*
 * Loads the named scene through Unity's Application.LoadLevel.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

    public void LoadLevel(string name)
    {
        Application.LoadLevel(name);
    }
}
