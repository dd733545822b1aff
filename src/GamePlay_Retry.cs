using UnityEngine;

/// <summary>
/// Empty stub; attaching it has no gameplay effect.
/// </summary>
public class GamePlay_Retry : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
