// Stand-in for UnityEngine's core objects (not Unity itself): Object, Component, Behaviour, plain assets, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object {
    internal bool m_Destroyed;
    private string m_Name = "";

    public virtual string name { get => m_Name; set => m_Name = value; }

    internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

    /// <summary>As in Unity, a destroyed object equals null.</summary>
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";

    /// <summary>
    /// Unity delays Destroy until after the current Update loop; this stub destroys at once, as
    /// DestroyImmediate would.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Destroy(obj);

    /// <summary>Keeps the root of the object across scene loads.</summary>
    public static void DontDestroyOnLoad(Object target) {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (!Dead(go)) {
            go.transform.root.gameObject.m_Kept = true;
        }
    }

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    /// <summary>Copies the object (or the component's object) with its children; returns the copy of original.</summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object {
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (Dead(source)) {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        var map = new Dictionary<Object, Object>();
        GameObject copy = Engine.Clone(source, parent, map);
        return (original is GameObject ? copy : map[original]) as T;
    }
}

public class Component : Object {
    internal GameObject m_GameObject;

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject.transform;
    public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
}

public class Behaviour : Component {
    public bool enabled = true;

    public bool isActiveAndEnabled => enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
}

public class ScriptableObject : Object {
}

public class Sprite : Object {
}

public class Material : Object {
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute {
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class HeaderAttribute : Attribute {
    public readonly string header;
    public HeaderAttribute(string header) => this.header = header;
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class SpaceAttribute : Attribute {
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute {
}
