using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-select scene's play confirmation, on the main camera. ShowPlayDialog opens it for a
/// level and remembers that level in LastVisit.
/// </summary>
public class LevelSelectController : MonoBehaviour
{
    public static int LastVisit;

    private static LevelSelectController instance;

    public bool NeedUpdateBoosterItem;
    public GameObject ConfirmPlayMenu;
    public GameObject ConfirmPlayPopup;
    public Text levelText;

    private void Awake()
    {
        instance = this;
    }

    public static void ShowPlayDialog(int level)
    {
        LastVisit = level;
        instance.levelText.text = "Level " + level;
        instance.ConfirmPlayMenu.SetActive(true);
    }
}
