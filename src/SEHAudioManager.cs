using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named clips (Resources "Audio/name"): one background music channel, and sounds on
/// sources from the AudioPoolManager, given back to the pool when they end. Where the racing game's
/// framework runs, music and sounds follow its saved music / sound switches (the ball run's in
/// MBPlayerData); the arena keeps its own switches and checks them before it calls.
/// </summary>
public class SEHAudioManager : MonoSingleton<SEHAudioManager>
{
    private const string AUDIO_PATH = "Audio/";

    private AudioSource mBgSource;
    private AudioSource mCoinSource;
    private Dictionary<string, AudioSource> mSounds = new Dictionary<string, AudioSource>();

    private static bool pIsMusic { get { return GameInterface.Instance == null || (pInBallRun ? MBPlayerData.Instance.pMusic == 1 : RCPlayerData.Instance.pIsMusic); } }
    private static bool pIsSound { get { return GameInterface.Instance == null || (pInBallRun ? MBPlayerData.Instance.pSound == 1 : RCPlayerData.Instance.pIsSound); } }
    // The ball run (GSCrazy) keeps its own switches in MBPlayerData.
    private static bool pInBallRun { get { return GameStateManager.Instance.pCurrentGS is GSCrazy; } }

    void Awake()
    {
        mBgSource = gameObject.AddComponent<AudioSource>();
        mBgSource.playOnAwake = false;
        mBgSource.loop = true;
        mCoinSource = gameObject.AddComponent<AudioSource>();
        mCoinSource.playOnAwake = false;
    }

    void Update()
    {
        // Sounds that have ended go back to the pool.
        List<string> ended = new List<string>();
        foreach (KeyValuePair<string, AudioSource> kv in mSounds)
        {
            if (kv.Value == null || !kv.Value.isPlaying)
                ended.Add(kv.Key);
        }
        foreach (string name in ended)
            StopAudio(name);
    }

    /// <summary>
    /// Plays a clip; with replay a clip already sounding starts again, without it it goes on.
    /// </summary>
    public void PlayAudio(string name, bool loop = false, bool replay = true, AudioType type = AudioType.Sound)
    {
        if (type == AudioType.BgMusic)
        {
            mBgSource.clip = Resources.Load<AudioClip>(AUDIO_PATH + name);
            mBgSource.loop = loop;
            mBgSource.volume = 1f;
            if (pIsMusic)
                mBgSource.Play();
            return;
        }
        if (!pIsSound)
            return;
        AudioSource source;
        if (!mSounds.TryGetValue(name, out source))
        {
            Transform trans = AudioPoolManager.Instance.SpwanAudioSource(name, AUDIO_PATH + name);
            if (trans == null)
                return;
            source = trans.GetComponent<AudioSource>();
            mSounds.Add(name, source);
        }
        else if (source.isPlaying && !replay)
        {
            return;
        }
        source.loop = loop;
        source.Play();
    }

    /// <summary>
    /// The older framework's form: the same clip on the same channels (the listener position and the
    /// last number do not change what is heard here).
    /// </summary>
    public void PlayAudio(string name, Transform follow, bool loop, bool replay, EnumDataDef.AudioType type, int index)
    {
        PlayAudio(name, loop, replay, (AudioType)(int)type);
    }

    /// <summary>
    /// Coin pickups come fast: each is a one-shot on a source of its own, over the ones before.
    /// </summary>
    public void PlayCoinAudio(string name)
    {
        if (pIsSound)
            mCoinSource.PlayOneShot(Resources.Load<AudioClip>(AUDIO_PATH + name));
    }

    public bool IsAudioPlaying(string name)
    {
        AudioSource source;
        return mSounds.TryGetValue(name, out source) && source != null && source.isPlaying;
    }

    public void StopAudio(string name)
    {
        AudioSource source;
        if (!mSounds.TryGetValue(name, out source))
            return;
        mSounds.Remove(name);
        if (source != null)
        {
            source.Stop();
            AudioPoolManager.Instance.Despwan(source.gameObject);
        }
    }

    public void StopAllAudio()
    {
        StopBackground();
        mCoinSource.Stop();
        foreach (string name in new List<string>(mSounds.Keys))
            StopAudio(name);
    }

    public void SetBGVolume(float volume)
    {
        mBgSource.volume = volume;
    }

    public void StopBackground()
    {
        mBgSource.Stop();
    }

    /// <summary>
    /// The music switch: off pauses the background music, on lets it sound again.
    /// </summary>
    public void ResumeBGM(bool isOn)
    {
        if (!isOn)
        {
            mBgSource.Pause();
            return;
        }
        mBgSource.UnPause();
        if (!mBgSource.isPlaying)
            mBgSource.Play();
    }
}
