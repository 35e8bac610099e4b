using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads clips by name from a bundle under LorviVioManager.StreamingPath (the shared game
/// sounds in Audio/Common unless a bundle is named) and plays them through the app's audio manager.
/// </summary>
public class AudioManager
{
    /// <summary>
    /// 通用音效资源包
    /// </summary>
    public const string CommonAudioBundle = "Audio/Common";

    private static AudioManager instance;
    public static AudioManager Instance => instance ?? (instance = new AudioManager());

    private readonly List<AudioSource> tempSources = new List<AudioSource>();

    private static Com.Mimedor.Unity.Audio.AudioManager Player => Com.Mimedor.Unity.Audio.AudioManager.S;

    private AudioClip LoadClip(string audioName, string abPath)
    {
        AssetBundle bundle = BundleManager.Instance.GetBundle(string.IsNullOrEmpty(abPath) ? CommonAudioBundle : abPath);
        AudioClip clip = bundle ? bundle.LoadAsset<AudioClip>(audioName) : null;
        if (!clip) LogUtils.LogError($"找不到音频: {abPath}/{audioName}", false);
        return clip;
    }

    /// <summary>
    /// Plays a sound effect. playTime above 0 stops the sound after that many seconds. Returns the playing
    /// source.
    /// </summary>
    public AudioSource PlayTempSound(string audioName, string abPath = null, bool loop = false, float pitch = 1f, float playTime = 0f)
    {
        AudioClip clip = LoadClip(audioName, abPath);
        if (!clip) return null;
        AudioSource source = loop ? Player.PlayClipLoop(clip, 1f, pitch) : Player.PlayClipOneShot(clip, 1f, pitch);
        tempSources.RemoveAll(s => !s);
        tempSources.Add(source);
        if (playTime > 0)
            UIUtils.DelayExecuteAction(playTime, () => { if (source) Player.StopAudioClip(source); });
        return source;
    }

    /// <summary>
    /// Plays the background music, looping.
    /// </summary>
    public void PlayMusic(string audioName, string abPath)
    {
        AudioClip clip = LoadClip(audioName, abPath);
        if (clip) Player.PlayBgm(clip);
    }

    public void StopMusic()
    {
        Player.StopBgm();
    }

    /// <summary>
    /// 清除所有临时音效
    /// </summary>
    public void ClearAllTempAudio()
    {
        foreach (AudioSource source in tempSources)
            if (source) Player.StopAudioClip(source);
        tempSources.Clear();
    }
}
