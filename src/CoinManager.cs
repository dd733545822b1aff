using UnityEngine;

/// <summary>
/// The play scene's coin and popup state. KEYITEM holds the PlayerPrefs keys of the seven boosters
/// in CartController.BuyItem's order, then the key that ten extra shots and lantern fills count
/// under; BOOSTER_PRICE holds what BuyItem charges in the same order, the last two entries (ten
/// extra shots, a lantern fill) both under KEYITEM[7].
/// </summary>
public class CoinManager : MonoBehaviour
{
    public static CoinManager action;

    public static int[] BOOSTER_PRICE = { 20, 25, 10, 100, 20, 20, 20, 50, 15 };

    public static string[] KEYITEM = { "Rainbow", "SuperAim", "SuperSwap", "DragonEgg", "AntiBadboon", "AntiDeath", "AntiLaternDrain", "InGameItem" };

    public State gameState;

    private void Awake()
    {
        action = this;
    }
}
