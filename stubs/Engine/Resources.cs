// Stand-in for the engine's resource loading. Prefabs and views are plain text files (*.prefab) under the game's
// Resources folder, copied beside the program; the format is described in the README. Art and sound are blank
// placeholders named by their path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject))
            {
                if (!prefabs.TryGetValue(path, out var asset))
                {
                    string file = Path.Combine(Root, path + ".prefab");
                    asset = File.Exists(file) ? Prefab.Build(new Prefab(path, File.ReadAllLines(file)), true) : null;
                    prefabs[path] = asset;
                }
                return asset;
            }
            if (type == typeof(TextAsset))
            {
                // Only .txt files are read, whereas the engine also loads text assets from other
                // extensions such as .json and .bytes.
                string file = Path.Combine(Root, path + ".txt");
                return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            // Unlike the engine, which returns null when no asset exists at the path, any other
            // type yields a new blank object named after the path.
            var blank = (Object)Activator.CreateInstance(type);
            blank.name = path;
            return blank;
        }
    }

    /// <summary>One prefab file: a tree of objects with their components and field values.</summary>
    internal class Prefab
    {
        internal class Node
        {
            public string name;
            public bool off;
            public int indent;
            public string[] components;
            public readonly List<(string field, string value)> values = new List<(string, string)>();
            public readonly List<Node> children = new List<Node>();
        }

        readonly Node root;
        readonly string path;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal Prefab(string path, string[] lines)
        {
            this.path = path;
            var stack = new Stack<Node>();
            foreach (var raw in lines)
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.Trim().StartsWith("#")) continue;
                int indent = line.Length - line.TrimStart().Length;
                while (stack.Count > 0 && stack.Peek().indent >= indent) stack.Pop();
                line = line.Trim();
                if (line.StartsWith("."))
                {
                    int eq = line.IndexOf('=');
                    stack.Peek().values.Add((line.Substring(1, eq - 1).Trim(), line.Substring(eq + 1).Trim()));
                    continue;
                }
                int colon = line.IndexOf(':');
                string head = colon < 0 ? line : line.Substring(0, colon);
                var node = new Node
                {
                    indent = indent,
                    off = head.Contains("(off)"),
                    name = head.Replace("(off)", "").Trim(),
                    components = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray()
                };
                if (stack.Count > 0) stack.Peek().children.Add(node);
                else if (root == null) root = node;
                else throw new FormatException(path + ": a second root object " + node.name);
                stack.Push(node);
            }
        }

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out var t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
                    ?? throw new TypeLoadException("no component type " + name);
            return t;
        }

        /// <summary>Builds the tree; a scene copy (asset false) is then put in the scene, not yet awake.</summary>
        internal static GameObject Build(Prefab p, bool asset)
        {
            var made = new List<(Node node, GameObject obj)>();
            var top = Make(p.root, null, made);
            foreach (var (node, obj) in made)
                foreach (var (field, value) in node.values) Set(p, obj, field, value);
            foreach (var (node, obj) in made) Placeholders(obj);
            top.prefab = p;
            if (!asset)
            {
                foreach (var t in top.transform.Walk()) t.gameObject.asset = false;
                Player.roots.Add(top.transform);
            }
            return top;
        }

        static GameObject Make(Node node, Transform parent, List<(Node, GameObject)> made)
        {
            var g = new GameObject(node.name, true, true) { active = !node.off };
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (var c in node.components)
                if (c != "RectTransform" && c != "Transform") g.AddComponent(TypeOf(c));
            made.Add((node, g));
            foreach (var child in node.children) Make(child, g.transform, made);
            return g;
        }

        static void Set(Prefab p, GameObject obj, string field, string value)
        {
            foreach (var c in obj.components)
            {
                // Unlike the engine's serializer, which stores only public fields and fields
                // marked SerializeField, this setter takes any instance field, private ones
                // included, and public writable properties as well.
                var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { f.SetValue(c, Value(p, obj, f.FieldType, value)); return; }
                var prop = c.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public);
                if (prop != null && prop.CanWrite) { prop.SetValue(c, Value(p, obj, prop.PropertyType, value)); return; }
            }
            throw new MissingFieldException(p.path + ": " + obj.name + " has no field " + field);
        }

        static object Value(Prefab p, GameObject obj, Type type, string v)
        {
            var ci = CultureInfo.InvariantCulture;
            float[] nums() => v.Split(',').Select(s => float.Parse(s, ci)).ToArray();
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.StartsWith("res:")) return Resources.Load(v.Substring(4), type);
                GameObject target = v.StartsWith("prefab:") ? Resources.Load<GameObject>(v.Substring(7)) : Find(p, obj, v);
                if (type == typeof(GameObject)) return target;
                return target.GetComponent(type) ?? throw new MissingMemberException(p.path + ": " + v + " has no " + type.Name);
            }
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(string)) return v.Trim('"');
            if (type == typeof(bool)) return bool.Parse(v);
            if (type == typeof(int)) return int.Parse(v, ci);
            if (type == typeof(float)) return float.Parse(v, ci);
            if (type == typeof(Vector2)) { var n = nums(); return new Vector2(n[0], n[1]); }
            if (type == typeof(Vector3)) { var n = nums(); return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0); }
            if (type == typeof(Color)) { var n = nums(); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1); }
            throw new NotSupportedException(p.path + ": no value of type " + type.Name);
        }

        static GameObject Find(Prefab p, GameObject from, string path)
        {
            Transform t = from.transform;
            if (path.StartsWith("/")) { while (t.parent != null) t = t.parent; path = path.Substring(1); }
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                t = part == "." ? t : part == ".." ? t.parent : t.children.FirstOrDefault(c => c.name == part);
            return t?.gameObject ?? throw new MissingMemberException(p.path + ": no object " + path + " from " + from.name);
        }

        /// <summary>Missing art: an engine-typed public field that no line links gets a blank child named after it.</summary>
        static void Placeholders(GameObject obj)
        {
            // Unlike the engine, which leaves an unassigned reference null, each such empty field
            // here gets a new blank child object named after the field.
            foreach (var c in obj.components.ToArray())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    bool engine = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Component).Assembly;
                    if (!engine || f.GetValue(c) != null) continue;
                    var child = new GameObject(f.Name, true, true);
                    child.transform.SetParent(obj.transform, false);
                    object value = f.FieldType == typeof(GameObject) ? child
                        : typeof(Transform).IsAssignableFrom(f.FieldType) ? child.transform
                        : child.AddComponent(f.FieldType);
                    f.SetValue(c, value);
                }
        }
    }
}
