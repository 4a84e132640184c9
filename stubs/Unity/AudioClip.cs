// Stand-in for Unity's AudioClip: a blank placeholder that keeps its path as its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
