/*
 * Handles the main-menu buttons. Play shows an interstitial unless ads were removed, then loads
 * floor selection behind a loading dialog. The other buttons buy ad removal or open store pages.
 * Each plays a click sound first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour
{
	public GameObject LoadingDailog;

	public AudioSource SFXPlayer;
	public AudioClip ClickSound;

	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	void Start ()
	{
		// Restores normal time, since a pause elsewhere can leave the global time scale at 0
		// across scene loads.
		Time.timeScale = 1.0f;
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Main Menu");
		// Turns off screen dimming for the rest of the session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void PlayButton ()
	{
		PlayClickSound ();
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			ConsoliAds.Instance.ShowInterstitial (0);
		}
		StartCoroutine (Loading ("FloorSelection"));
		
	}

	public void RemoveAdsButton ()
	{
		PlayClickSound ();
		GSF_InAppController.Instance.BuyInAppProduct (0);
	}

	public void MoreGamesButton ()
	{
		PlayClickSound ();
		Application.OpenURL ("http://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void RateUsButton ()
	{
		PlayClickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.tower.design.construction");
	}

	IEnumerator Loading (string LevelName)
	{
		LoadingDailog.SetActive (true);
		asyncLevelLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (LevelName);
		yield return asyncLevelLoad;
	}

	public void PlayClickSound ()
	{
		SFXPlayer.PlayOneShot (ClickSound);
	}
}
