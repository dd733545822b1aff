using UnityEngine;

/// <summary>
/// A laser-game checkpoint: a laser that crosses it lights it.
/// </summary>
public class CheckPointScript : MonoBehaviour
{
    public GameObject lightOn;

    public void OnActive()
    {
        lightOn.SetActive(true);
        LaserSellSoundManager.Instance.PlayClipCheckPoint();
    }
}
