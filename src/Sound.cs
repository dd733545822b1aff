/*
 * Keeps one music-and-effects player alive across scene loads: the first copy becomes instance,
 * the looping background source holds one clip at a time, and button sounds go through the
 * separate effects source so they never cut the music.
 */
using UnityEngine;

/// <summary>
/// The hall's music and button sounds. Kept across scenes; a second copy removes itself.
/// </summary>
public class Sound : MonoBehaviour
{
    public enum Button
    {
        Default
    }

    public static Sound instance;

    public AudioSource bgSource;
    public AudioSource sfxSource;
    public AudioClip buttonClip;
    public AudioClip clickClip;
    public AudioClip homeBG;
    public AudioClip laserSellBG;

    private void Awake()
    {
        // A copy woken by a later scene's load removes itself, leaving the first one and its
        // playing music in place.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayButton(Button button)
    {
        sfxSource.PlayOneShot(buttonClip);
    }

    public void PlayClick()
    {
        sfxSource.PlayOneShot(clickClip);
    }

    public void PlayHomeBGLoop()
    {
        PlayBG(homeBG);
    }

    public void PlayLaserSellBGLoop()
    {
        PlayBG(laserSellBG);
    }

    private void PlayBG(AudioClip clip)
    {
        bgSource.clip = clip;
        bgSource.loop = true;
        bgSource.Play();
    }

    public void StopBG()
    {
        bgSource.Stop();
    }
}
