// Stand-in for the device running the game (not Unity itself): frames, taps on buttons, toggles and GUI labels, the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Host;

public static class Player {
    public const float FrameTime = 1f / 30f;

    /// <summary>Destroys every object (kept ones too) and clears every queue; time 0, active scene "Main".</summary>
    public static void Reset() => Engine.Reset();

    public static void Frame(int count = 1) {
        for (int i = 0; i < count; i++) {
            Engine.RunFrame();
        }
    }

    public static void Wait(float seconds) => Frame((int)Math.Ceiling(seconds / (double)FrameTime - 1e-4));

    /// <summary>
    /// Presses the Button or Toggle (in a group: on; else flipped) of the first active object at path, or of its
    /// nearest parent with one, then runs a frame. With no object at path, clicks the GUI.Button of that
    /// label in the next frame's OnGUI, then runs a frame.
    /// </summary>
    public static void Click(string path) {
        if (Matches(path).Count == 0) {
            Engine.guiClick = path;
            Frame();
            if (Engine.guiClick != null) {
                Engine.guiClick = null;
                throw new InvalidOperationException("Nothing to click at '" + path + "': no object and no GUI button of that label.");
            }
            Frame();
            return;
        }
        Selectable target = null;
        for (Transform t = Active(path).transform; t != null && target == null; t = t.m_Parent) {
            target = (Selectable)t.GetComponent<Button>() ?? t.GetComponent<Toggle>();
        }
        if (target == null) {
            throw new InvalidOperationException("Nothing to click at '" + path + "': no Button or Toggle there.");
        } else if (!Clickable(target)) {
            throw new InvalidOperationException("Cannot click '" + path + "': " + Describe(target) + " is not interactable.");
        }
        Engine.Guard(() => {
            if (target is Toggle toggle) {
                toggle.isOn = toggle.group != null || !toggle.isOn;
            } else {
                ((Button)target).onClick.Invoke();
            }
        });
        Frame();
    }

    /// <summary>A pointer down to the handlers of the object at path (or of its nearest parent with some), then a frame.</summary>
    public static void Hold(string path) => Pointer<IPointerDownHandler>(path, h => h.OnPointerDown(new PointerEventData()));

    public static void Release(string path) => Pointer<IPointerUpHandler>(path, h => h.OnPointerUp(new PointerEventData()));

    /// <summary>
    /// In hierarchy order, a line per active Button "PATH (button)", Toggle "PATH (toggle on|off)", pointer-down
    /// handler "PATH (hold)", Text "PATH \"text\"", Slider "PATH = 0.50" and Image "PATH &lt;sprite|none&gt;";
    /// lines of what can be pressed start with "* ", the others with two spaces. Then "* [GUI] label" for
    /// each GUI button of the last frame. PATH is from the root, with "#n" for the n-th (from 0) of
    /// siblings sharing a name, n &gt; 0.
    /// </summary>
    public static string Show() {
        var lines = new StringBuilder();
        foreach (var (t, name) in Named(Engine.roots)) {
            Show(t, name, lines);
        }
        foreach (string label in Engine.guiLastFrame) {
            lines.Append("* [GUI] ").Append(label).Append('\n');
        }
        return lines.ToString();
    }

    /// <summary>The first active object at path (below any object; "Name#2" is the third of that name), else the first inactive one; null if none.</summary>
    public static GameObject Find(string path) {
        List<GameObject> found = Matches(path);
        return found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
    }

    private static List<GameObject> Matches(string path) {
        var found = new List<GameObject>();
        Search(Engine.roots, path.Trim('/').Split('/'), found);
        return found;
    }

    private static void Search(IList<Transform> level, string[] path, List<GameObject> found) {
        foreach (Transform t in Transform.Named(level, path[0])) {
            found.AddRange(Transform.Match(t, path, 1).Select(m => m.gameObject));
        }
        foreach (Transform t in level.ToArray()) {
            Search(t.children, path, found);
        }
    }

    private static GameObject Active(string path) {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy) {
            throw new InvalidOperationException("'" + path + "' is " + (go == null ? "not there." : "not active."));
        }
        return go;
    }

    private static void Pointer<T>(string path, Action<T> send) {
        T[] handlers = new T[0];
        for (Transform t = Active(path).transform; t != null && handlers.Length == 0; t = t.m_Parent) {
            handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
        }
        if (handlers.Length == 0) {
            throw new InvalidOperationException("Nothing at '" + path + "' takes a " + typeof(T).Name + ".");
        }
        Engine.Guard(() => Array.ForEach(handlers, send));
        Frame();
    }

    private static bool Clickable(Selectable s) => s.isActiveAndEnabled && s.interactable;

    private static string Describe(Selectable s) => s is Toggle toggle ? "(toggle " + (toggle.isOn ? "on" : "off") + ")" : "(button)";

    private static void Show(Transform t, string path, StringBuilder lines) {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy) {
            return;
        }
        foreach (Selectable s in go.GetComponents<Selectable>().Where(s => (s is Button || s is Toggle) && s.enabled)) {
            lines.Append(Clickable(s) ? "* " : "  ").Append(path).Append(' ').Append(Describe(s)).Append('\n');
        }
        if (go.GetComponents<IPointerDownHandler>().Any(h => !(h is Behaviour b) || b.enabled)) {
            lines.Append("* ").Append(path).Append(" (hold)\n");
        }
        foreach (Behaviour c in go.GetComponents<Behaviour>().Where(c => c.enabled)) {
            string shown = c is Text text ? "\"" + text.text.Replace("\n", "\\n") + "\""
                : c is Slider slider ? "= " + slider.value.ToString("0.00", CultureInfo.InvariantCulture)
                : c is Image image ? "<" + (image.sprite != null ? image.sprite.name : "none") + ">"
                : null;
            if (shown != null) {
                lines.Append("  ").Append(path).Append(' ').Append(shown).Append('\n');
            }
        }
        foreach (var (child, name) in Named(t.children)) {
            Show(child, path + "/" + name, lines);
        }
    }

    private static IEnumerable<(Transform, string)> Named(IList<Transform> level) {
        var seen = new Dictionary<string, int>();
        foreach (Transform t in level.ToArray()) {
            string name = t.gameObject.name;
            seen.TryGetValue(name, out int n);
            seen[name] = n + 1;
            yield return (t, n == 0 ? name : name + "#" + n);
        }
    }
}
