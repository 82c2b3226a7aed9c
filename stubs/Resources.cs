// Stand-in for UnityEngine.Resources (not Unity itself): tables from JSON, prefabs from the view format, blank art and sounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.Serialization;

namespace UnityEngine;

/// <summary>Loads from Resources beside the binaries; each asset once; no file gives null.</summary>
public static class Resources {
    private static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
    private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
    private static readonly string[] NotPlaceholders = { ".prefab", ".json", ".meta" };
    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() }
    };

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    /// <summary>A ScriptableObject from path.json, a GameObject (or its component) from path.prefab, else a placeholder file path.*.</summary>
    public static Object Load(string path, Type type) {
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
            GameObject prefab = Prefab(path);
            return type == typeof(GameObject) ? prefab : prefab?.GetComponent(type);
        }
        if (type == typeof(Object)) {
            // Unity's Resources.Load with the base Object type returns whatever asset sits at the
            // path, but this stub tries only a prefab and then a sprite placeholder.
            return (Object)Prefab(path) ?? Load(path, typeof(Sprite));
        }
        // Unity reads ScriptableObjects from serialized asset files, while this stub reads them
        // from a JSON file at the same path. Any other asset type becomes a blank instance with
        // only its name set, made whenever some file of that name exists; the file's contents are
        // never read.
        return Cached(type.FullName + ":" + path, () => typeof(ScriptableObject).IsAssignableFrom(type) ? Table(path, type) : Placeholder(path, type));
    }

    private static Object Cached(string key, Func<Object> load) {
        if (!cache.TryGetValue(key, out Object asset) && (asset = load()) != null) {
            cache[key] = asset;
        }
        return asset;
    }

    private static GameObject Prefab(string path) {
        string key = "prefab:" + path, file = Path.Combine(Root, path + ".prefab");
        if (cache.TryGetValue(key, out Object asset) || !File.Exists(file)) {
            return (GameObject)asset;
        }
        var parser = new PrefabParser(file);
        cache[key] = parser.root;
        parser.Resolve();
        return parser.root;
    }

    private static Object Table(string path, Type type) {
        string file = Path.Combine(Root, path + ".json");
        if (!File.Exists(file)) {
            return null;
        }
        var table = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, JsonOptions);
        table.name = Path.GetFileName(path);
        return table;
    }

    private static Object Placeholder(string path, Type type) {
        string dir = Path.GetDirectoryName(Path.Combine(Root, path)), name = Path.GetFileName(path);
        string file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal)
            .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && !NotPlaceholders.Contains(Path.GetExtension(f)));
        if (file == null) {
            return null;
        }
        // A request for an abstract type gives null here, as does one for a type with no public
        // parameterless constructor. Unity instead returns the stored asset, including one whose
        // type derives from the requested one.
        if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) {
            return null;
        }
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}

/// <summary>Reads the view format (see the guide) into a dormant prefab asset.</summary>
internal sealed class PrefabParser {
    public readonly GameObject root;
    private readonly string file;
    private readonly List<(Component component, string key, string value, int line)> pending = new List<(Component, string, string, int)>();

    public PrefabParser(string file) {
        this.file = file;
        var stack = new List<GameObject>();
        string[] lines = File.ReadAllLines(file);
        for (int n = 1; n <= lines.Length; n++) {
            string line = lines[n - 1].TrimEnd(), body = line.TrimStart(' ');
            if (body.Length == 0 || body.StartsWith("#")) {
                continue;
            }
            int indent = line.Length - body.Length, depth = indent / 2, colon = body.IndexOf(':');
            if (indent % 2 != 0 || depth > stack.Count || (depth == 0 && root != null) || body.StartsWith("\t")) {
                throw Error(n, "bad indent (two spaces a level, one root)");
            }
            var go = new GameObject((colon < 0 ? body : body.Substring(0, colon)).Trim(), true);
            if (depth == 0) {
                root = go;
            } else {
                go.transform.Attach(stack[depth - 1].transform);
            }
            stack.RemoveRange(depth, stack.Count - depth);
            stack.Add(go);
            foreach (string token in colon < 0 ? new string[0] : Split(body.Substring(colon + 1), true)) {
                AddComponent(go, token, n);
            }
        }
        if (root == null) {
            throw Error(0, "no object");
        }
    }

    private void AddComponent(GameObject go, string token, int line) {
        int open = token.IndexOf('(');
        if (open >= 0 && !token.EndsWith(")")) {
            throw Error(line, "unclosed '(' in " + token);
        }
        string typeName = open < 0 ? token : token.Substring(0, open);
        Type type = TypeFinder.Find(typeName) ?? throw Error(line, "no component type " + typeName);
        Component component = go.AddComponent(type);
        string[] args = open < 0 ? new string[0] : Split(token.Substring(open + 1, token.Length - open - 2), false).ToArray();
        if (component is Animator animator) {
            animator.m_Triggers = args;
            return;
        }
        foreach (string arg in args) {
            int eq = arg.IndexOf('=');
            if (eq <= 0) {
                throw Error(line, "expected field=value, got " + arg);
            }
            string value = arg.Substring(eq + 1);
            pending.Add((component, arg.Substring(0, eq), value.Length >= 2 && value[0] == '"' ? value.Trim('"') : value, line));
        }
    }

    /// <summary>Sets the fields once every object exists, so paths may point anywhere in the prefab.</summary>
    public void Resolve() {
        foreach (var (component, key, value, line) in pending) {
            try {
                Serializer.Set(component, key, value, root);
            } catch (Exception e) when (!e.Message.Contains(".prefab:")) {
                throw Error(line, e.Message);
            }
        }
    }

