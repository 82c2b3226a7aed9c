/*
 * A menu scene that calls Umeng.Analytics.Start with logging enabled when it loads, then draws
 * three buttons that each load a scene by name.
 */
using UnityEngine;

public class AnalyticsEntry : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.Start();
        Umeng.Analytics.SetLogEnabled(true);
    }

    /// <summary>
    /// OnGUI can run several times per frame, and GUI.Button returns true only on the event that
    /// completes a click.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 500, 100), "Dplus"))
        {
            Application.LoadLevel("Dplus");
        }
        
        if (GUI.Button(new Rect(150, 300, 500, 100), "Game"))
        {
            Application.LoadLevel("Game");
        }

        if (GUI.Button(new Rect(150, 500, 500, 100), "back"))
        {
            Application.LoadLevel("UmengDemo");
        }
    }
}
