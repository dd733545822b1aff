using UnityEngine;

/// <summary>
/// Empty stub; hints are driven by the SuggestThePath event instead.
/// </summary>
public class GamePlay_Suggest : MonoBehaviour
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
