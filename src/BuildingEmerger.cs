/*
 * Handles clicks on a building marker in two stages. While FloorsUnlocked is below BlockNumber,
 * the first click buys the block: it deducts coins, reveals the mesh, swaps the particles and
 * raises FloorsUnlocked. A later click fires the camera's EnterBuilding trigger and, after 1.5
 * seconds, loads RoomSelection behind the loading screen. The once and twice flags let each stage
 * run at most once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ConsoliDLL;

public class BuildingEmerger : MonoBehaviour
{
    [Header("Building Apperance")]
    MeshRenderer Renderer;
    GameObject StarParticles;
    GameObject AppearParticles;
    public int BlockNumber;
    Animator CameraAnimator;
    public int FloorSelectionNumber;

    [Header("Audio")]
    public AudioSource AudioPlayer;
    public AudioClip EmergeSound;
    public AudioClip BuildingEnterSound;

    [Header("Loader")]
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    public GameObject LoadingScreen;

    [Header("PriceDeduction")]
    public Text CoinText;
    public FloorSelection FSManager;
    bool once = false;
    bool twice;

    // Start is called before the first frame update
    void Start()
    {
        // Start expects child 0 to be the star particles and child 1 the appear particles, and the
        // main camera to carry an Animator.
        Renderer = GetComponent<MeshRenderer>();
        StarParticles = gameObject.transform.GetChild(0).gameObject;
        AppearParticles = gameObject.transform.GetChild(1).gameObject;
        CameraAnimator = Camera.main.gameObject.GetComponent<Animator>();
        
    }
    private void OnMouseDown()
    {
        OnClickIndicator();
    }
    public void OnClickIndicator()
    {
        if(PlayerPrefs.GetInt("FloorsUnlocked") < BlockNumber)
        {
            if (!once)
            {
                int money = PlayerPrefs.GetInt("Coins");
                // A fixed 3000 coins is taken; for example, 5000 stored coins become 2000.
                money -= 3000;
                PlayerPrefs.SetInt("Coins", money);
                CoinText.text = PlayerPrefs.GetInt("Coins").ToString();
                Renderer.enabled = true;
                StarParticles.SetActive(false);
                AppearParticles.SetActive(true);
                AudioPlayer.PlayOneShot(EmergeSound);

                // With 0 unlocked and BlockNumber 1, this raises FloorsUnlocked to 1, so the next
                // click fails the outer check (1 < 1) and enters through the final else branch.
                int FloorsUnlocked = PlayerPrefs.GetInt("FloorsUnlocked");
                FloorsUnlocked++;
                PlayerPrefs.SetInt("FloorsUnlocked", FloorsUnlocked);
                FSManager.BuildingCosting();

                // Block 1 also shows the meshes on children 2 to 5, so it needs at least six
                // children.
                if (BlockNumber == 1)
                {
                    gameObject.transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    gameObject.transform.GetChild(3).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    gameObject.transform.GetChild(4).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    gameObject.transform.GetChild(5).gameObject.GetComponent<MeshRenderer>().enabled = true;
                }

                // Both particle objects are destroyed one second after the purchase, and
                // DestroyParticles is scheduled only here.
                Invoke("DestroyParticles", 1);
                once = true;
            }
            else if (once && !twice)
            {
                twice = true;
                CameraAnimator.SetTrigger("EnterBuilding");
                AudioPlayer.PlayOneShot(BuildingEnterSound);
                // A FloorSelectionNumber of 0 still plays the entry animation and sound but loads
                // no scene.
                if (FloorSelectionNumber != 0)
                {
                    Invoke("LoadGamePlay", 1.5f);
                }
            }
        }
        else if (!twice)
        {
            twice = true;
            CameraAnimator.SetTrigger("EnterBuilding");
            AudioPlayer.PlayOneShot(BuildingEnterSound);
            if (FloorSelectionNumber != 0)
            {
                Invoke("LoadGamePlay", 1.5f);
            }
        }
    }
    void DestroyParticles()
    {
        Destroy(AppearParticles);
        Destroy(StarParticles);
    }
    void LoadGamePlay()
    {
        // The chosen floor is saved in PlayerPrefs before the load starts, so the next scene can
        // read it.
        PlayerPrefs.SetInt("FloorSelected", FloorSelectionNumber);
        StartCoroutine(Loading("RoomSelection"));
    }
    IEnumerator Loading(string LevelName)
    {
        LoadingScreen.SetActive(true);
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        // Yielding the AsyncOperation suspends the coroutine until the scene finishes loading.
        yield return asyncLevelLoad;
    }
}
