/*
 * Lets the user drag this object with the mouse while it keeps its original distance from the main
 * camera.
 */
using UnityEngine;

public class ItemDrag : MonoBehaviour
{
	Vector3 ScreenPosition;
	float OffsetX;
	float OffsetY;

	void OnMouseDown ()
	{
		ScreenPosition = Camera.main.WorldToScreenPoint (transform.position);
		// The offset keeps the grab point under the cursor instead of snapping the object's centre
		// to it.
		OffsetX = Input.mousePosition.x - ScreenPosition.x;
		OffsetY = Input.mousePosition.y - ScreenPosition.y;
	}

	void OnMouseDrag ()
	{
		Vector3 CurrentScreenPoint = new Vector3 (Input.mousePosition.x - OffsetX, Input.mousePosition.y - OffsetY, ScreenPosition.z);
		Vector3 CurrentPoint = Camera.main.ScreenToWorldPoint (CurrentScreenPoint);
		transform.position = CurrentPoint;
	}
}
