// Stand-in for UnityEngine.AudioSource and AudioClip (not Unity itself): nothing is heard.
namespace UnityEngine;

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
    public void PlayOneShot(AudioClip clip) {
    }
}
