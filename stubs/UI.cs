// Stand-in for UnityEngine.UI (not Unity itself): texts, images, buttons, toggles, sliders, scroll views; nothing is drawn.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour {
    public Color color = Color.white;

    public RectTransform rectTransform => (RectTransform)transform;
}

public class Text : Graphic {
    public string text = "";
}

public class Image : Graphic {
    public Sprite sprite;

    /// <summary>Placeholder sprites have no size, so the rect keeps its own.</summary>
    public void SetNativeSize() {
    }
}

public class Selectable : Behaviour {
    public bool interactable = true;

    /// <summary>The Image on the same object.</summary>
    public Image image { get => GetComponent<Image>(); set { } }
}

public class Button : Selectable {
    public class ButtonClickedEvent : UnityEvent {
    }

    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
}

public class Toggle : Selectable {
    public class ToggleEvent : UnityEvent<bool> {
    }

    [SerializeField] private bool m_IsOn;
    [SerializeField] private ToggleGroup m_Group;

    public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

    public ToggleGroup group {
        get => m_Group;
        set {
            m_Group = value;
            if (m_Group != null && m_IsOn && isActiveAndEnabled) {
                m_Group.NotifyToggleOn(this);
            }
        }
    }

    /// <summary>
    /// As in Unity: a change raises onValueChanged; in a group, turning one on turns the others off, and the
    /// last one on stays on (and reports true) unless the group allows switching off.
    /// </summary>
    public bool isOn {
        get => m_IsOn;
        set {
            if (m_IsOn == value) {
                return;
            }
            m_IsOn = value;
            if (m_Group != null && isActiveAndEnabled && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))) {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(m_IsOn);
        }
    }
}

/// <summary>Its toggles are the active ones whose group it is.</summary>
public class ToggleGroup : Behaviour {
    public bool allowSwitchOff;

    private Toggle[] Toggles => Engine.behaviours.OfType<Toggle>().Where(t => t.group == this && t.isActiveAndEnabled).ToArray();

    public bool AnyTogglesOn() => Toggles.Any(t => t.isOn);

    public void NotifyToggleOn(Toggle toggle) {
        foreach (Toggle t in Toggles) {
            if (t != toggle) {
                t.isOn = false;
            }
        }
    }
}

public class Slider : Selectable {
    [SerializeField] private float m_Value;

    public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
}

public class Scrollbar : Selectable {
    [SerializeField] private float m_Value;

    public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
}

public class ScrollRect : Behaviour {
    public enum MovementType { Unrestricted, Elastic, Clamped }

    public MovementType movementType = MovementType.Elastic;
    public Scrollbar horizontalScrollbar;
}
