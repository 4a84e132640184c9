// Stand-in for Unity's Quaternion: nothing is drawn here, so only the identity rotation is kept.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }
}
