// Stand-in for UnityEngine.AudioSource and AudioClip (not Unity itself): nothing is heard; the last clip played is kept.
namespace UnityEngine;

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
    /// <summary>Not in Unity: the clip last given to PlayOneShot.</summary>
    public AudioClip lastPlayed { get; private set; }

    public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
}
