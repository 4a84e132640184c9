// Stand-in for Unity's SerializeField: marks a private field that scene loading sets.
namespace UnityEngine
{
    public class SerializeFieldAttribute : System.Attribute
    {
    }
}
