/*
 * Counts game time toward a fixed duration by adding Time.deltaTime on each UpdateAndTest call,
 * and reports progress as a 0–1 fraction.
 */
using UnityEngine;

public class OneLineTimer {
    private float _timeElapsed = 0f;
    private float _totalTime;

    public OneLineTimer(float timeToCountInSec) {
        _totalTime = timeToCountInSec;
    }

    public bool UpdateAndTest() {
        _timeElapsed += Time.deltaTime;

        return _timeElapsed >= _totalTime;
    }

    public float Elapsed { get { return Mathf.Clamp(_timeElapsed / _totalTime, 0f, 1f); } }
}
