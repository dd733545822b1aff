using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the free-coin popup: its name, the coins it gives and a description.
/// </summary>
public class GetFreeCoinItem : MonoBehaviour
{
    public new Text name;
    public Text coin;
    public Text description;
}
