using UnityEngine;

/// <summary>
/// The boosters shown in play and their counts. UpdateColor keeps, per bottle type (1 red, 2 blue,
/// 3 green, 4 yellow), the loaded bubble that the bottle's special bubble replaced.
/// </summary>
public class BoosterManager : MonoBehaviour
{
    public BoosterItem rainBow;
    public BoosterItem superSwap;
    public BoosterItem superAim;
    public BoosterItem dragonBubble;
    public BoosterItem antiBadboon;
    public BoosterItem antiDeath;
    public BoosterItem antiLaternDrain;

    public int _rainbowCount;
    public int _superAimCount;
    public int _superSwapCount;
    public int _dragonEggCount;
    public int _antiBadboonCount;
    public int _antiDeathCount;
    public int _antiLaternDrainCount;

    public int[] replacedIDs = new int[5];
    public string[] replacedParts = new string[5];

    public void UpdateBoosterItem(BoosterItem item, int count)
    {
        item.count.text = count.ToString();
    }

    public void UpdateColor(int id, string partName, int type)
    {
        replacedIDs[type] = id;
        replacedParts[type] = partName;
    }
}
