using UnityEngine;

/// <summary>
/// The home scene's popup state.
/// </summary>
public class HomeScene : MonoBehaviour
{
    public static HomeScene home;

    public State state;

    private void Awake()
    {
        home = this;
    }
}
