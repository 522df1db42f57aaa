/*
 * Drags whatever collider the mouse presses on across a camera-facing plane through the object,
 * keeping the initial grab offset; releasing the button clears the selection.
 */
using UnityEngine;

public class QualenexTouchManager : MonoBehaviour
{
	private GameObject gObj;
	private Plane objPlane;
	private Vector3 offset;

	private Ray GenerateMouseRay ()
	{
		Vector3 mousePosFar = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane);
		Vector3 mousePosNear = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane);

		Vector3 mousePosF = Camera.main.ScreenToWorldPoint (mousePosFar);
		Vector3 mousePosN = Camera.main.ScreenToWorldPoint (mousePosNear);

		// The ray runs from the cursor's point on the near clip plane toward its point on the far
		// plane.
		return new Ray (mousePosN, mousePosF - mousePosN);
	}


	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = GenerateMouseRay ();
			RaycastHit hit;

			if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
				gObj = hit.transform.gameObject;
				// The plane's normal points back at the camera, so dragging moves the object
				// parallel to the view without changing its depth.
				objPlane = new Plane (Camera.main.transform.forward * -1, gObj.transform.position);
				Ray mRay = Camera.main.ScreenPointToRay (Input.mousePosition);
				float rayDistance;
				objPlane.Raycast (mRay, out rayDistance);

				offset = gObj.transform.position - mRay.GetPoint (rayDistance);
			}
		} else if (Input.GetMouseButton (0) && gObj) {

			Ray mRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			float rayDistance;

			// The raycast fails when the ray is parallel to the plane or points away from it, and
			// the object then stays put for that frame.
			if (objPlane.Raycast (mRay, out rayDistance)) {
				gObj.transform.position = mRay.GetPoint (rayDistance) + offset;
			}
		} else if (Input.GetMouseButtonUp (0) && gObj) {
			gObj = null;
		}

	}
}
