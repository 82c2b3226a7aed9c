// Stand-in for Unity's player loop (not Unity itself): the object registry, messages, frames, copies, destruction, scene switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Host;
using UnityEngine.SceneManagement;

namespace UnityEngine;

internal enum Phase { Start, Update, Coroutines, LateUpdate, Gui, EndOfFrame, Idle }

internal static class Engine {
    internal sealed record Invocation(MonoBehaviour owner, string method, float due) {
        public bool done;
    }

    internal static readonly List<Transform> roots = new List<Transform>();
    internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<Invocation> invokes = new List<Invocation>();
    internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
    internal static int frame;
    internal static Phase phase = Phase.Idle;
    internal static string guiClick;
    internal static List<string> guiSeen = new List<string>();
    internal static List<string> guiLastFrame = new List<string>();

    private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>A parameterless instance method by name, private ones and base classes' included; cached per type.</summary>
    private static MethodInfo FindMethod(Type type, string name) {
        if (!methods.TryGetValue((type, name), out MethodInfo found)) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                found = Array.Find(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition);
            }
            methods[(type, name)] = found;
        }
        return found;
    }

    /// <summary>Calls the method if the script has it; a returned IEnumerator runs as a coroutine.</summary>
    internal static void Send(MonoBehaviour target, string name) {
        MethodInfo method = FindMethod(target.GetType(), name);
        object result = null;
        if (method != null) {
            Guard(() => result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null));
        }
        // Unity runs only some messages, such as Start, as coroutines; this stub runs any message
        // that returns an IEnumerator.
        if (result is IEnumerator routine && !target.m_Destroyed) {
            target.StartCoroutine(routine);
        }
    }

    /// <summary>As in Unity, an exception in game code is logged and the frame goes on.</summary>
    internal static void Guard(Action action) {
        try {
            action();
        } catch (Exception e) {
            Debug.LogException(e);
        }
    }

    internal static void Register(Component component) {
        if (component is Behaviour behaviour) {
            behaviours.Add(behaviour);
        }
    }

    internal static void Awake(MonoBehaviour behaviour) {
        if (!behaviour.m_Awoken && !behaviour.m_Destroyed) {
            behaviour.m_Awoken = true;
            Send(behaviour, "Awake");
        }
    }

    internal static void ActivationChanged(GameObject go, bool was) {
        bool now = go.activeInHierarchy;
        if (!was && now) {
            Activate(go);
        } else if (was && !now) {
            Deactivate(go);
        }
    }

    /// <summary>
    /// Unity would also send OnEnable to each script here, and OnDisable on deactivation; this stub
    /// sends only Awake.
    /// </summary>
    private static void Activate(GameObject go) {
        foreach (Component c in go.components.ToArray()) {
            if (!go.activeInHierarchy) {
                return;
            }
            if (c is MonoBehaviour behaviour) {
                Awake(behaviour);
            }
        }
        foreach (Transform child in go.transform.children.ToArray()) {
            if (child.gameObject.activeInHierarchy) {
                Activate(child.gameObject);
            }
        }
    }

    /// <summary>As in Unity, coroutines stop and animators drop their queued events.</summary>
    private static void Deactivate(GameObject go) {
        foreach (Component c in go.components) {
            (c as MonoBehaviour)?.StopAllCoroutines();
            (c as Animator)?.m_Queue.Clear();
        }
        foreach (Transform child in go.transform.children) {
            if (child.gameObject.m_Active) {
                Deactivate(child.gameObject);
            }
        }
    }

    /// <summary>Immediate: the object leaves its parent and it, its children and components equal null from now on.</summary>
    internal static void Destroy(Object obj) {
        if (obj is GameObject go && !go.m_Destroyed) {
            DestroyObject(go);
        } else if (obj is Component component && !(obj is Transform) && !component.m_Destroyed) {
            component.gameObject.components.Remove(component);
            Kill(component);
        }
    }

    private static void DestroyObject(GameObject go) {
        foreach (Transform child in go.transform.children.ToArray()) {
            DestroyObject(child.gameObject);
        }
        foreach (Component c in go.components.ToArray()) {
            Kill(c);
        }
        go.transform.Attach(null);
        roots.Remove(go.transform);
        go.m_Destroyed = true;
    }

    private static void Kill(Component component) {
        if (component is MonoBehaviour behaviour) {
            behaviour.StopAllCoroutines();
            behaviour.CancelInvoke();
            if (behaviour.m_Awoken) {
                Send(behaviour, "OnDestroy");
            }
        }
        component.m_Destroyed = true;
    }

    /// <summary>A dormant copy gets every serialized field, then goes under parent and wakes (Awake) if active.</summary>
    internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
        GameObject copy = CloneTree(source, map);
        copy.name = source.name + "(Clone)";
        foreach (KeyValuePair<Object, Object> pair in map) {
            if (pair.Key is Component from) {
                Serializer.CopyFields(from, (Component)pair.Value, map);
            }
        }
        Wake(copy);
        copy.transform.Attach(parent);
        if (copy.activeInHierarchy) {
            Activate(copy);
        }
        return copy;
    }

    private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
        var copy = new GameObject(source.name, true) { m_Active = source.m_Active };
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components) {
            if (!(c is Transform) && !c.m_Destroyed) {
                map[c] = copy.AddComponent(c.GetType());
            }
        }
        foreach (Transform child in source.transform.children) {
            CloneTree(child.gameObject, map).transform.Attach(copy.transform);
        }
        return copy;
    }

    private static void Wake(GameObject go) {
        go.m_Dormant = false;
        go.components.ForEach(Register);
        foreach (Transform child in go.transform.children) {
            Wake(child.gameObject);
        }
    }

    /// <summary>Destroys every root not kept by DontDestroyOnLoad; no scene holds anything else.</summary>
    internal static void LoadScene(string name) {
        // Unity's SceneManager.LoadScene completes in the next frame; this stub destroys the old
        // roots at once.
        foreach (Transform root in roots.ToArray()) {
            if (!root.gameObject.m_Kept) {
                DestroyObject(root.gameObject);
            }
        }
        SceneManager.Activate(name);
    }

    /// <summary>Start, Update, animators, tweens, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, scene loads.</summary>
    internal static void RunFrame() {
        frame++;
        Time.time = (float)(frame * (double)Player.FrameTime);
        behaviours.RemoveAll(b => b.m_Destroyed);

        phase = Phase.Start;
        for (int i = 0; i < behaviours.Count; i++) {
            if (behaviours[i] is MonoBehaviour b && b.m_Awoken && !b.m_Started && b.isActiveAndEnabled) {
                b.m_Started = true;
                Send(b, "Start");
            }
        }
        phase = Phase.Update;
        SendAll("Update");
        foreach (Behaviour b in behaviours.ToArray()) {
            if (b is Animator animator && animator.isActiveAndEnabled) {
                animator.Tick();
            }
        }
        DOTween.Tick(Time.deltaTime);

        phase = Phase.Coroutines;
        foreach (Invocation i in invokes.ToArray()) {
            if (!i.done && !i.owner.m_Destroyed && Time.time >= i.due - 1e-4f) {
                i.done = true;
                Send(i.owner, i.method);
            }
        }
        invokes.RemoveAll(i => i.done || i.owner.m_Destroyed);
        RunCoroutines();

        phase = Phase.LateUpdate;
        SendAll("LateUpdate");
        phase = Phase.Gui;
        guiSeen = new List<string>();
        // Unity calls OnGUI several times a frame, once per GUI event; this stub calls it once, so
        // each GUI.Button runs once per frame.
        SendAll("OnGUI");
        guiLastFrame = guiSeen;

        phase = Phase.EndOfFrame;
        RunCoroutines();
        foreach (AsyncOperation op in loads.ToArray()) {
            op.Tick();
        }
        loads.RemoveAll(op => op.isDone);
        phase = Phase.Idle;
    }

    private static void SendAll(string message) {
        foreach (Behaviour b in behaviours.ToArray()) {
            if (b is MonoBehaviour mb && mb.m_Started && mb.isActiveAndEnabled) {
                Send(mb, message);
            }
        }
    }

    private static void RunCoroutines() {
        foreach (Coroutine c in coroutines.ToArray()) {
            if (!c.m_Done && (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy)) {
                c.m_Done = true;
            } else if (!c.m_Done && c.Ready(phase)) {
                c.Advance();
            }
        }
        coroutines.RemoveAll(c => c.m_Done);
    }

    internal static void Reset() {
        foreach (Transform root in roots.ToArray()) {
            DestroyObject(root.gameObject);
        }
        roots.Clear();
        behaviours.Clear();
        coroutines.Clear();
        invokes.Clear();
        loads.Clear();
        DOTween.active.Clear();
        guiClick = null;
        guiSeen = new List<string>();
        guiLastFrame = new List<string>();
        frame = 0;
        Time.time = 0;
        phase = Phase.Idle;
        SceneManager.Activate("Main");
        Advertisements.Advertisement.Reset();
        Umeng.Analytics.Reset();
    }
}
