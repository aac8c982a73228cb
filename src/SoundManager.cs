/*
 * Keeps one sound object alive across scene loads, owning a looping music source and an effects
 * source, and loads each clip by name from ResDir through ResManager.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource musicAudioCSource;
    public AudioSource effectAudioSource;
    public string ResDir = "Sounds/";

    void Awake()
    {
        // A later copy destroys its own object and returns, so Instance and its two sources stay
        // the first ones.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        musicAudioCSource = gameObject.AddComponent<AudioSource>();
        effectAudioSource = gameObject.AddComponent<AudioSource>();
    }

    AudioClip Load(string name)
    {
        return ResManager.Instance.LoadPrefab(ResDir + name) as AudioClip;
    }

    public void PlayAudio(string name)
    {
        effectAudioSource.PlayOneShot(Load(name));
    }

    public void PlayAudio(string name, Vector3 pos)
    {
        // PlayClipAtPoint plays through a source of its own, so the mute set on the two sources
        // here does not reach it.
        AudioSource.PlayClipAtPoint(Load(name), pos);
    }

    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = Load(name);
        musicAudioCSource.loop = true;
        musicAudioCSource.Play();
    }

    public void StopBGM()
    {
        musicAudioCSource.Stop();
    }
}
