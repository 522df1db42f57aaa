using UnityEngine;

public class ItemGenerator : MonoBehaviour {
	public GameObject ItemA;
	bool ItemMove;
	GameObject Temp;
	GameObject MovableObject;

	void Update(){
		if (ItemMove) {
			// The screen-space mouse position is used directly as the world position, so this only
			// lines up with a screen-space parent.
			MovableObject.transform.position = Input.mousePosition;
		}
	}
	public void OnPointItemA(){
		Vector3 temp=new Vector3 (Input.mousePosition.x,Input.mousePosition.y,0);
		Temp = Instantiate (ItemA, temp, Quaternion.identity);
		// Spawned items are scaled to a tenth of their prefab size.
		Temp.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);

	}
	public void ChangeItemPosition(){
		MovableObject = Temp;
		ItemMove = true;
	}
}
