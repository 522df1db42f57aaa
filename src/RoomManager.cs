/*
 * Holds per-room data that GameManager reads: phase-indexed items and draggers, the item count,
 * the flash light, the camera pose and the message.
 */
using UnityEngine;

public class RoomManager:MonoBehaviour
{
	public GameObject[] ItemPositions;
	public GameObject[] UIDraggers;
	[Header("Misc Items")]
	public GameObject ShotLight;
	public GameObject CameraAngle;
	public int NumberOfItems;
	public string LevelMessage;

	void Start ()
	{
	}
}
