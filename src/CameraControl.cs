/*
 * Frames the main orthographic camera so that a given width plus a fixed margin spans the screen.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	private Camera cameraMain;
	private float ratio;
	private float sizeOr;
	private float sizeFix = 2.58f;

	void Awake()
	{
		cameraMain = Camera.main;

		ratio = cameraMain.aspect;
	}

	public void SETUP(Vector3 pivot,Vector2 sizeCam)
	{
		float sizeX = sizeCam.x + sizeFix;

		// Width divided by aspect gives the visible height: 7.42 + 2.58 = 10 at aspect 2 gives
		// height 5, so the orthographic size is 2.5.
		float s = sizeX * (1f/ratio);

		sizeOr = s/2;

		cameraMain.transform.position = pivot;
		cameraMain.orthographicSize =  sizeOr;

	}
}
