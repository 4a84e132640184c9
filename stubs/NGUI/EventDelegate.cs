// Stand-in for NGUI's EventDelegate: calls a public method of a target by name, as a button or a finished tween does.
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    private MonoBehaviour target;
    private string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        target.GetType().GetMethod(methodName, System.Type.EmptyTypes).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
