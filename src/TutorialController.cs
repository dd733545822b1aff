using UnityEngine;
using UnityEngine.UI;

public enum TutorialAppear
{
    laternIsFull
}

/// <summary>
/// Shows the tutorial that GlobalData lists for a level and moment. FillLantern counts the lantern
/// uses left before the lantern tutorial; isWaitingCoin is raised while a tutorial waits for the
/// player to buy a booster.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;

    public int FillLantern;
    public bool isWaitingCoin;
    public GameObject panel;
    public Text message;

    private void Awake()
    {
        instance = this;
    }

    public void ShowTutorial(int level, TutorialAppear appear)
    {
        foreach (TutorialInfo tutorial in GlobalData.tutorials)
        {
            if (tutorial.level == level && tutorial.appear == appear)
            {
                message.text = tutorial.message;
                panel.SetActive(true);
                Bottle.lastLevel = level;
                Bottle.isShowed = true;
                return;
            }
        }
    }
}
