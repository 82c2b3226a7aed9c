// Stand-in for UnityEngine.GameObject (not Unity itself): a named object holding components, active or not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool m_Active = true;
    internal bool m_Dormant;
    internal bool m_Kept;

    public Transform transform { get; }
    public GameObject gameObject => this;

    public GameObject(string name) : this(name, false) {
    }

    /// <summary>A dormant object (a prefab asset, or a copy being built) runs nothing and is in no scene.</summary>
    internal GameObject(string name, bool dormant) {
        this.name = name;
        m_Dormant = dormant;
        transform = new RectTransform { m_GameObject = this };
        components.Add(transform);
        if (!dormant) {
            Engine.roots.Add(transform);
        }
    }

    public bool activeSelf => m_Active;

    public bool activeInHierarchy {
        get {
            for (Transform t = transform; t != null; t = t.m_Parent) {
                GameObject go = t.m_GameObject;
                if (!go.m_Active || go.m_Dormant || go.m_Destroyed) {
                    return false;
                }
            }
            return true;
        }
    }

    public void SetActive(bool value) {
        if (m_Active != value && !m_Destroyed) {
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.ActivationChanged(this, was);
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>On an active object Awake runs at once; on an inactive one, when it first becomes active.</summary>
    public Component AddComponent(Type type) {
        if (typeof(Transform).IsAssignableFrom(type)) {
            return transform;
        }
        var component = (Component)Activator.CreateInstance(type, true);
        component.m_GameObject = this;
        components.Add(component);
        if (!m_Dormant) {
            Engine.Register(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) {
                Engine.Awake(behaviour);
            }
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
}
