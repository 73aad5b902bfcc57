/*
 * Keeps one sound manager across scenes: the first instance becomes _soundManager and survives
 * scene loads, and later copies destroy themselves. Each configured sound gets its own AudioSource
 * on this object, with its clip, volume, pitch and loop copied in. Play and stop then find a sound
 * by name and drive its source. Awake starts the sound named BGM.
 */
using UnityEngine;

[System.Serializable]
public class Sound_IXBEDOR
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;

    [Range(0f, 1f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;

    public bool loop;
}

public class SoundManager_IXBEDOR : MonoBehaviour
{
    public Sound_IXBEDOR[] sounds_IXBEDOR;
    public static SoundManager_IXBEDOR _soundManager;

    void Awake()
    {
        if(_soundManager == null) _soundManager = this;
        else {
            Destroy(gameObject);
            // Destroy only takes effect at the end of the frame, so this return keeps a duplicate
            // from adding sources or restarting BGM.
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach(Sound_IXBEDOR s in sounds_IXBEDOR)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        play("BGM");
    }

    public void play(string name)
    {
        Debug.Log("11111111play" + name);
        Sound_IXBEDOR s = System.Array.Find(sounds_IXBEDOR, Sound => Sound.name == name);

        s.source.Play();
    }

    public void stop(string name)
    {
        Sound_IXBEDOR s = System.Array.Find(sounds_IXBEDOR, Sound => Sound.name == name);

        s.source.Stop();
    }

    public static void PlayBtn()
    {
    }
}
