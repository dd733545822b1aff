using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster button in play: which item it is and the label that shows how many the player has.
/// </summary>
public class BoosterItem : MonoBehaviour
{
    public Configurations.BoosterItem item;
    public Text count;
}
