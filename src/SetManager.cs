/*
 * Stores the mute choice and applies it to the registered audio sources, after dropping destroyed
 * ones, and to SoundManager's music and effect sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetManager
{
    public static SetManager Instance = new SetManager();
    public List<AudioSource> audioList = new List<AudioSource>();

    public void SetMute(bool b)
    {
        PreviewLabs.PlayerPrefs.SetBool("Mute", b);
        audioList.RemoveAll(a => a == null);
        foreach (AudioSource a in audioList)
        {
            a.mute = b;
        }
        SoundManager.Instance.musicAudioCSource.mute = b;
        SoundManager.Instance.effectAudioSource.mute = b;
    }
}
