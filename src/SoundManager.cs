/*
 * Plays sound through two AudioSources that Awake adds: one for looping background music, one for
 * one-shot effects. Effect clips are loaded once per path and then reused from the dictionary, so
 * PlaySFX loads a clip on its first use; Awake must run before any play call.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

    private AudioSource bgmSource;
    private AudioSource sfxSource;
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        sfxSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBGM(string path)
    {
        bgmSource.clip = Resources.Load<AudioClip>(path);
        bgmSource.loop = true;
        bgmSource.Play();
    }

    public void PreloadSFX(string path)
    {
        if (!clips.ContainsKey(path))
        {
            clips[path] = Resources.Load<AudioClip>(path);
        }
    }

    public void PlaySFX(string path)
    {
        PreloadSFX(path);
        sfxSource.PlayOneShot(clips[path]);
    }
}
