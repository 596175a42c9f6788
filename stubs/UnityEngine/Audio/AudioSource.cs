// Stand-in for UnityEngine.AudioSource (Unity engine, not available here): playing state over real time, no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private float _pitch = 1f;
        private bool _playing;
        private bool _paused;
        // Clip position (seconds) at _anchorTime (realtimeSinceStartup); while playing it advances by |pitch| a second.
        private float _anchorPosition;
        private float _anchorTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return _pitch; }
            set
            {
                Anchor(time);
                _pitch = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                return _playing && !_paused;
            }
        }

        public float time
        {
            get
            {
                Advance();
                if (!_playing)
                {
                    return 0f;
                }
                return _paused ? _anchorPosition : Position();
            }
            set { Anchor(clip != null ? Mathf.Clamp(value, 0f, clip.length) : 0f); }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            _playing = true;
            _paused = false;
            Anchor(0f);
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            Anchor(0f);
        }

        public void Pause()
        {
            if (!isPlaying)
            {
                return;
            }
            Anchor(Position());
            _paused = true;
        }

        public void UnPause()
        {
            if (!_paused)
            {
                return;
            }
            _paused = false;
            Anchor(_anchorPosition);
        }

        private void OnEnable()
        {
            if (playOnAwake && Application.isPlaying)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Anchor(float position)
        {
            _anchorPosition = position;
            _anchorTime = Time.realtimeSinceStartup;
        }

        private float Position()
        {
            // Negative pitch still moves the position forward in this stub, unlike Unity, which
            // plays the clip backward.
            float position = _anchorPosition + (Time.realtimeSinceStartup - _anchorTime) * Mathf.Abs(_pitch);
            if (loop && clip != null && clip.length > 0f)
            {
                position %= clip.length;
            }
            return position;
        }

        // A non-looping source ends once its clip has played through.
        private void Advance()
        {
            if (_playing && !_paused && (clip == null || (!loop || clip.length <= 0f) && Position() >= clip.length))
            {
                Stop();
            }
        }
    }
}
