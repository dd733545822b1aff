using UnityEngine;

public class LaserDirection : MonoBehaviour 
{
	public Vector3 posStart;
	public Vector3 posEnd;
	private float speed = 2.0f;
	private bool moving;
	public MeshRenderer _renderer;

	public void SETUP(Vector3 s,Vector3 e)
	{
		posStart = s;
		posEnd = e;

		transform.position = s;

		Vector3 v3 = e - s;
		v3.Normalize ();
		float angle = Mathf.Atan2 (v3.y, v3.x) * Mathf.Rad2Deg;
		// Rotating local right toward the end lets Update move along the path with a plain
		// Translate.
		transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);

		moving = true;
	}

	void Update()
	{
		if (moving == true)
		{
			transform.Translate (Vector3.right * speed * Time.deltaTime);

			// A tolerance is needed because each step covers speed times frame time and rarely
			// lands exactly on the end; a long frame's step past the end stops it too.
			if (Vector3.Distance (transform.position, posStart) >= Vector3.Distance (posStart, posEnd) - 0.2f) 
			{
				moving = false;

				_renderer.enabled = false;

				// The guide stays hidden for 3 seconds, then restarts from posStart.
				Invoke ("ResetMoving",3f);
			}


		}
	}

	private void ResetMoving()
	{
		_renderer.enabled = true;
		transform.position = posStart;
		moving = true;
	}
}
