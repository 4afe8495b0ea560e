/*
 * Creates a GameObject with an AudioSource on first use, and plays clips loaded by id name from
 * the Resources Sounds folder. SoundType.New clips overlap as one-shots on that first source.
 * Every other sound gets its own AudioSource, kept per id, so replaying an id restarts it instead
 * of layering.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on an audio object that it makes when first asked.
/// </summary>
public static class SoundManager
{
    private static GameObject _audio;
    private static AudioSource _oneShots;
    private static readonly Dictionary<SoundID, AudioSource> Sources = new Dictionary<SoundID, AudioSource>();

    private static AudioSource OneShots
    {
        get
        {
            // Unity's == null is also true once the object has been destroyed, for example by a
            // scene load; the per-id sources went with it, so the map is cleared and rebuilt.
            if (_audio == null)
            {
                _audio = new GameObject("SoundManager");
                _oneShots = _audio.AddComponent<AudioSource>();
                Sources.Clear();
            }
            return _oneShots;
        }
    }

    public static void PlaySound(SoundID id, SoundType type = SoundType.Single)
    {
        if (id == SoundID.None)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + id);
        if (type == SoundType.New)
        {
            OneShots.PlayOneShot(clip);
            return;
        }
        AudioSource source;
        // The null test also catches a source that was destroyed after it was stored.
        if (!Sources.TryGetValue(id, out source) || source == null)
        {
            source = OneShots.gameObject.AddComponent<AudioSource>();
            Sources[id] = source;
        }
        source.clip = clip;
        source.Play();
    }

    public static void PlaySound(AudioClip clip)
    {
        if (clip != null)
        {
            OneShots.PlayOneShot(clip);
        }
    }
}
