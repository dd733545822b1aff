/*
 * Reads the touch input each frame and passes each touch's screen position to one of three
 * UnityEvents, according to whether it began, moved or ended. Stationary and cancelled touches are
 * not passed on.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Serializable so listeners can be wired in the inspector.
/// </summary>
[Serializable]
public class OneLineBeginEvent : UnityEvent<Vector3>
{
}

public class OneLineMultiTouchReceiver : MonoBehaviour
{
    public OneLineBeginEvent touchDownEvent;
    public OneLineBeginEvent touchMoveEvent;
    public OneLineBeginEvent touchEndedEvent;

    // Update is called once per frame
    void Update()
    {
        Touch[] touches = Input.touches;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // The Vector2 position converts to a Vector3 with z set to 0.
                touchDownEvent.Invoke(Input.GetTouch(i).position);
            }
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                touchMoveEvent.Invoke(Input.GetTouch(i).position);
            }
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                touchEndedEvent.Invoke(Input.GetTouch(i).position);
            }
        }
    }
}
