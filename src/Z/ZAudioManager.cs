/*
 * Plays audio through two AudioSource components added to the singleton's own GameObject: one for
 * sounds, one for music. Each volume property clamps its value and passes it straight to its
 * source. Each Play overload either replays the current clip or assigns a new one first. Init must
 * run before any setter or Play call, because both sources are created there and are null until
 * then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Z
{
    public class ZAudioManager : Singleton<ZAudioManager>
    {
        private AudioSource _foregroundSource;
        private AudioSource _backgroundSource;

        private float _SoundVolume = 1;
        private float _MusicVolume = 1;

        protected ZAudioManager()
        {
        }

        public float SoundVolume
        {
            get { return _SoundVolume; }
            set
            {
                // Out-of-range input is clamped, so 1.5 stores 1 and -0.2 stores 0.
                _SoundVolume = Mathf.Clamp(value, 0.0f, 1.0f);
                _foregroundSource.volume = _SoundVolume;
            }
        }

        public float MusicVolume
        {
            get { return _MusicVolume; }
            set
            {
                _MusicVolume = Mathf.Clamp(value, 0.0f, 1.0f);
                _backgroundSource.volume = _MusicVolume;
            }
        }

        public override void Create()
        {
        }

        protected override void Init()
        {
            base.Init();
            _foregroundSource = gameObject.AddComponent<AudioSource>();
            _backgroundSource = gameObject.AddComponent<AudioSource>();
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void PlayMusic()
        {
            _backgroundSource.Play();
        }

        public void PlayMusic(AudioClip m_clip)
        {
            // Setting a new clip means the Play call below restarts the music source with that
            // clip.
            _backgroundSource.clip = m_clip;
            PlayMusic();
        }

        public void PlaySound()
        {
            _foregroundSource.Play();
        }

        public void PlaySound(AudioClip m_clip)
        {
            _foregroundSource.clip = m_clip;
            PlaySound();
        }
    }
}
