// Stand-in for SimpleJSON's JSONNode (not served here): a value read by key; a missing key reads as blank, and
// == against a string compares the value.
namespace SimpleJSON
{
    public class JSONNode
    {
        public string Value = string.Empty;

        public virtual JSONNode this[string key]
        {
            get { return new JSONNode(); }
            set { }
        }

        public int AsInt
        {
            get
            {
                int result;
                int.TryParse(Value, out result);
                return result;
            }
        }

        public static implicit operator JSONNode(string value)
        {
            return new JSONNode { Value = value };
        }

        public static bool operator ==(JSONNode node, object other)
        {
            if (other is string)
            {
                return !ReferenceEquals(node, null) && node.Value == (string)other;
            }
            return ReferenceEquals(node, other);
        }

        public static bool operator !=(JSONNode node, object other)
        {
            return !(node == other);
        }

        public override bool Equals(object other)
        {
            return this == other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
