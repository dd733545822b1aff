// Stand-in for EffectSettings, the component of a particle-effects pack that sends an effect to
// its Target: here the object travels to the Target over the frames. Not the pack's code.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
    const float MoveSpeed = 10f;

    void Update()
    {
        if (Target != null)
            transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, MoveSpeed * Time.deltaTime);
    }
}
