using UnityEngine;

/// <summary>
/// The prefabs of the particles that fly from a popped lantern bubble to its bottle.
/// </summary>
public class BubblePrefabManager : MonoBehaviour
{
    public static BubblePrefabManager _instance;

    public GameObject BlueParticle;
    public GameObject RedParticle;
    public GameObject YellowParticle;
    public GameObject GreenParticle;

    private void Awake()
    {
        _instance = this;
    }
}
