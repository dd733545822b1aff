using UnityEngine;

/// <summary>
/// Plays the one-line puzzle's clips unless the player has turned sound off; the setting is saved, so
/// it holds in every scene.
/// </summary>
public class OneLineSoundManager : OneLineSingleton<OneLineSoundManager>
{
    bool soundOn;

    protected override void Initialize()
    {
        soundOn = PlayerPrefs.GetInt("OneLineSound", 1) == 1;
    }

    public void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        if (soundOn)
        {
            AudioSource.PlayClipAtPoint(clip, position);
        }
    }

    public void EnableSound()
    {
        soundOn = true;
        PlayerPrefs.SetInt("OneLineSound", 1);
    }

    public void DisableSound()
    {
        soundOn = false;
        PlayerPrefs.SetInt("OneLineSound", 0);
    }
}
