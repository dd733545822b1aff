/*
 * Event identifiers: None is zero and the others count upward from it.
 */
using UnityEngine;

public enum EventID
{
    None = 0,
    OnMovedBox,
    OnStartCheck
}
