/*
 * Builds its own persistent object with one AudioSource and plays clips by name. The button click
 * uses a fixed name and other sounds use the SoundType name.
 */
using System.Collections.Generic;
using UnityEngine;
using cargame;

/// <summary>
/// Plays clips from Resources/Sounds through one AudioSource that is kept across scene loads.
/// </summary>
public class SoundManager
{
    private const string SOUND_ROOT = "Sounds/";
    private const string BUTTON_DEFAULT = "Button";

    private AudioSource audioSource;
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public SoundManager()
    {
        GameObject obj = new GameObject("SoundManager");
        audioSource = obj.AddComponent<AudioSource>();
        Object.DontDestroyOnLoad(obj);
    }

    public void playButtonDefault()
    {
        Play(BUTTON_DEFAULT);
    }

    public void playSound(SoundType type)
    {
        Play(type.ToString());
    }

    private void Play(string name)
    {
        AudioClip clip;
        // Misses are cached too: a clip missing from Resources is looked up once and then skipped
        // without a sound.
        if (!clips.TryGetValue(name, out clip)) {
            clip = Resources.Load(SOUND_ROOT + name, typeof(AudioClip)) as AudioClip;
            clips.Add(name, clip);
        }
        if (clip != null) {
            // PlayOneShot lets several sounds overlap on the one source.
            audioSource.PlayOneShot(clip);
        }
    }
}
