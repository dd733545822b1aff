/*
 * Shows a comment panel through a static Instance, instantiating the Praise prefab from Resources
 * when no UI is assigned, and wires the panel's second child button to APESingle's Comment.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommentUI : MonoBehaviour
{
    public static CommentUI Instance;
    public GameObject UI;
    public Button CommentButton;
    public void Awake()
    {
        Init();
        // The first instance to wake keeps Instance; later ones do not replace it.
        if (Instance == null)
        {
            Instance = this;
        }
        CommentButton.onClick.AddListener(() =>
        {
            Debug.Log("评论");
            APESingle.Instance.Comment();
        });
    }

    public void Init()
    {
        CommentButton = UI.transform.GetChild(1).GetComponent<Button>();

    }

    public void  ShowCommet()
    {
        if (UI == null)
        {
            UI =  Resources.Load("Praise/Praise") as GameObject;
            Debug.Log("UI == NULL");
            UI = Instantiate(UI);

        }
        else
        {
            UI.SetActive(true);
        }
    }
}
