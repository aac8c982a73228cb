// Stand-in for Unity's audio and materials: a source that plays prints one line naming its clip
// (the host's speaker); a material keeps the colours set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time, pitch = 1, minDistance = 1, maxDistance = 500, dopplerLevel = 1;
        public bool loop, mute, isPlaying;

        public void Play()
        {
            if (!enabled) return;
            isPlaying = true;
            if (!mute) Sound(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip c)
        {
            if (!mute) Sound(c);
        }

        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { Sound(c); }

        static void Sound(AudioClip c)
        {
            if (c) Debug.Log("sound: " + c.name);
        }
    }

    public class Material : Object
    {
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string property, Color color) { colors[property] = color; }
    }
}
