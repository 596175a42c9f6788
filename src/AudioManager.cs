using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Audio manager.
/// </summary>
public class AudioManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviourWithInit
{
    protected string _nextAudioName;

    protected bool _isMute;

    /// <summary>
    /// AudioSourceの数.
    /// </summary>
    protected int _audioSourceNum;

    /// <summary>
    /// デフォルトの音量.
    /// </summary>
    protected float _volumeDefult;

    /// <summary>
    /// ループするかどうか.
    /// </summary>
    protected bool _isLoop;

    /// <summary>
    /// ディレクトリのパス.
    /// </summary>
    protected string _audioDirectoryPath;

    /// <summary>
    /// The pitch.
    /// </summary>
    protected float _pitch = 1.0f;

    /// <summary>
    /// AudioSourceのリスト.
    /// </summary>
    protected List<AudioSource> _audioSourceList = new List<AudioSource>();

    /// <summary>
    /// AudioClipの辞書.
    /// </summary>
    protected Dictionary<string, AudioClip> _audoClipDic = new Dictionary<string, AudioClip>();

    protected override void Init()
    {
        base.Init();

        if (!gameObject.GetComponent<AudioListener>())
            gameObject.AddComponent<AudioListener>();

        // Sources are created only from fields set before this runs, so a subclass must assign
        // them first.
        for (int i = 0; i < _audioSourceNum; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            audioSource.volume = _volumeDefult;
            audioSource.loop = _isLoop;
            _audioSourceList.Add(audioSource);
        }

        Object[] audioClips = Resources.LoadAll(_audioDirectoryPath);
        // The loop casts every loaded asset to AudioClip; a non-clip in the folder throws.
        foreach (AudioClip audioClip in audioClips)
        {
            // Clips with the same name overwrite, the last loaded one winning.
            _audoClipDic[audioClip.name] = audioClip;
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected virtual void Start()
    {
        _isMute = UserData.IsMute;

        // The handler is added here and never removed in this class.
        UserData.OnChangeMuteSetting += SetIsMute;
    }

    /// <summary>
    /// ミュートするかどうかの設定.
    /// </summary>
    /// <param name="isMute">If set to <c>true</c> is mute.</param>
    protected virtual void SetIsMute(bool isMute)
    {
        _isMute = isMute;
    }

	public virtual void ChangePitch(float pitch)
	{
		// Re-applying the same pitch is skipped.
		if (_pitch == pitch)
			return;

		_pitch = pitch;

		foreach (AudioSource audioSource in _audioSourceList)
			audioSource.pitch = pitch;
	}

    /// <summary>
    /// BGMのかどうか.
    /// </summary>
    /// <returns><c>true</c>, BGMの場合, <c>false</c>.</returns>
    protected virtual bool IsBGM()
    {
        return true;
    }
}
