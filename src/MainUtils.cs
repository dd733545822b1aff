using UnityEngine;

/// <summary>
/// Scene lookups.
/// </summary>
public static class MainUtils
{
    /// <summary>
    /// The T on the object of that name.
    /// </summary>
    public static T GetComponpet<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
