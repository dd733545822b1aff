/*
 * Toggles a sound on/off setting stored in PlayerPrefs under keyName. It swaps the button sprite
 * and sets the static LaserSellSoundManager.MUTE to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonStatusImg : MonoBehaviour
{
	[SerializeField] private Image imgbtn;
	public string keyName = string.Empty;
	public Sprite[] sprs = new Sprite[2];
	private bool _keyenable;

	void Start ()
	{
		// A missing key reads as 1, so sound starts enabled.
		_keyenable = PlayerPrefs.GetInt(keyName,1) == 1 ? true : false;
		LaserSellSoundManager.MUTE = !_keyenable;
		int idx =  _keyenable == true ? 0 : 1;
		imgbtn.sprite = sprs [idx];
	}

	public void OnClickButton()
	{
		_keyenable = !_keyenable;
		int idx =  _keyenable == true ? 0 : 1;

		imgbtn.sprite = sprs [idx];

		LaserSellSoundManager.MUTE = !_keyenable;

		PlayerPrefs.SetInt (keyName, _keyenable ? 1 : 0);

		// The click sound plays after MUTE is updated, so it is silent when switching sound off.
		LaserSellSoundManager.Instance.PlayClipClickButton ();
	}
}
