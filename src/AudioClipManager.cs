/*
 * Plays a game's music and sound effects through one shared AudioSource, reached from elsewhere
 * through the static instance that Awake assigns. Each effect method plays one clip with
 * PlayOneShot, gated by the static isSound flag, so overlapping effects mix instead of cutting
 * each other off. Music uses the same source's clip slot: Play loads gameMusic and loops it when
 * isMusic is set, while Pause and Stop act on that clip without checking either flag. Grouped
 * effects sit in arrays read at fixed indices, so those arrays must be filled to the lengths the
 * methods use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioClipManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one setting is shared by every instance and survives scene loads; it is read at
    /// each call, so clearing it silences later effects but not ones already started.
    /// </summary>
    public static bool isSound = true;
    /// <summary>
    /// Read only by Play; clearing it does not stop music that is already playing.
    /// </summary>
    public static bool isMusic = true;

    /// <summary>
    /// Assigned in Awake with no check, so if several objects carry this component, callers reach
    /// the one whose Awake ran last.
    /// </summary>
    public static AudioClipManager instance;

    /// <summary>
    /// Carries both the looping music clip and every one-shot effect.
    /// </summary>
    public AudioSource audio;
    public AudioClip menuMusic;
    public AudioClip gameMusic;
    public AnimationClip fadeClip;
    public AudioClip sfxExplosion;
    public AudioClip sfxButtonTap;
    public AudioClip sfxButtonRelease;
    public AudioClip sfxBomb;
    public AudioClip sfxCoin;
    public AudioClip sfxSwap;
    public AudioClip sfxTouched;
    public AudioClip sfxDrop;
    public AudioClip sfxReadyGo;
    public AudioClip sfxThrow;
    public AudioClip sfxPop;
    public AudioClip sfxMetalPop;
    public AudioClip sfxSpikePop;
    public AudioClip sfxSpikeHit;
    public AudioClip sfxArrow;
    public AudioClip sfxBounce;
    public AudioClip sfxBounceHit;
    public AudioClip sfxBubbleLand;
    public AudioClip sfxMorphChange;
    public AudioClip sfxTallyStar;
    public AudioClip sfxPopupApprear;
    /// <summary>
    /// MamaHappy reads slot 0 and MamaSad slot 1, so at least two entries are needed; a shorter
    /// array throws IndexOutOfRangeException when the missing slot is played.
    /// </summary>
    public AudioClip[] sfxMama;
    /// <summary>
    /// LanternTap, LanternFill and LanternFull read slots 0, 1 and 2.
    /// </summary>
    public AudioClip[] sfxLantern;
    /// <summary>
    /// Cry reads slot 0 and UnLockEnd slot 1.
    /// </summary>
    public AudioClip[] sfxKits;
    /// <summary>
    /// Vine, Fire, Sun, Water, Dragon1 and Dragon2 read slots 0 through 5, so six entries are
    /// needed.
    /// </summary>
    public AudioClip[] sfxEffect;
    /// <summary>
    /// Combo1 to Combo4 read slots 0 to 3.
    /// </summary>
    public AudioClip[] sfxCombo;
    /// <summary>
    /// Burst reads slot 0 and Shoot slot 1.
    /// </summary>
    public AudioClip[] sfxFirework;
    public AudioClip[] sfxBg;
    public AudioClip sfxVictory1;
    public AudioClip sfxVictory2;
    public AudioClip sfxVictory3;
    public AudioClip sfxFailed1;
    public AudioClip sfxFailed2;

    public AudioClip sfxBadBoonLaugh;
    public AudioClip sfxBadBoonHit;
    
    public AudioClip sfxDeathActive;
    public AudioClip sfxDeathHit;

    private void Awake()
    {
        instance = this;
    }

    public void DeathActive()
    {
        if (isSound) audio.PlayOneShot(sfxDeathActive);
    } 
    public void DeathHit()
    {
        if (isSound) audio.PlayOneShot(sfxDeathHit);
    }
    
    public void PopupApprear()
    {
        if (isSound) audio.PlayOneShot(sfxPopupApprear);
    }

    public void Win()
    {
        if (isSound) audio.PlayOneShot(sfxVictory3);
    }

    public void BadBoonLaugh()
    {
        if (isSound) audio.PlayOneShot(sfxBadBoonLaugh);
    }

    public void Explosion()
    {
        if (isSound) audio.PlayOneShot(sfxBomb);
    }

    public void BadBoonHit()
    {
        if (isSound) audio.PlayOneShot(sfxBadBoonHit);
    }

    public void MorphChange()
    {
        if (isSound) audio.PlayOneShot(sfxMorphChange);
    }

    public void Fail()
    {
        if (isSound) audio.PlayOneShot(sfxFailed1);
    }

    /// <summary>
    /// Replaces whatever clip the source held with gameMusic and turns looping on before playing.
    /// </summary>
    public void Play()
    {
        if (isMusic)
        {
            audio.clip = gameMusic;
            audio.loop = true;
            audio.Play();
        }
    }

    /// <summary>
    /// Not gated by isMusic, so it acts on the source whether or not music was started.
    /// </summary>
    public void Pause()
    {
        audio.Pause();
    }

    public void ReadyGo()
    {
        if (isSound) audio.PlayOneShot(sfxReadyGo);
    }

    public void Swap()
    {
        if (isSound) audio.PlayOneShot(sfxSwap);
    }

    public void TapButton()
    {
        if (isSound) audio.PlayOneShot(sfxButtonTap);
    }

    public void ReleaseButton()
    {
        if (isSound) audio.PlayOneShot(sfxButtonRelease);
    }

    public void Throw()
    {
        if (isSound) audio.PlayOneShot(sfxThrow);
    }

    public void Bounce()
    {
        if (isSound) audio.PlayOneShot(sfxBounce);
    }

    public void BounceHit()
    {
        if (isSound) audio.PlayOneShot(sfxBounceHit);
    }

    public void Pop()
    {
        if (isSound) audio.PlayOneShot(sfxPop);
    }

    public void MetaPop()
    {
        if (isSound) audio.PlayOneShot(sfxMetalPop);
    }

    public void SpikePop()
    {
        if (isSound) audio.PlayOneShot(sfxSpikePop);
    }

    public void SpikeHit()
    {
        if (isSound) audio.PlayOneShot(sfxSpikeHit);
    }

    public void Land()
    {
        if (isSound) audio.PlayOneShot(sfxBubbleLand);
    }

    public void TallyStar()
    {
        if (isSound) audio.PlayOneShot(sfxTallyStar);
    }

    /// <summary>
    /// The array is indexed only after isSound passes, so a too-short array throws only while sound
    /// is on.
    /// </summary>
    public void LanternTap()
    {
        if (isSound) audio.PlayOneShot(sfxLantern[0]);
    }

    public void LanternFill()
    {
        if (isSound) audio.PlayOneShot(sfxLantern[1]);
    }

    public void LanternFull()
    {
        if (isSound) audio.PlayOneShot(sfxLantern[2]);
    }

    /// <summary>
    /// Clears loop as well as stopping, so the source stays non-looping until Play sets it again.
    /// </summary>
    public void Stop()
    {
        audio.loop = false;
        audio.Stop();
    }

    public void MamaHappy()
    {
        if (isSound) audio.PlayOneShot(sfxMama[0]);
    }

    public void MamaSad()
    {
        if (isSound) audio.PlayOneShot(sfxMama[1]);
    }

    public void Cry()
    {
        if (isSound) audio.PlayOneShot(sfxKits[0]);
    }

    public void UnLockEnd()
    {
        if (isSound) audio.PlayOneShot(sfxKits[1]);
    }

    public void Vine()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[0]);
    }

    public void Fire()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[1]);
    }

    public void Sun()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[2]);
    }

    public void Water()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[3]);
    }

    public void Dragon1()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[4]);
    }

    public void Dragon2()
    {
        if (isSound) audio.PlayOneShot(sfxEffect[5]);
    }

    public void Combo1()
    {
        if (isSound) audio.PlayOneShot(sfxCombo[0]);
    }

    public void Combo2()
    {
        if (isSound) audio.PlayOneShot(sfxCombo[1]);
    }

    public void Combo3()
    {
        if (isSound) audio.PlayOneShot(sfxCombo[2]);
    }

    public void Combo4()
    {
        if (isSound) audio.PlayOneShot(sfxCombo[3]);
    }

    /// <summary>
    /// Reads slot 0 of sfxFirework only after the isSound check, like every grouped effect.
    /// </summary>
    public void Burst()
    {
        if (isSound) audio.PlayOneShot(sfxFirework[0]);
    }

    public void Shoot()
    {
        if (isSound) audio.PlayOneShot(sfxFirework[1]);
    }
}
