// Stand-in for Unity's Vector3.
namespace UnityEngine
{
    public struct Vector3
    {
        /// <summary>
        /// A writable field here; Unity's zero is a read-only property.
        /// </summary>
        public static Vector3 zero = new Vector3(0, 0, 0);
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
