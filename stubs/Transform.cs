// Stand-in for UnityEngine.Transform and RectTransform (not Unity itself): hierarchy, path lookup, position and scale, no rotation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Transform : Component {
    internal Transform m_Parent;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    /// <summary>Only stored: there is no rotation.</summary>
    public Vector3 forward = new Vector3(0, 0, 1);

    public Transform root => m_Parent == null ? this : m_Parent.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position {
        get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
        set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
    }

    public Vector3 TransformPoint(Vector3 point) {
        Vector3 p = localPosition + Vector3.Scale(localScale, point);
        return m_Parent == null ? p : m_Parent.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint(Vector3 point) {
        Vector3 p = (m_Parent == null ? point : m_Parent.InverseTransformPoint(point)) - localPosition;
        Vector3 s = localScale;
        return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
    }

    public void SetParent(Transform parent) => SetParent(parent, true);

    /// <summary>worldPositionStays keeps the position (not the scale).</summary>
    public void SetParent(Transform parent, bool worldPositionStays) {
        if (ReferenceEquals(parent, m_Parent)) {
            return;
        }
        bool was = gameObject.activeInHierarchy;
        Vector3 world = position;
        Attach(parent);
        if (worldPositionStays) {
            position = world;
        }
        Engine.ActivationChanged(gameObject, was);
    }

    public void SetAsLastSibling() {
        List<Transform> siblings = m_Parent != null ? m_Parent.children : Engine.roots;
        siblings.Remove(this);
        siblings.Add(this);
    }

    /// <summary>A child by name or by a path such as "a/b/c", inactive ones included.</summary>
    public Transform Find(string path) => Match(this, path.Split('/'), 0).FirstOrDefault();

    internal void Attach(Transform parent) {
        if (m_Parent != null) {
            m_Parent.children.Remove(this);
        } else {
            Engine.roots.Remove(this);
        }
        m_Parent = parent;
        if (parent != null) {
            parent.children.Add(this);
        } else if (!gameObject.m_Dormant && !gameObject.m_Destroyed) {
            Engine.roots.Add(this);
        }
    }

    internal static IEnumerable<Transform> Match(Transform from, string[] path, int index) {
        if (index == path.Length) {
            yield return from;
            yield break;
        }
        foreach (Transform child in Named(from.children, path[index])) {
            foreach (Transform found in Match(child, path, index + 1)) {
                yield return found;
            }
        }
    }

    /// <summary>The objects a path segment names: "Name" is every one of that name, "Name#2" the third.</summary>
    internal static IEnumerable<Transform> Named(IList<Transform> level, string segment) {
        string name = segment;
        int wanted = -1, hash = segment.LastIndexOf('#');
        // Unity's Transform.Find treats '#' as an ordinary name character. A child really named
        // "Item#2" is found there, but here that segment is read as the third child named "Item".
        if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out int n) && n >= 0) {
            name = segment.Substring(0, hash);
            wanted = n;
        }
        int seen = 0;
        foreach (Transform t in new List<Transform>(level)) {
            if (t.m_GameObject.name == name && (wanted < 0 || seen++ == wanted)) {
                yield return t;
            }
        }
    }
}

public class RectTransform : Transform {
    public Vector2 sizeDelta = new Vector2(100, 100);

    /// <summary>The local position's x and y (anchors are not modelled).</summary>
    public Vector2 anchoredPosition {
        get => new Vector2(localPosition.x, localPosition.y);
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }
}
