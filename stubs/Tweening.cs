// Stand-in for DOTween (not DOTween itself): tweens and sequences that run over the player's frames (OutQuad easing).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public delegate void TweenCallback();

public static class DOTween {
    internal static readonly List<Tween> active = new List<Tween>();

    public static Sequence Sequence() {
        var sequence = new Sequence();
        active.Add(sequence);
        return sequence;
    }

    internal static void Tick(float deltaTime) {
        foreach (Tween tween in active.ToArray()) {
            Engine.Guard(() => {
                if (!tween.m_Killed && tween.Advance(deltaTime)) {
                    tween.Kill();
                }
            });
        }
    }
}

/// <summary>Tweens play on their own from the next frame, until done or killed.</summary>
public abstract class Tween {
    internal float m_Duration;
    internal bool m_Killed;
    private float m_Elapsed;

    public Tween Play() => this;

    /// <summary>
    /// The complete argument is ignored. DOTween's Kill(true) first sends the tween to its end
    /// values and fires its completion callbacks, while here the tween just stops where it is.
    /// </summary>
    public void Kill(bool complete = false) {
        if (!m_Killed) {
            m_Killed = true;
            DOTween.active.Remove(this);
        }
    }

    internal bool Advance(float deltaTime) {
        Goto(m_Elapsed += deltaTime);
        return m_Elapsed >= m_Duration;
    }

    internal abstract void Goto(float time);
}

public sealed class Tweener : Tween {
    private readonly UnityEngine.Object m_Target;
    private readonly Func<Action<float>> m_Setup;
    private Action<float> m_Apply;

    /// <summary>setup runs when the tween starts: it reads the start value and returns how to apply a progress.</summary>
    internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup) {
        m_Target = target;
        m_Duration = duration;
        m_Setup = setup;
        DOTween.active.Add(this);
    }

    internal override void Goto(float time) {
        if (m_Target) {
            m_Apply = m_Apply ?? m_Setup();
            float p = m_Duration > 0 ? Mathf.Clamp01(time / m_Duration) : 1;
            m_Apply(1 - (1 - p) * (1 - p));
        }
    }
}

public sealed class Sequence : Tween {
    private sealed class Item {
        public float at;
        public Tween tween;
        public TweenCallback callback;
        public bool done;
    }

    private readonly List<Item> m_Items = new List<Item>();
    private float m_LastStart;

    internal Sequence() {
    }

    public Sequence Append(Tween tween) {
        m_LastStart = m_Duration;
        return Add(m_Duration, tween);
    }

    public Sequence Join(Tween tween) => Add(m_LastStart, tween);

    public Sequence AppendInterval(float interval) {
        m_LastStart = m_Duration;
        m_Duration += interval;
        return this;
    }

    public Sequence AppendCallback(TweenCallback callback) {
        m_Items.Add(new Item { at = m_Duration, callback = callback });
        return this;
    }

    private Sequence Add(float at, Tween tween) {
        DOTween.active.Remove(tween);
        m_Items.Add(new Item { at = at, tween = tween });
        m_Duration = Math.Max(m_Duration, at + tween.m_Duration);
        return this;
    }

    internal override void Goto(float time) {
        foreach (Item item in m_Items.ToArray()) {
            if (item.done || time < item.at || m_Killed) {
                continue;
            }
            item.done = item.callback != null || time - item.at >= item.tween.m_Duration;
            if (item.callback != null) {
                item.callback();
            } else {
                item.tween.Goto(time - item.at);
            }
        }
    }
}

public static class ShortcutExtensions {
    public static Tweener DOFade(this Graphic target, float endValue, float duration) {
        return new Tweener(target, duration, () => {
            float from = target.color.a;
            return p => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * p);
        });
    }

    public static Tweener DOScale(this Transform target, float endValue, float duration) {
        return new Tweener(target, duration, () => {
            Vector3 from = target.localScale;
            return p => target.localScale = from + (Vector3.one * endValue - from) * p;
        });
    }

    /// <summary>
    /// The snapping argument is ignored here; in DOTween it rounds the moved value to whole
    /// numbers.
    /// </summary>
    public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
        return new Tweener(target, duration, () => {
            float from = target.localPosition.y;
            return p => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * p, target.localPosition.z);
        });
    }
}
