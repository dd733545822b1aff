/*
 * Turns finished touches into four-direction swipe events: Update records when and where a touch
 * began, and when it ends quickly and far enough, fires a named event through OneLineEventManager.
 * All touches share one start time and position, so each new touch replaces them.
 */
using UnityEngine;

public class SwipeUtil : MonoBehaviour {
	Vector2 fingerStartPos = Vector2.zero;
	float fingerStartTime = 0f;
	bool isSwipe = false;
	/// <summary>
	/// Distance in screen pixels the finger must travel.
	/// </summary>
	float minSwipeDist = 100;
	float maxSwipeTime = 0.5f;
	
	void Update() {

		if (Input.touchCount > 0) {
			foreach (var touch in Input.touches) {
				
				switch (touch.phase) {
					case TouchPhase.Began:
						/* this is a new touch */
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;
						break;
					case TouchPhase.Canceled:
						/* The touch is being canceled */
						isSwipe = false;
						break;
					
					case TouchPhase.Ended:

						float gestureTime = (Time.time - fingerStartTime);
						float gestureDist = (touch.position - fingerStartPos).magnitude;

						// Both limits are strict, so a gesture of exactly 0.5 s or exactly 100
						// pixels is ignored.
						if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
							Vector2 direction2 = touch.position - fingerStartPos;
							/* normalise the 2d vector */
							Vector2 swipeType2 = Vector2.zero;
								
							// The larger axis wins, and equal magnitudes fall to vertical: (120,
							// 120) becomes up.
							if(Mathf.Abs(direction2.x) > Mathf.Abs(direction2.y)){
								// the swipe is horizontal:
								swipeType2 = Vector2.right * Mathf.Sign(direction2.x);
							}else{
								// the swipe is vertical:
								swipeType2 = Vector2.up * Mathf.Sign(direction2.y);
							}
								
							// swipeType2 is a unit vector on one axis, so this repeats the axis
							// choice and its sign picks the event name.
							if (Mathf.Abs(swipeType2.x) > Mathf.Abs(swipeType2.y)){
								// the swipe is horizontal:
								if(swipeType2.x != 0){
									if (swipeType2.x > 0f)
									{
										OneLineEventManager.TriggerEvent("SwipeTurnRight", null);
									}
									else
									{
										OneLineEventManager.TriggerEvent("SwipeTurnLeft", null);
									}
								}
							}else{
								if(swipeType2.y != 0){
									if (swipeType2.y > 0f)
									{
										OneLineEventManager.TriggerEvent("SwipeTurnUp", null);
									}
									else
									{
										OneLineEventManager.TriggerEvent("SwipeTurnDown", null);
									}
								}
							}
							
						}
						break;
				}
			}
		}

	}

}
