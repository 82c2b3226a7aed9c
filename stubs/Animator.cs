// Stand-in for UnityEngine.Animator (not Unity itself): a trigger queues the animation events its prefab lists for it.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Behaviour {
    /// <summary>"Trigger=Event1,Event2" entries: the prefab's Animator(...) arguments.</summary>
    [SerializeField] internal string[] m_Triggers = new string[0];
    internal readonly Queue<(string method, int frame)> m_Queue = new Queue<(string, int)>();

    public void SetTrigger(string name) {
        foreach (string entry in m_Triggers) {
            if (entry.StartsWith(name + "=")) {
                foreach (string method in entry.Substring(name.Length + 1).Split(',')) {
                    m_Queue.Enqueue((method.Trim(), Engine.frame));
                }
            }
        }
    }

    /// <summary>One event a frame, from the frame after its trigger, called on every script of this object.</summary>
    internal void Tick() {
        if (m_Queue.Count > 0 && m_Queue.Peek().frame < Engine.frame) {
            string method = m_Queue.Dequeue().method;
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>()) {
                Engine.Send(behaviour, method);
            }
        }
    }
}
