/*
 * Runs the room-selection screen. It shows one floor at a time, saved 1-based as FloorSelected,
 * and the arrows step between floors 0 to 5, with an arrow hidden at either end. Room buttons
 * become interactable up to a count derived from FloorsUnlocked. Picking a room saves its index
 * and loads gameplay. A tutorial overlay hides the floors on the first visit only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class RoomSelection : MonoBehaviour
{
	public GameObject Floors;
	private int ActiveFloor;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject LoadingScreen;
	public AudioSource AudioPlayer;
	public AudioClip ClickSound;
	public GameObject HelpMessage;
	public GameObject HelpIcon;
	public GameObject TutorialCharacter;
	public GameObject FloorMenu;

	[Header("Interactive Buttons")]
	public Button[] InterActiveButtons;

	void Awake ()
	{
		ActiveFloor = PlayerPrefs.GetInt ("FloorSelected") - 1;
		Floors.transform.GetChild (ActiveFloor).gameObject.SetActive (true);
		// This only hides the arrow for the end the screen starts at; the other arrow keeps its
		// scene state until CheckEnds runs.
		FloorScrollCheck ();
		MemoryFunction ();
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Room Selection");
		if (PlayerPrefs.GetInt ("TutorialB") == 0) {
			Tutorial ();
			PlayerPrefs.SetInt ("TutorialB", 1);
		}
	}

	public void PlayClickSound ()
	{
		AudioPlayer.PlayOneShot (ClickSound);
	}

	public void SelectRoom (int RoomIndex)
	{
		
		PlayClickSound ();
		// GameManager subtracts 1 from this value, so buttons pass 1-based room numbers.
		PlayerPrefs.SetInt ("RoomSelected", RoomIndex);
		LoadingScreen.SetActive (true);
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			ConsoliAds.Instance.ShowInterstitial (1);
		}
		SceneManager.LoadSceneAsync ("GamePlay");
	}

	public void FloorScrollCheck ()
	{
		if (ActiveFloor == 0) {
			LeftButton.SetActive (false);
		} else if (ActiveFloor == 5) {
			RightButton.SetActive (false);
		}
	}

	public void RightSwipe ()
	{
		// Relies on CheckEnds hiding the right arrow at floor 5 to keep ActiveFloor within the
		// Floors children.
		Floors.transform.GetChild (ActiveFloor).gameObject.SetActive (false);
		ActiveFloor = ActiveFloor + 1;
		PlayerPrefs.SetInt ("FloorSelected", ActiveFloor + 1);
		Floors.transform.GetChild (ActiveFloor).gameObject.SetActive (true);
		CheckEnds ();
	}

	public void LeftSwipe ()
	{
		Floors.transform.GetChild (ActiveFloor).gameObject.SetActive (false);
		ActiveFloor = ActiveFloor - 1;
		PlayerPrefs.SetInt ("FloorSelected", ActiveFloor + 1);
		Floors.transform.GetChild (ActiveFloor).gameObject.SetActive (true);
		CheckEnds ();
	}

	public void CheckEnds ()
	{
		// The click sound plays here, so each swipe sounds once.
		PlayClickSound ();
		if (ActiveFloor == 5) {
			RightButton.SetActive (false);
		} else {
			RightButton.SetActive (true);
		}

		if (ActiveFloor == 0) {
			LeftButton.SetActive (false);
		} else {
			LeftButton.SetActive (true);
		}
	}

	public void HelpButtonFunc ()
	{
		PlayClickSound ();
		HelpMessage.SetActive (true);
		HelpIcon.SetActive (false);
	}

	public void OkayHelpButton ()
	{
		PlayClickSound ();
		HelpIcon.SetActive (true);
		HelpMessage.SetActive (false);
	}

	public void BackButton ()
	{
		PlayClickSound ();
		LoadingScreen.SetActive (true);
		SceneManager.LoadSceneAsync ("MainMenu");
	}

	void MemoryFunction ()
	{
		int ActiveNO = 0;
		int FloorsUnlocked = PlayerPrefs.GetInt ("FloorsUnlocked");
		// Room counts are cumulative: for example, 3 unlocked floors enable buttons 0 to 7, which
		// is 8 buttons; 0 or any unlisted value enables none.
		if (FloorsUnlocked == 1) {
			ActiveNO = 3;
		} else if (FloorsUnlocked == 2) {
			ActiveNO = 6;
		} else if (FloorsUnlocked == 3) {
			ActiveNO = 8;
		} else if (FloorsUnlocked == 4) {
			ActiveNO = 11;
		} else if (FloorsUnlocked == 5) {
			ActiveNO = 14;
		} else if (FloorsUnlocked == 6) {
			ActiveNO = 16;
		}
		for (int i = 0; i < ActiveNO; i++) {
			InterActiveButtons [i].interactable = true;
		}
	}

	void Tutorial ()
	{
		Floors.SetActive (false);
		TutorialCharacter.SetActive (true);
	}

	public void OkayTutorial ()
	{
		TutorialCharacter.SetActive (false);
		Floors.SetActive (true);
	}
}
