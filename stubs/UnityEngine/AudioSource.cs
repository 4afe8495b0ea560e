// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        private readonly List<AudioClip> _playLog = new List<AudioClip>();

        public AudioClip clip
        {
            set => _clip = value;
        }

        // Stand-in record: every clip this source was asked to play, in order.
        public IReadOnlyList<AudioClip> PlayLog => _playLog;

        public void Play()
        {
            _playLog.Add(_clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            _playLog.Add(clip);
        }
    }
}
