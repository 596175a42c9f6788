/*
 * Plays one-shot sound effects from a pool of 30 non-looping sources, with an optional delay
 * handled by a coroutine. Each play takes the first source that is not playing, and when all 30
 * are busy the effect is dropped. Mute is checked when the sound actually starts, so a mute set
 * during the delay still silences a delayed effect.
 */
using UnityEngine;

public class SEManager : AudioManager<SEManager>
{
	protected override void Init()
	{
		_audioDirectoryPath = "Audio/SE";
		_audioSourceNum = 30;
		_volumeDefult = 1.0f;
		_isLoop = false;

		base.Init();
	}

	public void PlaySE(string seName, float delay = 0, float pitch = 1, float volume = 1)
	{
		if (string.IsNullOrEmpty(seName))
		{

			Debug.Log("SE名空です。");

			return;
		}

		if (!_audoClipDic.ContainsKey(seName)) {

			Debug.Log(seName + "という名前のSEがありません");

			return;
		}

        if (delay == 0)
            PlayDelaySE(seName, pitch, volume);
        else
            StartCoroutine(
                this.DelayMethod(delay, PlayDelaySE, seName, pitch, volume)
            );
		
	}

    private void PlayDelaySE(string seName, float pitch, float volume)
    {
        if (_isMute)
            return;

        foreach (AudioSource seSource in _audioSourceList)
        {
            if (seSource.isPlaying)
                continue;

            Play(seSource, pitch, volume, seName);
            break;
        }
    }

	private void Play(AudioSource seSource,float pitch, float volume, string seName)
	{
		// Each play sets the source's pitch and volume, which replaces any pitch ChangePitch gave
		// that source.
		seSource.pitch = pitch;
		seSource.clip = _audoClipDic[seName];
		seSource.volume = volume;
		seSource.Play();
	}

	public void StopSE(string seName)
	{
		foreach (AudioSource seSource in _audioSourceList)
		{
			// A source that has never played has no clip and is skipped.
			if (!seSource.clip)
				continue;

			if (seSource.clip.name == seName)
				seSource.Stop();
		}
	}

	/// <summary>
	/// BGMかどうか.
	/// </summary>
	/// <returns><c>false</c>.</returns>
	protected override bool IsBGM()
	{
		return false;
	}
}
