/*
 * Runs one room of play. Start turns the 1-based floor and room saved in PlayerPrefs into child
 * indices, activates that room and its interface, and puts both cameras at the room's CameraAngle.
 * Play then steps through the room's items by PhaseIncrementor, showing one item slot and its UI
 * dragger at a time. After the last item, a chain of timed Invokes shows the screenshot overlay,
 * flashes the room light, awards coins and logs completion. The static instance points at the most
 * recently started manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public GameObject InterfaceManager;
	private int SelectedFloor;
	private int SelectedRoom;
	private RoomManager RoomManagement;

	[Header("User Interface")]
	public GameObject ScreenShotCamera;
	public GameObject ScreenShooter;
	public GameObject OriginalScreenOverlay;
	public GameObject Character;
	public Text CharacterText;
	public GameObject PauseScreen;
	public GameObject LoadingScreen;
	public Text CoinsText;

	[Header("Level Management")]
	public GameObject Floors;
	public GameObject DesignButton;
	public GameObject NextButton;
	/// <summary>
	/// Current item phase, used as the shared index into the room's ItemPositions and UIDraggers
	/// arrays.
	/// </summary>
	private int PhaseIncrementor;
	public int SelectedItem;

	[Header("Animator")]
	public RuntimeAnimatorController RAC;

	[Header("Sound Manager")]
	public AudioSource SFXManager;
	public AudioSource MusicPlayer;
	public AudioClip PopUpSuccessful;
	public AudioClip ForwardAudio;
	public AudioClip NextAnimationAudio;
	public AudioClip DesignButtonAudio;
	public AudioClip CameraClickAudio;
	public AudioClip PopUpFailure;

	void Start ()
	{
		Singleton ();
		// Time.timeScale is global and survives scene loads, so a restart from the pause screen,
		// which sets it to 0, would otherwise start frozen.
		Time.timeScale = 1.0f;
		LevelResetter ();
		// Stored values are 1-based: floor 1, room 1 become child indices 0 and 0.
		SelectedFloor = PlayerPrefs.GetInt ("FloorSelected") - 1;
		SelectedRoom = PlayerPrefs.GetInt ("RoomSelected") - 1;
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Room Number " + PlayerPrefs.GetInt ("RoomSelected").ToString ());
		ActivateLevel ();
	}


	void ActivateLevel ()
	{
		Floors.transform.GetChild (SelectedFloor).gameObject.SetActive (true);
		// Expects Floors to hold one child per floor, whose first child holds one child per room
		// carrying a RoomManager.
		Floors.transform.GetChild (SelectedFloor).GetChild (0).GetChild (SelectedRoom).gameObject.SetActive (true);
		RoomManagement = Floors.transform.GetChild (SelectedFloor).GetChild (0).GetChild (SelectedRoom).gameObject.GetComponent<RoomManager> ();
		CharacterText.text = RoomManagement.LevelMessage;
		Camera.main.gameObject.transform.position = RoomManagement.CameraAngle.transform.position;
		Camera.main.gameObject.transform.rotation = RoomManagement.CameraAngle.transform.rotation;
		Debug.Log (Camera.main.gameObject.transform.position);
		Debug.Log ("Camera Position");
		Camera.main.gameObject.SetActive (true);
		ScreenShotCamera.transform.position = RoomManagement.CameraAngle.transform.position;
		ScreenShotCamera.transform.rotation = RoomManagement.CameraAngle.transform.rotation;
		InterfaceManager.transform.GetChild (SelectedFloor).gameObject.SetActive (true);
		InterfaceManager.transform.GetChild (SelectedFloor).GetChild (SelectedRoom).gameObject.SetActive (true);
		// A new Animator is added on each scene load; PlayCameraAnimation fires triggers on it
		// through RAC.
		Camera.main.gameObject.AddComponent<Animator> ().runtimeAnimatorController = RAC;
	}

	public void DesignButtonClick ()
	{
		Character.SetActive (false);
		RoomManagement.ItemPositions [PhaseIncrementor].SetActive (true);
		RoomManagement.UIDraggers [PhaseIncrementor].SetActive (true);
		DesignButton.SetActive (false);
		SFXManager.PlayOneShot (DesignButtonAudio);
	}

	public void NextItemPlacement ()
	{
		RoomManagement.ItemPositions [PhaseIncrementor].SetActive (false);
		RoomManagement.UIDraggers [PhaseIncrementor].SetActive (false);
		SFXManager.PlayOneShot (ForwardAudio);
		PhaseIncrementor++;
		Debug.Log (PhaseIncrementor);
		// With NumberOfItems 3, phases 0, 1 and 2 are shown; the third call raises the index to 3
		// and starts the screenshot chain. Next is hidden either way until ActivateNextButton
		// runs.
		if (PhaseIncrementor < RoomManagement.NumberOfItems) {
			RoomManagement.ItemPositions [PhaseIncrementor].SetActive (true);
			RoomManagement.UIDraggers [PhaseIncrementor].SetActive (true);
			NextButton.SetActive (false);
		} else {
			NextButton.SetActive (false);
			ScreenShotCamera.SetActive (true);
			// Timed chain: 1 s to the overlay, then 0.5 s to the shot trigger and light, then 1 s
			// to the reward. Invoke runs on scaled time, so pausing holds the chain.
			Invoke ("ActivateScreenShooter", 1.0f);
		}
	}

	void Singleton ()
	{
		instance = this;
	}

	void LevelResetter ()
	{
		PhaseIncrementor = 0;
	}

	void ActivateScreenShooter ()
	{
		ScreenShooter.SetActive (true);
		Invoke ("ScreenShot", 0.5f);
	}

	void ScreenShot ()
	{
		ScreenShooter.GetComponent<Animator> ().SetTrigger ("ScreenShot");
		RoomManagement.ShotLight.SetActive (true);
		Invoke ("RemoveShotLight", 1.0f);
	}

	void RemoveShotLight ()
	{
		// Adds 1000 to the stored balance and displays it; for example, 4000 becomes 5000.
		int PresentAmount = PlayerPrefs.GetInt ("Coins");
		PresentAmount = PresentAmount + 1000;
		PlayerPrefs.SetInt ("Coins", PresentAmount);
		CoinsText.text = PresentAmount.ToString ();
		SFXManager.PlayOneShot (CameraClickAudio);
		RoomManagement.ShotLight.SetActive (false);
		OriginalScreenOverlay.SetActive (true);

		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			ConsoliAds.Instance.ShowInterstitial (3);
		}
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, "Room Number " + PlayerPrefs.GetInt ("RoomSelected").ToString () + " Completed");
	}

	public void PlayCameraAnimation (string TriggerAndTime)
	{
		NextButton.SetActive (false);
		// The last character is the delay in whole seconds and the rest is the trigger name:
		// "Zoom3" gives trigger "Zoom" and 3 seconds. Only one digit fits, and a non-digit there
		// makes Convert.ToInt32 throw.
		float TimeFloat = Convert.ToInt32 (TriggerAndTime.Substring (TriggerAndTime.Length - 1));
		Debug.Log (TimeFloat);
		TriggerAndTime = TriggerAndTime.Remove (TriggerAndTime.Length - 1);
		Camera.main.gameObject.GetComponent<Animator> ().SetTrigger (TriggerAndTime);
		SFXManager.PlayOneShot (NextAnimationAudio);
		// Captures the UI object selected at click time and deactivates it once the delay has
		// passed.
		StartCoroutine (ReActivateNextButton (EventSystem.current.currentSelectedGameObject, TimeFloat)); 
	}

	IEnumerator ReActivateNextButton (GameObject GO, float TimeFloat)
	{
		yield return new WaitForSeconds (TimeFloat);
		GO.SetActive (false);
	}

	public void PlayPopUpSuccessfulSound ()
	{
		SFXManager.PlayOneShot (PopUpSuccessful);
	}

	public void PlayPopUpFailureSound ()
	{
		SFXManager.PlayOneShot (PopUpFailure);
	}

	public void ActivateNextButton ()
	{
		NextButton.SetActive (true);
	}

	public void Pause ()
	{
		PauseScreen.SetActive (true);
		MusicPlayer.mute = true;
		// A zero time scale also stalls WaitForSeconds and pending Invokes until Resume restores
		// 1.
		Time.timeScale = 0.0f;
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			ConsoliAds.Instance.ShowInterstitial (2);
		}
	}

	public void Resume ()
	{
		PauseScreen.SetActive (false);
		MusicPlayer.mute = false;
		Time.timeScale = 1.0f;
	}

	public void Restart ()
	{
		LoadingScreen.SetActive (true);
		SceneManager.LoadSceneAsync ("Gameplay");
	}

	public void Menu ()
	{
		LoadingScreen.SetActive (true);
		SceneManager.LoadSceneAsync ("MainMenu");
	}
}
