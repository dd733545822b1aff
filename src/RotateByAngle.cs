using System.Collections;
using UnityEngine;

/// <summary>
/// Turns its object about z; a coroutine yields Rotate to wait for the turn.
/// </summary>
public class RotateByAngle : MonoBehaviour
{
    public IEnumerator Rotate(float angle, float duration)
    {
        Vector3 start = transform.eulerAngles;
        float time = 0f;
        while (time < duration)
        {
            time += Time.deltaTime;
            transform.eulerAngles = start + new Vector3(0, 0, angle * Mathf.Min(time / duration, 1f));
            yield return null;
        }
    }
}
