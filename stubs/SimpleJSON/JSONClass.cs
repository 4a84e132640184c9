// Stand-in for SimpleJSON's JSONClass: a JSON object, its values kept by key.
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private Dictionary<string, JSONNode> values = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                return values.TryGetValue(key, out node) ? node : new JSONNode();
            }
            set { values[key] = value; }
        }
    }
}
