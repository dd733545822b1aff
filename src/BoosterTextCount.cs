using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's labels of the saved booster counts.
/// </summary>
public class BoosterTextCount : MonoBehaviour
{
    public Text rainbowCount;
    public Text superaimCount;
    public Text superswapCount;
    public Text dragoneggCount;
    public Text antiBadboonCount;
    public Text antiDeathCount;
    public Text antiLaternDrainCount;
}
