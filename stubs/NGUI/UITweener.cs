// Stand-in for NGUI's UITweener: an enabled tween advances with deltaTime over its duration, then stops and runs
// its finished delegates.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor = 0f;
    private List<EventDelegate> onFinished = new List<EventDelegate>();

    public void AddOnFinished(EventDelegate del)
    {
        onFinished.Add(del);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    private void Update()
    {
        tweenFactor += Time.deltaTime / duration;
        if (tweenFactor < 1f)
        {
            return;
        }
        tweenFactor = 1f;
        enabled = false;
        foreach (EventDelegate del in onFinished.ToArray())
        {
            del.Execute();
        }
    }
}
