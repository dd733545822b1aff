/*
 * On start, reads the selected game index from GameData and shows exactly one of two buttons: the
 * puzzle button for index 7, otherwise the other.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public GameObject PuzzleButton;
    public GameObject otherButton;
    void Start()
    {
        int gameIndex = GameData.SelectedGameIndex;
        if (gameIndex == 7) //拼图游戏显示拼图按钮
        {
            PuzzleButton.SetActive(true);
            otherButton.SetActive(false);
        }
        else
        {
            PuzzleButton.SetActive(false);
            otherButton.SetActive(true);
        }
    }

    void Update()
    {
        
    }
}
