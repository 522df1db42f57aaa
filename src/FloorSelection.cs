/*
 * Drives the floor-selection screen from saved PlayerPrefs values. On start it reads the
 * unlocked-floor count to reveal built floor meshes and hide stars, shows the stored coin balance,
 * and offers the next purchasable block. A tutorial appears on the first visit only.
 * MemoryFunction runs first and calls BuildingCosting itself, so both read the same stored values.
 * The help, back and tutorial buttons toggle panels and play a click sound; back also loads the
 * main menu asynchronously behind a loading dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FloorSelection : MonoBehaviour
{

	[Header("Buttons")]
	public GameObject HelpButton;
	public GameObject BackButton;
	public GameObject HelpBox;

	[Header("Dialogs")]
	public GameObject LoadingDailog;

	[Header("Sounds")]
	public AudioSource SFXPlayer;
	public AudioClip ClickSound;

	[Header("MemoryFunction")]
	public MeshRenderer[] BlockAMeshes;
	public MeshRenderer BlockB;
	public MeshRenderer BlockC;
	public MeshRenderer BlockD;
	public MeshRenderer BlockE;
	public MeshRenderer BlockF;
	public GameObject[] BuildingStars;

	[Header("Economy")]
	public Text Coins;
	/// <summary>
	/// Indexed by FloorsUnlocked minus one, so entry 0 is the block offered while one floor is
	/// unlocked.
	/// </summary>
	public GameObject[] BuildingBlocks;

	[Header("Tutorial")]
	public GameObject TutorialCharacter;
	public Text TutorialText;
	public int TutorialNo;
	public string[] TutorialTextMessages;


	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	void Start ()
	{
		MemoryFunction ();
		// A key that was never set reads as 0, so a fresh save shows 0 coins unless it was seeded
		// earlier.
		Coins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		// The flag is set right after the tutorial is shown, so it appears only on the first visit
		// to this screen.
		if (PlayerPrefs.GetInt ("TutorialA") == 0) {
			Tutorial ();
			PlayerPrefs.SetInt ("TutorialA", 1);
		}
	}

	public void HelpButtonFunc ()
	{
		SFXPlayer.PlayOneShot (ClickSound);
		HelpButton.SetActive (false);
		HelpBox.SetActive (true);
	}

	public void OkayHelpButton ()
	{
		SFXPlayer.PlayOneShot (ClickSound);
		HelpButton.SetActive (true);
		HelpBox.SetActive (false);
	}

	public void BackButtonFunc ()
	{
		SFXPlayer.PlayOneShot (ClickSound);
		StartCoroutine (Loading ("MainMenu"));
	}

	IEnumerator Loading (string LevelName)
	{
		LoadingDailog.SetActive (true);
		asyncLevelLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (LevelName);
		// Yielding the AsyncOperation ends the coroutine once the scene has loaded; the dialog
		// stays up until the scene switch removes it.
		yield return asyncLevelLoad;
	}

	public void MemoryFunction ()
	{
		int FloorsUnlocked = PlayerPrefs.GetInt ("FloorsUnlocked");
		// Each branch is cumulative: for example, a stored 3 enables all A meshes plus B and C,
		// both renderer and object. A value of 0, or one above 6, matches no branch and reveals
		// nothing.
		if (FloorsUnlocked == 1) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
		} else if (FloorsUnlocked == 2) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
			BlockB.enabled = true;
			BlockB.gameObject.SetActive (true);
		} else if (FloorsUnlocked == 3) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
			BlockB.enabled = true;
			BlockC.enabled = true;
			BlockB.gameObject.SetActive (true);
			BlockC.gameObject.SetActive (true);
		} else if (FloorsUnlocked == 4) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
			BlockB.enabled = true;
			BlockC.enabled = true;
			BlockD.enabled = true;
			BlockB.gameObject.SetActive (true);
			BlockC.gameObject.SetActive (true);
			BlockD.gameObject.SetActive (true);
		} else if (FloorsUnlocked == 5) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
			BlockB.enabled = true;
			BlockC.enabled = true;
			BlockD.enabled = true;
			BlockE.enabled = true;
			BlockB.gameObject.SetActive (true);
			BlockC.gameObject.SetActive (true);
			BlockD.gameObject.SetActive (true);
			BlockE.gameObject.SetActive (true);
		} else if (FloorsUnlocked == 6) {
			for (int i = 0; i < BlockAMeshes.Length; i++) {
				BlockAMeshes [i].enabled = true;
			}
			BlockB.enabled = true;
			BlockC.enabled = true;
			BlockD.enabled = true;
			BlockE.enabled = true;
			BlockF.enabled = true;
			BlockB.gameObject.SetActive (true);
			BlockC.gameObject.SetActive (true);
			BlockD.gameObject.SetActive (true);
			BlockE.gameObject.SetActive (true);
			BlockF.gameObject.SetActive (true);
		}
		// FloorsUnlocked indexes BuildingStars directly, so the array needs at least as many
		// entries as the highest stored value, or this throws.
		for (int i = 0; i < FloorsUnlocked; i++) {
			BuildingStars [i].SetActive (false);
		}
		BuildingCosting ();
	}

	public void BuildingCosting ()
	{
		
		// A block is offered only when the balance is 3000 or more. With 4000 coins and 2 floors
		// unlocked, entry 1 and its first child become active. Every branch does the same thing,
		// and a count of 0 or 6 matches none, so nothing is offered.
		int Balance = PlayerPrefs.GetInt ("Coins");
		int FloorsUnlocked = PlayerPrefs.GetInt ("FloorsUnlocked");
		if (Balance >= 3000) {
			if (FloorsUnlocked == 1) {
				BuildingBlocks [FloorsUnlocked - 1].SetActive (true);
				BuildingBlocks [FloorsUnlocked - 1].transform.GetChild (0).gameObject.SetActive (true);
			} else if (FloorsUnlocked == 2) {
				BuildingBlocks [FloorsUnlocked - 1].SetActive (true);
				BuildingBlocks [FloorsUnlocked - 1].transform.GetChild (0).gameObject.SetActive (true);
			} else if (FloorsUnlocked == 3) {
				BuildingBlocks [FloorsUnlocked - 1].SetActive (true);
				BuildingBlocks [FloorsUnlocked - 1].transform.GetChild (0).gameObject.SetActive (true);
			} else if (FloorsUnlocked == 4) {
				BuildingBlocks [FloorsUnlocked - 1].SetActive (true);
				BuildingBlocks [FloorsUnlocked - 1].transform.GetChild (0).gameObject.SetActive (true);
			} else if (FloorsUnlocked == 5) {
				BuildingBlocks [FloorsUnlocked - 1].SetActive (true);
				BuildingBlocks [FloorsUnlocked - 1].transform.GetChild (0).gameObject.SetActive (true);
			}
		}
	}

	public void UnlockAllButton ()
	{
		// Requests in-app product index 1 from the purchase controller singleton.
		GSF_InAppController.Instance.BuyInAppProduct (1);
	}


	void Tutorial ()
	{
		TutorialCharacter.SetActive (true);
	}

	public void NextTutorial ()
	{
		// Shows message TutorialNo and then advances. With three messages, the first three calls
		// show entries 0 to 2 and the fourth hides the character.
		if (TutorialNo < TutorialTextMessages.Length) {
			TutorialText.text = TutorialTextMessages [TutorialNo];
			TutorialNo++;
		} else {
			TutorialCharacter.SetActive (false);
		}
	}
}
