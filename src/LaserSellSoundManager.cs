/*
 * Plays game sound effects through two AudioSources, with each method using a fixed slot in clips
 * and returning early while the static MUTE flag is set. Checkpoint and laser sounds are
 * rate-limited: a flag blocks repeats until an Invoke clears it after one second or half a second.
 */
using UnityEngine;

public class LaserSellSoundManager : MonoBehaviour
{
	/// <summary>
	/// Instance is set by the first manager awakened; later ones leave it unchanged.
	/// </summary>
	public static LaserSellSoundManager Instance = null;
	public AudioClip[] clips;
	public static bool MUTE;

	public AudioSource adsMain;
	public AudioSource adsClick;

	private bool delayClipCheckPoint;
	private bool delayClipLaser_;
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void PlayClipCheckPoint()
	{
		if (MUTE == true)
			return;
		
		if (delayClipCheckPoint == true)
			return;

		delayClipCheckPoint = true;
		adsMain.PlayOneShot(clips[5]);
		Invoke ("DelayClipCheckPoint",1f);
	}

	void DelayClipCheckPoint()
	{
		delayClipCheckPoint = false;
	}

	public void PlayClipHint()
	{
		if (MUTE == true)
			return;
		
		adsMain.PlayOneShot(clips[3]);
	}

	public void PlayClipGoodJob()
	{
		if (MUTE == true)
			return;
		
		adsMain.PlayOneShot (clips [0]);
	}

	public void PlayClipLaser()
	{
		if (MUTE == true)
			return;
		
		if (delayClipLaser_ == true)
			return;

		delayClipLaser_ = true;
		adsMain.PlayOneShot(clips[4]);
		Invoke ("DelayClipLaser",0.5f);
	}

	public void PlayClipTap(int idxml)
	{
		if (MUTE == true)
			return;
		
		// indexTap maps the tap value to a clip slot, and any unlisted value falls to slot 0.
		adsMain.PlayOneShot(clips[indexTap(idxml)]);
	}

	void DelayClipLaser()
	{
		delayClipLaser_ = false;
	}

	public void PlayClipClickButton()
	{
		if (MUTE == true)
			return;
		
		// The click sound uses its own source, adsClick.
		adsClick.PlayOneShot(clips[9]);
	}

	/// <summary>
	/// 2 and 8 give 6, 4 and 12 give 7, 6 and 14 give 8, and anything else gives 0.
	/// </summary>
	public int indexTap(int value)
	{
		int result= 0;

		switch (value) 
		{
		case 2:
			result = 6;
			break;
		case 4:
			result = 7;
			break;
		case 6:
			result = 8;
			break;
		case 8:
			result = 6;
			break;
		case 12:
			result = 7;
			break;
		case 14:
			result = 8;
			break;
		}

		return result;
	}
}
