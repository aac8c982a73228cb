/*
 * Engine sound for the player car. Awake starts a looping clip at a random offset. Each frame,
 * Update maps LineCarControl.Revs onto a pitch between pitchMin and pitchMax, scales it, then adds
 * p, which LineCarControl raises toward its own pitch while accelerating. Chanage is a coroutine
 * that briefly lowers the volume.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;

public class LineCarAudio : MonoBehaviour
{
    public AudioClip m_AudioClip;
    LineCarControl lineCarControl;

    public AudioSource source;
    float pitch;
    public float p;

    public float pitchMultiplier = 1f;
    public float pitchMin = 1f;
    public float pitchMax = 2f;
    public float highPitchMultiplier = 0.25f;
    public float maxRolloffDistance = 500;
    public float dopplerLevel = 1;
    public bool useDoppler = true;

    private void Awake()
    {
        lineCarControl = GetComponent<LineCarControl>();

        // setup the simple audio source
        SetUpEngineAudioSource(m_AudioClip);
    }

    void Update()
    {
        // calculate the sound pitch based on the car revs
        pitch = LineCarControl.ULerp(pitchMin, pitchMax, lineCarControl.Revs);

        // clamp to max
        pitch = Mathf.Min(pitchMax, pitch);

        source.pitch = pitch * pitchMultiplier * highPitchMultiplier + p;

    }

    /// <summary>
    ///  sets up an audiosource
    /// </summary>
    void SetUpEngineAudioSource(AudioClip clip)
    {
        // init the engine
        source.clip = clip;
        source.volume = 1f;
        source.loop = true;

        // Starts playback at a random point within the clip.
        source.time = Random.Range(0f, clip.length);
        source.Play();
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0f;
        source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    public IEnumerator Chanage()
    {
        // Volume drops to 0.7 for 0.3 s, then returns to full.
        source.volume = 0.7f;
        yield return new WaitForSeconds(0.3f);
        source.volume = 1f;
    }
}
