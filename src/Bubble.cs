using UnityEngine;

/// <summary>
/// A bubble: its ID and the child part that shows it (parts holds one child per ID).
/// </summary>
public class Bubble : MonoBehaviour
{
    public int ID;
    public GameObject ShowingPart;
    public GameObject[] parts;
}
