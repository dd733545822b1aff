/*
 * Draws a laser segment between two world points with a LineRenderer, shows two end dots, and
 * activates checkpoints the segment crosses. AddPoints does all the work, ResetLaser hides the
 * laser, and disabling also hides the dots.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;
using DG.Tweening;

public class LaserScript : MonoBehaviour {

	public LineRenderer lineRenderer;
	private LayerMask maskCheckPoint;
	public GameObject[] DotGo;
	public LaserDirection laserDirection;

	void Awake()
	{
		// NameToLayer gives a layer index, not a mask, so the linecast shifts it into a bitmask.
		maskCheckPoint = LayerMask.NameToLayer("CHECKPOINT");
		 
		lineRenderer.sortingLayerName = "Laser";
		lineRenderer.sortingOrder = 1;
	}

	public void ResetLaser()
	{
		gameObject.SetActive(false);
		lineRenderer.SetVertexCount(0);
	}

	void OnDisable()
	{
		DotGo[0].SetActive(false);
		DotGo[1].SetActive(false);
	}

	public void AddPoints(Vector3[] positions)
	{
		// At least two positions are required; only the first two place the dots, set the
		// direction and bound the linecast.
		DotGo[0].SetActive(true);
		DotGo[0].transform.position = positions[0];
		DotGo[1].SetActive(true);
		DotGo[1].transform.position = positions[1];

		laserDirection.SETUP(positions[0],positions[1]);
		// apply points to line renderer
		var pos1 = new Vector3[positions.Length];
		for( int i = 0 ; i < positions.Length; i++)
			pos1[i] = transform.InverseTransformPoint(positions[i]);
		lineRenderer.SetVertexCount(pos1.Length);
		lineRenderer.SetPositions(pos1);
		// testing raycast for check point
		RaycastHit2D[] hits = Physics2D.LinecastAll(positions[0],positions[1], 1 << maskCheckPoint);

		if (hits.Length == 0) {
			return;
		} 

		foreach (var hit in hits) {
			if (hit.collider!=null&&hit.collider.tag=="CheckPoint") {
		 
				var checkPointScript = hit.collider.GetComponent<CheckPointScript>();

				checkPointScript.OnActive();
			}
		}
	}
}
