using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Calls each registered action once a second of game time, for as long as the game runs. It makes
/// its own object on first use and keeps it across scene loads.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public enum DataType
    {
        POWER,
    }

    private const float INTERVAL = 1f;

    private static TimerManager instance;

    private List<Action> onUpdates = new List<Action>();
    private float time;

    public static TimerManager Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made.
            if (instance == null) {
                GameObject obj = new GameObject("TimerManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    public void Init()
    {
        time = 0f;
    }

    public void AddOnUpdate(Action onUpdate)
    {
        onUpdates.Add(onUpdate);
    }

    public TimeSpan GetSpan(DateTime a, DateTime b)
    {
        return a - b;
    }

    private void Update()
    {
        time += Time.deltaTime;
        while (time >= INTERVAL) {
            time -= INTERVAL;

            // By index, so an action added during a tick is called too.
            for (int i = 0; i < onUpdates.Count; i++) {
                onUpdates[i]();
            }
        }
    }
}
