using UnityEngine;

/// <summary>
/// The bubble level in play: its target and lantern fills from GlobalData, and the pandas saved so
/// far (result).
/// </summary>
public class BGameManager : MonoBehaviour
{
    public static BGameManager currentInstance;

    public int bombFill;
    public int fireFill;
    public int snakeFill;
    public int horzFill;
    public int targetPanda;
    public int result;

    private void Awake()
    {
        currentInstance = this;
        BubbleLevel level = GlobalData.levels[GlobalData.GetCurrentLevel() - 1];
        targetPanda = level.targetPanda;
        bombFill = level.bombFill;
        fireFill = level.fireFill;
        snakeFill = level.snakeFill;
        horzFill = level.horzFill;
    }
}
