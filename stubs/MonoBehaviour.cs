// Stand-in for UnityEngine.MonoBehaviour (not Unity itself): coroutines, Invoke, the yield instructions and AsyncOperation.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour {
    internal bool m_Awoken;
    internal bool m_Started;

    /// <summary>Runs the routine up to its first yield now, then on frames while the object stays active.</summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
        var coroutine = new Coroutine(this, routine);
        if (!gameObject.activeInHierarchy) {
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            coroutine.m_Done = true;
            return coroutine;
        }
        Engine.coroutines.Add(coroutine);
        coroutine.Advance();
        return coroutine;
    }

    public void StopAllCoroutines() => Engine.coroutines.ForEach(c => c.m_Done |= ReferenceEquals(c.m_Owner, this));

    public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time));

    public void CancelInvoke() => Engine.invokes.ForEach(i => i.done |= ReferenceEquals(i.owner, this));
}

public class YieldInstruction {
}

public sealed class WaitForEndOfFrame : YieldInstruction {
}

public sealed class WaitForSeconds : YieldInstruction {
    internal readonly float m_Seconds;
    public WaitForSeconds(float seconds) => m_Seconds = seconds;
}

public sealed class Coroutine : YieldInstruction {
    internal readonly MonoBehaviour m_Owner;
    private readonly IEnumerator m_Routine;
    internal bool m_Done;
    private object m_Wait;
    private int m_Frame;
    private Phase m_Phase;
    private float m_ResumeAt;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
        m_Owner = owner;
        m_Routine = routine;
    }

    internal void Advance() {
        bool more = false;
        Engine.Guard(() => more = m_Routine.MoveNext());
        if (!more) {
            m_Done = true;
            return;
        }
        m_Wait = m_Routine.Current;
        m_Frame = Engine.frame;
        m_Phase = Engine.phase;
        m_ResumeAt = Time.time + (m_Wait is WaitForSeconds w ? w.m_Seconds : 0);
    }

    /// <summary>WaitForEndOfFrame resumes at this frame's end; null and WaitForSeconds after the Updates of a later frame.</summary>
    internal bool Ready(Phase phase) {
        if (m_Wait is WaitForEndOfFrame) {
            return phase == Phase.EndOfFrame && (Engine.frame > m_Frame || m_Phase < Phase.EndOfFrame);
        }
        return phase == Phase.Coroutines && Engine.frame > m_Frame && Time.time >= m_ResumeAt - 1e-4f;
    }
}

/// <summary>A scene load: progress 0.3, 0.6, 0.9 at the end of the next three frames, then the switch and isDone at the fourth.</summary>
public class AsyncOperation : YieldInstruction {
    private static readonly float[] Steps = { 0.3f, 0.6f, 0.9f };
    private readonly string m_Scene;
    private int m_Ticks;

    internal AsyncOperation(string scene) => m_Scene = scene;

    public float progress { get; private set; }
    public bool isDone { get; private set; }

    internal void Tick() {
        if (m_Ticks < Steps.Length) {
            progress = Steps[m_Ticks++];
            return;
        }
        Engine.LoadScene(m_Scene);
        progress = 1;
        isDone = true;
    }
}
