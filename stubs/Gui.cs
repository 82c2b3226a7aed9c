// Stand-in for IMGUI's GUI.Button and the CanvasGroup (not Unity itself): labels the player can click; a group that does nothing.
namespace UnityEngine;

public static class GUI {
    /// <summary>True in the OnGUI call of the frame in which the player clicked this label.</summary>
    public static bool Button(Rect position, string text) {
        Engine.guiSeen.Add(text);
        if (Engine.guiClick != text) {
            return false;
        }
        Engine.guiClick = null;
        return true;
    }
}

public class CanvasGroup : Behaviour {
}
