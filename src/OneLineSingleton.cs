using UnityEngine;

/// <summary>
/// One scene's manager of type T: the first instance to wake becomes Instance and is initialized.
/// </summary>
public abstract class OneLineSingleton<T> : MonoBehaviour where T : OneLineSingleton<T>
{
    public static T Instance;

    public virtual void Awake()
    {
        // A destroyed instance (its scene is gone) compares equal to null, so the new scene's takes over.
        if (Instance == null)
        {
            Instance = (T)this;
            Initialize();
        }
    }

    protected abstract void Initialize();
}
