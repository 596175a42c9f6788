/*
 * Plays one looping background track through the first AudioSource the base class creates, and can
 * fade it out over several frames before starting another. PlayBGM records the requested name even
 * while muted, so the mute callback can stop playback on mute and replay that same name on unmute.
 * FadeOutBGM only sets a flag and the queued name. Update then lowers the volume each frame until
 * it reaches zero, stops the track and plays the queued name, if there is one.
 */
using UnityEngine;

/// <summary>
/// BGMマネージャー.
/// </summary>
public class BGMManager : AudioManager<BGMManager>
{
    /// <summary>
    /// フェードアウト中かどうか.
    /// </summary>
    bool _isFadeOut;

    private string _lastBGMName = string.Empty;

    /// <summary>
    /// 初期化.
    /// </summary>
    protected override void Init()
    {
        // These values must be set before base.Init, which reads them to create one looping source
        // at volume 0.25 and to load every clip in this folder.
        _audioDirectoryPath = "Audio/BGM";
        _audioSourceNum = 1;
        _volumeDefult = 0.25f;
        _isLoop = true;

        base.Init();

        gameObject.AddComponent<AutoBGMSwitcher>();
    }

    void Update()
    {
        if (_isFadeOut == false)
            return;

        // At 0.9 per second, a fade from the default 0.25 reaches zero in about 0.28 seconds.
        _audioSourceList[0].volume -= Time.deltaTime * 0.9f;

        if (_audioSourceList[0].volume <= 0)
        {
            StopBGM();

            if (!string.IsNullOrEmpty(_nextAudioName))
                PlayBGM(_nextAudioName);
        }
    }

    public void ChangeLoop(bool isLoop)
    {
        _audioSourceList[0].loop = isLoop;
    }

    /// <summary>
    /// BGM.
    /// </summary>
    public void PlayBGM(string bgmName)
    {
        if (string.IsNullOrEmpty(bgmName))
        {

            Debug.LogWarning("BGM名空です。");

            return;
        }

        if (!_audoClipDic.ContainsKey(bgmName))
        {

            Debug.LogWarning(bgmName + "という名前のBGMがありません");

            return;
        }

        // Recorded before the mute check so that turning mute off can start this track.
        _lastBGMName = bgmName;

        if (_isMute)
            return;

        _isFadeOut = false;

        _audioSourceList[0].volume = _volumeDefult;
        _nextAudioName = string.Empty;
        // Asking for the track that is already playing keeps it going from its current position
        // instead of restarting it; the lines above have still cancelled any fade and restored the
        // volume.
        if (_audioSourceList[0].isPlaying && _audioSourceList[0].clip.name == bgmName)
			return;

        _audioSourceList[0].clip = _audoClipDic[bgmName];
        _audioSourceList[0].Play();
    }

    /// <summary>
    /// BGM.
    /// </summary>
    public void StopBGM()
    {
        _audioSourceList[0].Stop();
        _audioSourceList[0].volume = _volumeDefult;
        _isFadeOut = false;
    }

    public void FadeOutBGM(string nextBGMName = "")
    {
        _isFadeOut = true;
        _nextAudioName = nextBGMName;
    }

    public void Pause()
    {
        _audioSourceList[0].Pause();
        _audioSourceList[0].volume = _volumeDefult;
        _isFadeOut = false;
    }

    public void Resume()
    {
        _audioSourceList[0].UnPause();
    }

    protected override void SetIsMute(bool isMute)
    {
        base.SetIsMute(isMute);

        if (isMute)
            StopBGM();
        else
            PlayBGM(_lastBGMName);
    }

    /// <summary>
    /// BGMかどうか.
    /// </summary>
    /// <returns><c>true</c>.</returns>
    protected override bool IsBGM()
    {
        return true;
    }
}
