// Stand-in for the SimpleJSON library (namespace SimpleJSON): a small JSON tree with loose typed
// access. JSON.Parse reads text into JSONClass (object), JSONArray and JSONData (string, number,
// true/false, null) nodes. Reading a key or index that is not there gives a placeholder node that
// compares equal to null, reads as empty/0/false, and creates the key when something is stored
// into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>Kind of a leaf value.</summary>
    internal enum JSONValueKind { String, Number, Boolean, Null }

    /// <summary>Base of every node; the members answer loosely whatever the node is.</summary>
    public abstract class JSONNode : IEnumerable
    {
        // ---- tree access -------------------------------------------------------------------

        /// <summary>Child by key (objects). A missing key gives a placeholder equal to null.</summary>
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key); }
            set { }
        }

        /// <summary>Child by position (arrays, and objects in insertion order). Out of range gives a placeholder equal to null.</summary>
        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null); }
            set { }
        }

        /// <summary>Number of children (0 for a leaf).</summary>
        public virtual int Count { get { return 0; } }

        /// <summary>Appends a child (arrays) or adds it under a fresh key (objects).</summary>
        public virtual void Add(JSONNode item) { Add(null, item); }

        /// <summary>Sets a child under a key (objects); arrays append it.</summary>
        public virtual void Add(string key, JSONNode item) { }

        /// <summary>Removes and returns the child of that key, or null.</summary>
        public virtual JSONNode Remove(string key) { return null; }

        /// <summary>Removes and returns the child at that position, or null.</summary>
        public virtual JSONNode Remove(int index) { return null; }

        /// <summary>Removes and returns that child node, or null when it is not a child.</summary>
        public virtual JSONNode Remove(JSONNode node) { return null; }

        /// <summary>The children (values, for an object).</summary>
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        /// <summary>The keys of an object, in insertion order (none for other nodes).</summary>
        public virtual IEnumerable<string> Keys { get { yield break; } }

        /// <summary>foreach over a node gives its children as JSONNode.</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (JSONNode n in Childs) yield return n;
        }

        // ---- values ------------------------------------------------------------------------

        /// <summary>The text of a leaf (a string without quotes, a number or true/false as written); "" for others.</summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int AsInt
        {
            get { return JSONData.ToInt(Value); }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return (float)JSONData.ToDouble(Value); }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            get { return JSONData.ToDouble(Value); }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get { return JSONData.ToBool(Value); }
            set { Value = value ? "true" : "false"; }
        }

        /// <summary>The node as an array, or null when it is something else.</summary>
        public virtual JSONArray AsArray { get { return this as JSONArray; } }

        /// <summary>The node as an object, or null when it is something else.</summary>
        public virtual JSONClass AsObject { get { return this as JSONClass; } }

        /// <summary>True for a placeholder of a missing key/index and for a JSON null.</summary>
        internal virtual bool IsNullLike { get { return false; } }

        /// <summary>True for string, number, true/false and null nodes.</summary>
        internal virtual bool IsLeaf { get { return false; } }

        /// <summary>The node itself, or for a placeholder the node created in its place (if any).</summary>
        internal virtual JSONNode Resolved { get { return this; } }

        // ---- text --------------------------------------------------------------------------

        /// <summary>The node as JSON text: strings quoted and escaped, objects and arrays compact.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal abstract void WriteTo(StringBuilder sb);

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s ?? "")
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- conversions and equality --------------------------------------------------------

        /// <summary>A string becomes a string node (null stays null).</summary>
        public static implicit operator JSONNode(string s)
        {
            return s == null ? null : new JSONData(s);
        }

        /// <summary>
        /// A leaf gives its Value; an object or array gives its JSON text (so "reply: " + node reads
        /// well); null, a missing key and a JSON null give null.
        /// </summary>
        public static implicit operator string(JSONNode node)
        {
            if (node is null || node.IsNullLike) return null;
            JSONNode r = node.Resolved;
            return r.IsLeaf ? r.Value : r.ToString();
        }

        /// <summary>
        /// A missing key and a JSON null equal null; a leaf equals a string of the same text and a
        /// leaf of the same text; otherwise the same node only.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = a is null || a.IsNullLike;
            JSONNode bn = b as JSONNode;
            bool bNull = b is null || (bn is object && bn.IsNullLike);
            if (aNull || bNull) return aNull && bNull;
            JSONNode ra = a.Resolved;
            if (b is string s) return ra.IsLeaf && ra.Value == s;
            if (bn is object)
            {
                JSONNode rb = bn.Resolved;
                if (ReferenceEquals(ra, rb)) return true;
                return ra.IsLeaf && rb.IsLeaf && ra.Value == rb.Value;
            }
            return false;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>A leaf: string, number, true/false or null, kept as its text.</summary>
    public class JSONData : JSONNode
    {
        private string m_value;
        internal JSONValueKind Kind;

        public JSONData(string value)
        {
            m_value = value ?? "";
            Kind = JSONValueKind.String;
        }

        internal JSONData(string value, JSONValueKind kind)
        {
            m_value = value ?? "";
            Kind = kind;
        }

        public override string Value
        {
            get { return Kind == JSONValueKind.Null ? "" : m_value; }
            set { m_value = value ?? ""; Kind = JSONValueKind.String; }
        }

        public override int AsInt
        {
            get { return base.AsInt; }
            set { m_value = value.ToString(CultureInfo.InvariantCulture); Kind = JSONValueKind.Number; }
        }

        public override float AsFloat
        {
            get { return base.AsFloat; }
            set { m_value = value.ToString("R", CultureInfo.InvariantCulture); Kind = JSONValueKind.Number; }
        }

        public override double AsDouble
        {
            get { return base.AsDouble; }
            set { m_value = value.ToString("R", CultureInfo.InvariantCulture); Kind = JSONValueKind.Number; }
        }

        public override bool AsBool
        {
            get { return base.AsBool; }
            set { m_value = value ? "true" : "false"; Kind = JSONValueKind.Boolean; }
        }

        internal override bool IsNullLike { get { return Kind == JSONValueKind.Null; } }
        internal override bool IsLeaf { get { return true; } }

        internal override void WriteTo(StringBuilder sb)
        {
            switch (Kind)
            {
                case JSONValueKind.Null: sb.Append("null"); break;
                case JSONValueKind.Number:
                case JSONValueKind.Boolean: sb.Append(m_value); break;
                default: WriteString(sb, m_value); break;
            }
        }

        /// <summary>Integer of a text: "12" and "12.7" give 12; anything unreadable gives 0.</summary>
        internal static int ToInt(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            s = s.Trim();
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                && !double.IsNaN(d) && !double.IsInfinity(d))
            {
                if (d >= int.MaxValue) return int.MaxValue;
                if (d <= int.MinValue) return int.MinValue;
                return (int)d;
            }
            return 0;
        }

        /// <summary>Number of a text; anything unreadable gives 0.</summary>
        internal static double ToDouble(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        }

        /// <summary>"true"/"false" in any case; otherwise a non-zero number is true; anything else false.</summary>
        internal static bool ToBool(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            s = s.Trim();
            if (bool.TryParse(s, out bool b)) return b;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d != 0;
            return false;
        }
    }

    /// <summary>A JSON array.</summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_list.Count) return new JSONLazyCreator(this, null);
                return m_list[index];
            }
            set
            {
                if (value is null) value = new JSONData(null, JSONValueKind.Null);
                if (index < 0 || index >= m_list.Count) m_list.Add(value);
                else m_list[index] = value;
            }
        }

        /// <summary>An array has no keys: reading gives a placeholder equal to null, writing appends.</summary>
        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, null); }
            set { Add(value); }
        }

        public override int Count { get { return m_list.Count; } }

        public override void Add(string key, JSONNode item)
        {
            m_list.Add(item is null ? new JSONData(null, JSONValueKind.Null) : item);
        }

        public override JSONNode Remove(int index)
        {
            if (index < 0 || index >= m_list.Count) return null;
            JSONNode n = m_list[index];
            m_list.RemoveAt(index);
            return n;
        }

        public override JSONNode Remove(JSONNode node)
        {
            for (int i = 0; i < m_list.Count; i++)
                if (ReferenceEquals(m_list[i], node)) return Remove(i);
            return null;
        }

        public override IEnumerable<JSONNode> Childs
        {
            get { foreach (JSONNode n in m_list.ToArray()) yield return n; }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                m_list[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    /// <summary>A JSON object; keys keep their insertion order.</summary>
    public class JSONClass : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> m_items = new List<KeyValuePair<string, JSONNode>>();
        private readonly Dictionary<string, int> m_index = new Dictionary<string, int>();
        private int m_nextAutoKey;

        public override JSONNode this[string key]
        {
            get
            {
                if (key != null && m_index.TryGetValue(key, out int i)) return m_items[i].Value;
                return new JSONLazyCreator(this, key);
            }
            set { Add(key, value); }
        }

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_items.Count) return new JSONLazyCreator(this, null);
                return m_items[index].Value;
            }
            set
            {
                if (index < 0 || index >= m_items.Count) { Add(null, value); return; }
                if (value is null) value = new JSONData(null, JSONValueKind.Null);
                m_items[index] = new KeyValuePair<string, JSONNode>(m_items[index].Key, value);
            }
        }

        public override int Count { get { return m_items.Count; } }

        /// <summary>Sets the key (replacing its value in place); a null key gets a fresh unused key.</summary>
        public override void Add(string key, JSONNode item)
        {
            if (item is null) item = new JSONData(null, JSONValueKind.Null);
            if (key == null)
            {
                do { key = "_" + (m_nextAutoKey++).ToString(CultureInfo.InvariantCulture); }
                while (m_index.ContainsKey(key));
            }
            if (m_index.TryGetValue(key, out int i))
            {
                m_items[i] = new KeyValuePair<string, JSONNode>(key, item);
                return;
            }
            m_index[key] = m_items.Count;
            m_items.Add(new KeyValuePair<string, JSONNode>(key, item));
        }

        public override JSONNode Remove(string key)
        {
            if (key == null || !m_index.TryGetValue(key, out int i)) return null;
            return Remove(i);
        }

        public override JSONNode Remove(int index)
        {
            if (index < 0 || index >= m_items.Count) return null;
            JSONNode n = m_items[index].Value;
            m_items.RemoveAt(index);
            m_index.Clear();
            for (int i = 0; i < m_items.Count; i++) m_index[m_items[i].Key] = i;
            return n;
        }

        public override JSONNode Remove(JSONNode node)
        {
            for (int i = 0; i < m_items.Count; i++)
                if (ReferenceEquals(m_items[i].Value, node)) return Remove(i);
            return null;
        }

        public override IEnumerable<JSONNode> Childs
        {
            get { foreach (var kv in m_items.ToArray()) yield return kv.Value; }
        }

        public override IEnumerable<string> Keys
        {
            get { foreach (var kv in m_items.ToArray()) yield return kv.Key; }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, m_items[i].Key);
                sb.Append(':');
                m_items[i].Value.WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    /// <summary>
    /// What reading a missing key or index gives: equal to null, empty/0/false when read, no
    /// children. Storing into it (a value, a child, an item) creates the real node in the parent,
    /// under the key that was asked for (a missing index appends), and later uses of this
    /// placeholder go to that node.
    /// </summary>
    internal sealed class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode m_parent;
        private readonly string m_key;
        private JSONNode m_target;

        internal JSONLazyCreator(JSONNode parent, string key)
        {
            m_parent = parent;
            m_key = key;
        }

        internal override JSONNode Resolved { get { return m_target ?? this; } }
        internal override bool IsNullLike { get { return m_target is null || m_target.IsNullLike; } }
        internal override bool IsLeaf { get { return m_target is object && m_target.IsLeaf; } }

        /// <summary>Puts the node into the parent (creating the parent too when it is a placeholder).</summary>
        private T Create<T>(T node) where T : JSONNode
        {
            m_target = node;
            JSONNode parent = m_parent is JSONLazyCreator lazy ? lazy.Container() : m_parent;
            if (parent is JSONArray || m_key == null) parent.Add(node);
            else parent.Add(m_key, node);
            return node;
        }

        /// <summary>The node this placeholder stands for, as something children can be added to.</summary>
        private JSONNode Container()
        {
            if (m_target is object) return m_target;
            return Create(new JSONClass());
        }

        public override JSONNode this[string key]
        {
            get { return m_target is object ? m_target[key] : new JSONLazyCreator(this, key); }
            set
            {
                if (m_target is null) Create(new JSONClass());
                m_target[key] = value;
            }
        }

        public override JSONNode this[int index]
        {
            get { return m_target is object ? m_target[index] : new JSONLazyCreator(this, null); }
            set
            {
                if (m_target is null) Create(new JSONArray());
                m_target[index] = value;
            }
        }

        public override int Count { get { return m_target is object ? m_target.Count : 0; } }

        public override void Add(JSONNode item)
        {
            if (m_target is null) Create(new JSONArray());
            m_target.Add(item);
        }

        public override void Add(string key, JSONNode item)
        {
            if (m_target is null) Create(new JSONClass());
            m_target.Add(key, item);
        }

        public override JSONNode Remove(string key) { return m_target?.Remove(key); }
        public override JSONNode Remove(int index) { return m_target?.Remove(index); }
        public override JSONNode Remove(JSONNode node) { return m_target?.Remove(node); }

        public override IEnumerable<JSONNode> Childs
        {
            get { return m_target is object ? m_target.Childs : new JSONNode[0]; }
        }

        public override IEnumerable<string> Keys
        {
            get { return m_target is object ? m_target.Keys : new string[0]; }
        }

        public override string Value
        {
            get { return m_target is object ? m_target.Value : ""; }
            set
            {
                if (m_target is null) Create(new JSONData(value));
                else m_target.Value = value;
            }
        }

        public override int AsInt
        {
            get { return m_target is object ? m_target.AsInt : 0; }
            set
            {
                if (m_target is null) Create(new JSONData(null, JSONValueKind.Number));
                m_target.AsInt = value;
            }
        }

        public override float AsFloat
        {
            get { return m_target is object ? m_target.AsFloat : 0f; }
            set
            {
                if (m_target is null) Create(new JSONData(null, JSONValueKind.Number));
                m_target.AsFloat = value;
            }
        }

        public override double AsDouble
        {
            get { return m_target is object ? m_target.AsDouble : 0d; }
            set
            {
                if (m_target is null) Create(new JSONData(null, JSONValueKind.Number));
                m_target.AsDouble = value;
            }
        }

        public override bool AsBool
        {
            get { return m_target is object && m_target.AsBool; }
            set
            {
                if (m_target is null) Create(new JSONData(null, JSONValueKind.Boolean));
                m_target.AsBool = value;
            }
        }

        /// <summary>Reading AsArray of a missing key gives an empty array.</summary>
        public override JSONArray AsArray
        {
            get
            {
                if (m_target is object) return m_target.AsArray;
                return new JSONArray();
            }
        }

        /// <summary>Reading AsObject of a missing key gives an empty object.</summary>
        public override JSONClass AsObject
        {
            get
            {
                if (m_target is object) return m_target.AsObject;
                return new JSONClass();
            }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            if (m_target is object) m_target.WriteTo(sb);
            else sb.Append("null");
        }
    }

    /// <summary>Entry point: JSON text to a node tree.</summary>
    public static class JSON
    {
        /// <summary>
        /// Reads JSON text. It is lenient: a bare word (error, True) is read as a string leaf, a
        /// trailing comma is ignored, and nothing after the first value is read. Empty or null text
        /// gives null.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            if (text == null) return null;
            var p = new Parser(text);
            p.SkipSpace();
            if (p.AtEnd) return null;
            return p.ReadValue();
        }

        private sealed class Parser
        {
            private readonly string s;
            private int pos;

            public Parser(string text) { s = text; }

            public bool AtEnd { get { return pos >= s.Length; } }

            public void SkipSpace()
            {
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (char.IsWhiteSpace(c) || c == '\uFEFF') { pos++; continue; }
                    // Comments: // to end of line and /* ... */
                    if (c == '/' && pos + 1 < s.Length && s[pos + 1] == '/')
                    {
                        while (pos < s.Length && s[pos] != '\n') pos++;
                        continue;
                    }
                    if (c == '/' && pos + 1 < s.Length && s[pos + 1] == '*')
                    {
                        int end = s.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                        pos = end < 0 ? s.Length : end + 2;
                        continue;
                    }
                    break;
                }
            }

            public JSONNode ReadValue()
            {
                SkipSpace();
                if (AtEnd) throw Error("unexpected end of text");
                char c = s[pos];
                if (c == '{') return ReadObject();
                if (c == '[') return ReadArray();
                if (c == '"' || c == '\'') return new JSONData(ReadString(), JSONValueKind.String);
                return ReadBare();
            }

            private JSONClass ReadObject()
            {
                var obj = new JSONClass();
                pos++; // {
                while (true)
                {
                    SkipSpace();
                    if (AtEnd) throw Error("unterminated object");
                    char c = s[pos];
                    if (c == '}') { pos++; return obj; }
                    if (c == ',') { pos++; continue; }
                    string key = (c == '"' || c == '\'') ? ReadString() : ReadWord();
                    SkipSpace();
                    if (AtEnd || s[pos] != ':') throw Error("expected ':' after key \"" + key + "\"");
                    pos++;
                    obj.Add(key, ReadValue());
                    SkipSpace();
                    if (AtEnd) throw Error("unterminated object");
                    if (s[pos] == ',') pos++;
                    else if (s[pos] != '}') throw Error("expected ',' or '}'");
                }
            }

            private JSONArray ReadArray()
            {
                var arr = new JSONArray();
                pos++; // [
                while (true)
                {
                    SkipSpace();
                    if (AtEnd) throw Error("unterminated array");
                    char c = s[pos];
                    if (c == ']') { pos++; return arr; }
                    if (c == ',') { pos++; continue; }
                    arr.Add(ReadValue());
                    SkipSpace();
                    if (AtEnd) throw Error("unterminated array");
                    if (s[pos] == ',') pos++;
                    else if (s[pos] != ']') throw Error("expected ',' or ']'");
                }
            }

            private string ReadString()
            {
                char quote = s[pos++];
                var sb = new StringBuilder();
                while (true)
                {
                    if (AtEnd) throw Error("unterminated string");
                    char c = s[pos++];
                    if (c == quote) return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (AtEnd) throw Error("unterminated string");
                    char e = s[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (pos + 4 <= s.Length && int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                            {
                                sb.Append((char)code);
                                pos += 4;
                            }
                            else sb.Append('u');
                            break;
                        default: sb.Append(e); break; // \" \\ \/ and anything else as itself
                    }
                }
            }

            /// <summary>Text up to the next delimiter, for unquoted keys and bare values.</summary>
            private string ReadWord()
            {
                int start = pos;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c == ',' || c == ':' || c == '}' || c == ']' || c == '{' || c == '[' || c == '"') break;
                    if (c == '\n' || c == '\r') break;
                    pos++;
                }
                return s.Substring(start, pos - start).Trim();
            }

            private JSONData ReadBare()
            {
                string word = ReadWord();
                if (word.Length == 0) throw Error("unexpected character '" + s[pos] + "'");
                if (word == "null") return new JSONData(null, JSONValueKind.Null);
                if (word == "true" || word == "false") return new JSONData(word, JSONValueKind.Boolean);
                char first = word[0];
                if ((char.IsDigit(first) || first == '-' || first == '+' || first == '.')
                    && double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                    && !double.IsNaN(d) && !double.IsInfinity(d))
                    return new JSONData(word, JSONValueKind.Number);
                return new JSONData(word, JSONValueKind.String);
            }

            private FormatException Error(string what)
            {
                return new FormatException("JSON parse error at " + pos + ": " + what);
            }
        }
    }
}
