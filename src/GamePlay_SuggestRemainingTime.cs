using UnityEngine;

/// <summary>
/// Empty stub; the remaining-hint count lives in MyPlayerManager.
/// </summary>
public class GamePlay_SuggestRemainingTime : MonoBehaviour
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
