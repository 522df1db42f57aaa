using UnityEngine;

public class ItemDrag : MonoBehaviour
{
	Vector3 Distance;
	float PosX;
	float PosY;

	void OnMouseDown ()
	{
		// Stores the object's screen position and the touch offset from it, so dragging keeps the
		// grab point under the finger.
		Distance = Camera.main.WorldToScreenPoint (transform.position);
		PosX = Input.mousePosition.x - Distance.x;
		PosY = Input.mousePosition.y - Distance.y;
	}

	void OnMouseDrag ()
	{
		// Reusing the original screen depth keeps the object at the same distance from the camera.
		Vector3 CurrentScreenPoint = new Vector3 (Input.mousePosition.x - PosX, Input.mousePosition.y - PosY, Distance.z);
		Vector3 CurrentPoint = Camera.main.ScreenToWorldPoint (CurrentScreenPoint);
		transform.position = CurrentPoint;
	}
}
