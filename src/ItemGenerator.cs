/*
 * Spawns ItemA at the pointer at one-tenth scale; after ChangeItemPosition, the last spawned copy
 * follows the pointer every frame.
 */
using UnityEngine;

public class ItemGenerator : MonoBehaviour {
	public GameObject ItemA;
	bool ItemMove;
	GameObject SpawnedItem;
	GameObject MovableObject;

	void Update(){
		if (ItemMove) {
			// Copies raw screen pixel coordinates into the world position.
			MovableObject.transform.position = Input.mousePosition;
		}
	}
	public void OnPointItemA(){
		Vector3 position=new Vector3 (Input.mousePosition.x,Input.mousePosition.y,0);
		SpawnedItem = Instantiate (ItemA, position, Quaternion.identity);
		SpawnedItem.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);

	}
	public void ChangeItemPosition(){
		MovableObject = SpawnedItem;
		ItemMove = true;
	}
}
