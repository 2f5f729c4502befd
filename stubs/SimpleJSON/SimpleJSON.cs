// Stand-in for the SimpleJSON node library (no registry serves it): a small working replacement
// written from its callers in src/. Parsing is handed on to Newtonsoft.Json; the nodes keep
// SimpleJSON's rules: a missing key reads as a node that equals null (Value "", AsInt 0), and
// assigning under it creates the path.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) { return JSONNode.Parse(text); }
    }

    public class JSONNode
    {
        public virtual JSONNode this[string key] { get { return new JSONLazyCreator(this, key); } set { } }
        public virtual JSONNode this[int index] { get { return new JSONLazyCreator(this, null); } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual IEnumerable<string> Keys { get { return Enumerable.Empty<string>(); } }

        public int AsInt
        {
            get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }
        public float AsFloat
        {
            get { return (float)AsDouble; }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }
        public double AsDouble
        {
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }
        public bool AsBool
        {
            get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
            set { Value = value ? "true" : "false"; }
        }

        /// <summary>
        /// Gives the bare Value, so a class or array turns into an empty string; SimpleJSON's
        /// ToString writes the node out as JSON text, with a string value in quotes.
        /// </summary>
        public override string ToString() { return Value; }

        public static implicit operator JSONNode(string s) { return new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && a is JSONLazyCreator) return true;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        /// <summary>
        /// No node overrides this, so Equals(null) on a missing-key node is false though == null is
        /// true; SimpleJSON's JSONLazyCreator overrides Equals to give true for null.
        /// </summary>
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static JSONNode Parse(string text) { return From(JToken.Parse(text)); }

        private static JSONNode From(JToken token)
        {
            var obj = token as JObject;
            if (obj != null)
            {
                var node = new JSONClass();
                foreach (var p in obj.Properties()) node[p.Name] = From(p.Value);
                return node;
            }
            var arr = token as JArray;
            if (arr != null)
            {
                var node = new JSONArray();
                foreach (var item in arr) node.Add(From(item));
                return node;
            }
            var val = (JValue)token;
            if (val.Value == null) return new JSONData("");
            if (val.Value is bool) return new JSONData((bool)val.Value ? "true" : "false");
            return new JSONData(string.Format(CultureInfo.InvariantCulture, "{0}", val.Value));
        }
    }

    public class JSONClass : JSONNode
    {
        private readonly Dictionary<string, JSONNode> _dict = new Dictionary<string, JSONNode>();
        private readonly List<string> _order = new List<string>();

        public override JSONNode this[string key]
        {
            get { JSONNode n; return _dict.TryGetValue(key, out n) ? n : new JSONLazyCreator(this, key); }
            set
            {
                if (!_dict.ContainsKey(key)) _order.Add(key);
                _dict[key] = value;
            }
        }
        public override JSONNode this[int index]
        {
            get { return index < 0 || index >= _order.Count ? null : _dict[_order[index]]; }
            // An index outside the keys throws here; SimpleJSON's setter ignores it and changes
            // nothing.
            set { _dict[_order[index]] = value; }
        }
        public override int Count { get { return _order.Count; } }
        public override IEnumerable<string> Keys { get { return _order.ToList(); } }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> _list = new List<JSONNode>();

        public void Add(JSONNode item) { _list.Add(item); }
        public override JSONNode this[int index]
        {
            get { return index < 0 || index >= _list.Count ? new JSONLazyCreator(this, null) : _list[index]; }
            set { if (index < 0 || index >= _list.Count) _list.Add(value); else _list[index] = value; }
        }
        public override JSONNode this[string key] { get { return new JSONLazyCreator(this, null); } set { _list.Add(value); } }
        public override int Count { get { return _list.Count; } }
    }

    public class JSONData : JSONNode
    {
        private string _value;
        public JSONData(string value) { _value = value; }
        public override string Value { get { return _value; } set { _value = value; } }
    }

    /// <summary>
    /// What a missing key reads as: equal to null, and made real in its parent on assignment.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode _parent;
        private readonly string _key;

        public JSONLazyCreator(JSONNode parent, string key) { _parent = parent; _key = key; }

        private T Set<T>(T node) where T : JSONNode
        {
            if (_key == null) _parent[-1] = node;
            else _parent[_key] = node;
            return node;
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key); }
            set { var c = new JSONClass(); c[key] = value; Set(c); }
        }
        public override JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null); }
            set { var a = new JSONArray(); a.Add(value); Set(a); }
        }
        public override string Value { get { return ""; } set { Set(new JSONData(value)); } }
    }
}
