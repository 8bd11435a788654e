/*
 * Plays sound effects and looping background music by clip name, gated by a mute flag stored in
 * PlayerPrefs under "Mute". Start collects the AudioSources, reads the flag, indexes the clips by
 * name and starts the music. ControllSound writes the flag from the toggle and reapplies it to
 * every source.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Either 1 (sound on) or 0 (muted), computed as 1 minus the stored "Mute" value, which reads
    /// as 0 when unset.
    /// </summary>
    private int volume;

    public Toggle soundSwitch0, soundSwitch1;

    public Image toggleBg;
    public string bgmName;

    /// <summary>
    /// A later clip with a duplicate name overwrites an earlier one, and an unknown name passed to
    /// Play or PlayBGM throws.
    /// </summary>
    Dictionary<string, AudioClip> audioClipDictionary = new Dictionary<string, AudioClip>();
    public AudioClip[] audioClips;

    /// <summary>
    /// Index 0 plays effects and index 1 the music, so the object needs at least two AudioSource
    /// components.
    /// </summary>
    AudioSource[] audioSources;
    public bool isGameScene;

    // Use this for initialization
    private void Start()
    {
        audioSources = GetComponents<AudioSource>();

        if (!isGameScene)
        {
            LoadPrefs();
        }
        else
        {
            volume = 1 - PlayerPrefs.GetInt("Mute");
        }

        foreach (AudioClip clip in audioClips)
        {
            audioClipDictionary[clip.name] = clip;
        }

        PlayBGM(bgmName);
    }

    public void Play(string clipName)
    {
        audioSources[0].clip = audioClipDictionary[clipName];
        // Multiplying keeps the current level when volume is 1, but at 0 the source stays silent
        // until ControllSound sets its volume again.
        audioSources[0].volume = audioSources[0].volume * volume;
        audioSources[0].Play();
    }

    public void PlayBGM(string clipName)
    {
        audioSources[1].clip = audioClipDictionary[clipName];
        audioSources[1].volume = audioSources[1].volume * volume;

        audioSources[1].loop = true;
        audioSources[1].Play();
    }

    public void ControllSound()
    {

        if (soundSwitch0.isOn == true)
        {   
            PlayerPrefs.SetInt("Mute",0);
            toggleBg.color = Color.green;
        }
        else
        {
            PlayerPrefs.SetInt("Mute", 1);
            toggleBg.color = Color.red;
        }
        volume = 1 - PlayerPrefs.GetInt("Mute");

        foreach (AudioSource aSource in audioSources)
        {
            // This replaces any earlier level with exactly 0 or 1.
            aSource.volume = volume;
        }
    }

    public void LoadPrefs()
    {
        volume = 1-PlayerPrefs.GetInt("Mute");

        // Sets the pair of toggles so exactly one is on, matching the stored flag.
        if (volume == 1)
        {
            soundSwitch1.isOn = false;
            soundSwitch0.isOn = true;
            toggleBg.color = Color.green;
        }
        else
        {
            soundSwitch0.isOn = false;
            soundSwitch1.isOn = true;
            toggleBg.color = Color.red;
        }
    }
}
