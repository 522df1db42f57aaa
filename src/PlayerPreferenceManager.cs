/*
 * Seeds every saved setting on first launch. FirstTimeStart reads 0 when the key was never set, so
 * the block runs once and then marks itself done. It stores 1-based floor and room selections, no
 * unlocked floors, all tutorials pending and a starting balance of 4000 coins.
 */
using UnityEngine;

public class PlayerPreferenceManager : MonoBehaviour
{

	void Start () {
		if (PlayerPrefs.GetInt ("FirstTimeStart") == 0) {
			PlayerPrefs.SetInt ("FirstTimeStart", 1);
			PlayerPrefs.SetInt ("FloorSelected", 1);
			PlayerPrefs.SetInt ("RoomSelected", 1);
			PlayerPrefs.SetInt ("FloorsUnlocked", 0);
			PlayerPrefs.SetInt ("TutorialA", 0);
			PlayerPrefs.SetInt ("TutorialB", 0);
			PlayerPrefs.SetInt ("TutorialC", 0);
			PlayerPrefs.SetInt ("Coins", 4000);


			// Sixteen room-clear flags, one per room, all starting at 0.
			PlayerPrefs.SetInt ("RoomCleared1",0);
			PlayerPrefs.SetInt ("RoomCleared2",0);
			PlayerPrefs.SetInt ("RoomCleared3",0);
			PlayerPrefs.SetInt ("RoomCleared4",0);
			PlayerPrefs.SetInt ("RoomCleared5",0);
			PlayerPrefs.SetInt ("RoomCleared6",0);
			PlayerPrefs.SetInt ("RoomCleared7",0);
			PlayerPrefs.SetInt ("RoomCleared8",0);
			PlayerPrefs.SetInt ("RoomCleared9",0);
			PlayerPrefs.SetInt ("RoomCleared10",0);
			PlayerPrefs.SetInt ("RoomCleared11",0);
			PlayerPrefs.SetInt ("RoomCleared12",0);
			PlayerPrefs.SetInt ("RoomCleared13",0);
			PlayerPrefs.SetInt ("RoomCleared14",0);
			PlayerPrefs.SetInt ("RoomCleared15",0);
			PlayerPrefs.SetInt ("RoomCleared16",0);


		}
	}
}
