/*
 * Loads the scene named NextScene after a delay set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class SplashLoader : MonoBehaviour
{
	public float SecondsBeforeLoadingNextScene;
	public string NextScene;

	void Start ()
	{
		// The delay is counted in scaled seconds.
		Invoke ("LoadNextScreen", SecondsBeforeLoadingNextScene);
	}

	void LoadNextScreen ()
	{
		SceneManager.LoadSceneAsync (NextScene);
	}
}
