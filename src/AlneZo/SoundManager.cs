/*
 * Plays game audio through three AudioSources on one object that persists across scenes: looping
 * music, one source for clips, and a looping "clock" source for tool sounds. Only the first
 * instance, guarded by PlayerManagment.IsOneTimeSound, creates the sources and sets Instance. The
 * music and mute switches are stored in PlayerPrefs as "True"/"False" strings. They are read again
 * on every call.
 */
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Background music, one-shot sounds and one looping tool sound. The music and sound switches
    /// are kept in PlayerPrefs, so they outlive the run; only the first instance is kept across
    /// scenes.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        public AudioClip BackgroundMusic;
        public AudioClip buttonSound;
        public AudioClip ParticleSound;
        public AudioClip WaterShowerSound;
        public AudioClip SteamWaterSound;
        public AudioClip ScreenShotSound;
        public AudioClip EyeBrowSound;

        const string KMusicOff = "IsMusicOff", KMuted = "IsMuted";
        AudioSource musicSource, soundSource, clockSource;

        void Awake()
        {
            // A later instance creates no sources and does not replace Instance. Callers reach the
            // first instance through Instance.
            if (!PlayerManagment.IsOneTimeSound)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                PlayerManagment.IsOneTimeSound = true;

                musicSource = gameObject.AddComponent<AudioSource>();
                musicSource.clip = BackgroundMusic;
                musicSource.loop = true;
                soundSource = gameObject.AddComponent<AudioSource>();
                clockSource = gameObject.AddComponent<AudioSource>();
                clockSource.loop = true;
                // A missing key reads as music on, so a first run starts the music.
                if (!IsMusicOff())
                {
                    musicSource.Play();
                }
            }
        }

        /// <summary>
        /// Plays a clip once over whatever is playing; nothing plays while sounds are muted.
        /// </summary>
        public void PlaySound(AudioClip clip, bool isOneShot = true, float volume = 1f)
        {
            if (IsMuted() || clip == null)
            {
                return;
            }
            // A one-shot layers over whatever this source is already playing. Otherwise the
            // source's clip and volume are replaced. The volume then stays: after PlaySound(c,
            // false, 0.5f), a later one-shot at 1 plays at 0.5 × 1.
            if (isOneShot)
            {
                soundSource.PlayOneShot(clip, volume);
            }
            else
            {
                soundSource.clip = clip;
                soundSource.volume = volume;
                soundSource.Play();
            }
        }

        /// <summary>
        /// Loops a tool sound (shower, steam) until StopClockSound.
        /// </summary>
        public void PlayClockSound(AudioClip clip)
        {
            // While muted, nothing starts. A clock sound already playing when the mute was
            // switched on has been stopped by ToggleMute.
            if (IsMuted())
            {
                return;
            }
            clockSource.clip = clip;
            clockSource.Play();
        }

        public void StopClockSound()
        {
            clockSource.Stop();
        }

        public void ToggleMusic()
        {
            // Flips the stored switch and saves it at once, so the choice outlives the run.
            bool off = !IsMusicOff();
            PlayerPrefs.SetString(KMusicOff, off.ToString());
            PlayerPrefs.Save();
            if (off)
            {
                musicSource.Stop();
            }
            else
            {
                musicSource.Play();
            }
        }

        public void ToggleMute()
        {
            bool muted = !IsMuted();
            PlayerPrefs.SetString(KMuted, muted.ToString());
            PlayerPrefs.Save();
            // Muting stops only the looping clock sound. Music and clips already started go on,
            // and unmuting restarts nothing.
            if (muted)
            {
                clockSource.Stop();
            }
        }

        public bool IsMusicOff()
        {
            // GetString returns empty for a missing key, which is not "True", so the switch
            // defaults to false.
            return PlayerPrefs.GetString(KMusicOff) == true.ToString();
        }

        public bool IsMuted()
        {
            return PlayerPrefs.GetString(KMuted) == true.ToString();
        }
    }
}
