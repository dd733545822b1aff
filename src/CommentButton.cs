using UnityEngine;
using UnityEngine.UI;

public class CommentButton : MonoBehaviour
{
    private Button button;
    // Start is called before the first frame update
    public void Start()
    {
        button = this.gameObject.GetComponent<Button>();
        // Needs a Button on this object and CommentUI.Instance set before the first click.
        button.onClick.AddListener(() =>
        {
            Debug.Log("评论");
            CommentUI.Instance.ShowCommet();
        });
    }
}
