/*
 * A singleton that holds the click, swipe and suggest clips; OneLineLevel plays the first two when
 * they are set.
 */
using UnityEngine;

public class OneLineSoundGame : OneLineSingleton<OneLineSoundGame>
{
    public AudioClip swipeSound;
    public AudioClip clickSound;
    public AudioClip suggestSound;


	// Use this for initialization
	public override void Awake () {
		base.Awake();
	}

    protected override void Initialize()
    {

    }

}
