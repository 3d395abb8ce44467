/*
 * Plays sounds by name. The names music_main, env and game_draw_bgm count as music: each gets its
 * own looping AudioSource, made on first play and kept in a dictionary until ClearMusic stops and
 * destroys it. Every other name plays one-shot on a single shared source. The music switch mutes
 * and unmutes the kept sources rather than stopping them, and the effect switch only decides
 * whether new one-shots play. Both switches start from GameDataSave in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public enum AudioName
{
    ui_button_normal,
    ui_button_close,
    win,
    lose,
    env,
    music_main,
    game_draw_bgm,
    game_jack_bet,
}

/// <summary>
/// 声音：音乐循环播放并听从音乐开关，音效听从音效开关。开关初值来自存档。
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController instance;

    private bool musicOn;
    private bool effectOn;
    private AudioSource effectSource;
    private Dictionary<AudioName, AudioSource> musics = new Dictionary<AudioName, AudioSource>();

    public static AudioController GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        musicOn = GameDataSave.IsMusicOn;
        effectOn = GameDataSave.IsSFXOn;
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private static bool IsMusic(AudioName name)
    {
        return name == AudioName.music_main || name == AudioName.env || name == AudioName.game_draw_bgm;
    }

    private static AudioClip GetClip(AudioName name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name.ToString();
        return clip;
    }

    public void PlaySound(AudioName name, float volume = 1f)
    {
        if (IsMusic(name))
        {
            AudioSource source;
            if (!musics.TryGetValue(name, out source))
            {
                source = gameObject.AddComponent<AudioSource>();
                source.clip = GetClip(name);
                source.loop = true;
                musics[name] = source;
            }
            source.volume = volume;
            // A music started while music is off still plays, muted, so turning music on later
            // makes it heard from wherever it has reached.
            source.mute = !musicOn;
            source.Play();
        }
        else if (effectOn)
        {
            // With effects off the sound is dropped, not saved; turning effects on later does not
            // replay it.
            effectSource.PlayOneShot(GetClip(name), volume);
        }
    }

    public void ClearMusic(AudioName name)
    {
        AudioSource source;
        if (musics.TryGetValue(name, out source))
        {
            source.Stop();
            musics.Remove(name);
            Destroy(source);
        }
    }

    public void TurnOnMusic()
    {
        SetMusic(true);
    }

    public void TurnOffMusic()
    {
        SetMusic(false);
    }

    /// <summary>
    /// Changes only this session's switch; GameDataSave is not written here.
    /// </summary>
    private void SetMusic(bool on)
    {
        musicOn = on;
        foreach (AudioSource source in musics.Values)
        {
            source.mute = !on;
        }
        Debug.Log("audio: music " + (on ? "on" : "off"));
    }

    public void TurnOnEffect()
    {
        effectOn = true;
        Debug.Log("audio: effects on");
    }

    public void TurnOffEffect()
    {
        effectOn = false;
        Debug.Log("audio: effects off");
    }
}