    private FormatException Error(int line, string message) => new FormatException(file + ":" + line + ": " + message);

    /// <summary>Splits on spaces outside quotes (and outside parentheses when asked).</summary>
    private static IEnumerable<string> Split(string text, bool keepParentheses) {
        var current = new StringBuilder();
        int depth = 0;
        bool quoted = false;
        foreach (char c in text + " ") {
            quoted ^= c == '"';
            if (!quoted && keepParentheses && (c == '(' || c == ')')) {
                depth += c == '(' ? 1 : -1;
            }
            if (c == ' ' && !quoted && depth == 0) {
                if (current.Length > 0) {
                    yield return current.ToString();
                }
                current.Clear();
            } else {
                current.Append(c);
            }
        }
    }
}

/// <summary>Serialized fields: public ones and [SerializeField] private ones, through the class hierarchy.</summary>
internal static class Serializer {
    private static IEnumerable<FieldInfo> Fields(Type type) {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != typeof(Object); t = t.BaseType) {
            foreach (FieldInfo f in t.GetFields(flags)) {
                if (!f.IsInitOnly && ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField)))) {
                    yield return f;
                }
            }
        }
    }

    private static bool Plain(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);

    private static Type ElementType(Type t) {
        return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
    }

    private static IList MakeList(Type type, Type element, List<object> items) {
        IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
        for (int i = 0; i < items.Count; i++) {
            if (type.IsArray) {
                list[i] = items[i];
            } else {
                list.Add(items[i]);
            }
        }
        return list;
    }

    /// <summary>Values, assets and arrays or lists of them; objects of the copied tree become their copies.</summary>
    internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
        foreach (FieldInfo f in Fields(from.GetType())) {
            object value = f.GetValue(from);
            Type element = ElementType(f.FieldType);
            if (Plain(f.FieldType)) {
                f.SetValue(to, Copy(value, map));
            } else if (element != null && Plain(element)) {
                f.SetValue(to, value == null ? null : MakeList(f.FieldType, element, ((IList)value).Cast<object>().Select(v => Copy(v, map)).ToList()));
            }
        }
    }

    private static object Copy(object value, Dictionary<Object, Object> map) {
        return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
    }

    /// <summary>Sets a serialized field (or else a public property) from its text in a prefab.</summary>
    internal static void Set(Component component, string key, string text, GameObject root) {
        FieldInfo field = Fields(component.GetType()).FirstOrDefault(f => f.Name == key
            || f.GetCustomAttributes<FormerlySerializedAsAttribute>().Any(a => a.oldName == key));
        // Unity's serialization never writes properties, but this prefab reader falls back to a
        // public writable property when no serialized field or former field name matches the key.
        PropertyInfo property = component.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
        if (field != null) {
            field.SetValue(component, Parse(text, field.FieldType, root));
        } else if (property != null && property.CanWrite) {
            property.SetValue(component, Parse(text, property.PropertyType, root));
        } else {
            throw new MissingFieldException(component.GetType().Name + " has no serialized field " + key);
        }
    }

    private static object Parse(string text, Type type, GameObject root) {
        Type element = ElementType(type);
        if (type == typeof(string)) {
            return text;
        } else if (element != null) {
            return MakeList(type, element, text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => Parse(s.Trim(), element, root)).ToList());
        } else if (type.IsEnum) {
            return Enum.Parse(type, text);
        } else if (type.IsPrimitive) {
            return type == typeof(bool) ? bool.Parse(text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        } else if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color)) {
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).Concat(new float[] { 0, 0, 0 }).ToArray();
            return type == typeof(Color) ? new Color(v[0], v[1], v[2], text.Count(c => c == ',') == 3 ? v[3] : 1)
                : type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        } else if (!typeof(Object).IsAssignableFrom(type)) {
            throw new NotSupportedException("cannot set a " + type.Name + " from a prefab");
        } else if (text == "null") {
            return null;
        } else if (text.StartsWith("@")) {
            return Resources.Load(text.Substring(1), type) ?? throw new FileNotFoundException("no " + type.Name + " asset " + text);
        }
        Transform target = text == "." ? root.transform : root.transform.Find(text.StartsWith("./") ? text.Substring(2) : text);
        object found = target == null ? null : type == typeof(GameObject) ? target.gameObject : target.GetComponent(type);
        return found ?? throw new ArgumentException("no " + type.Name + " at " + text + " in the prefab");
    }
}

/// <summary>Component types by simple or full name, across the loaded assemblies that can hold them.</summary>
internal static class TypeFinder {
    private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
    private static readonly Assembly Self = typeof(Component).Assembly;

    internal static Type Find(string name) {
        if (!types.TryGetValue(name, out Type type)) {
            type = Search(name);
            if (type == null) {
                var references = AppDomain.CurrentDomain.GetAssemblies().Where(Relevant).SelectMany(a => a.GetReferencedAssemblies());
                foreach (AssemblyName reference in references.ToList()) {
                    try {
                        Assembly.Load(reference);
                    } catch (Exception) {
                    }
                }
                type = Search(name);
            }
            if (type != null) {
                types[name] = type;
            }
        }
        return type;
    }

    private static bool Relevant(Assembly a) => a == Self || a.GetReferencedAssemblies().Any(r => r.Name == Self.GetName().Name);

    private static Type Search(string name) {
        Type[] candidates = AppDomain.CurrentDomain.GetAssemblies().Where(Relevant).SelectMany(a => {
            try {
                return a.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                return e.Types.Where(t => t != null).ToArray();
            }
        }).Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();
        return candidates.FirstOrDefault(t => t.FullName == name) ?? candidates.FirstOrDefault(t => t.Name == name);
    }
}
