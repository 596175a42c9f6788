// Stand-in for NGUI's UITweener (store package, not available here): a linear, play-once tween driven by its own Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;
    private float _amountPerDelta = 1f;
    private bool _started;

    private bool isForward { get { return _amountPerDelta >= 0f; } }

    private float amountPerDelta
    {
        get { return Mathf.Abs(1f / duration) * (_amountPerDelta < 0f ? -1f : 1f); }
    }

    protected virtual void Start()
    {
        Update();
    }

    // As NGUI: the first step after a (re)start adds no time; past an end the final value is applied, the tween
    // disables itself and runs onFinished.
    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!_started)
        {
            delta = 0f;
            _started = true;
        }
        _factor += duration == 0f ? (isForward ? 1f : -1f) : amountPerDelta * delta;
        if (duration == 0f || _factor > 1f || _factor < 0f)
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(_factor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        _amountPerDelta = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        _started = false;
        _factor = isForward ? 0f : 1f;
        Sample(_factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
