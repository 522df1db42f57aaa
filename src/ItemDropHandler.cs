/*
 * Handles items dropped outside this panel by raycasting from the main camera into the scene. A
 * hit on a BoxPosition collider plays a success sound, enables the next button and shows only the
 * selected item at the collider's position and rotation. Any other hit plays a failure sound.
 * SelectedItem is read as one-based, so Index 1 selects Items[0].
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ConsoliDLL;

public class ItemDropHandler : MonoBehaviour, IDropHandler
{
    public GameObject[] Items;
    public GameObject[] ItemPositions;
    public GameObject AppearParticles;
    public void OnDrop(PointerEventData eventData)
    {
        RectTransform invPanel = transform as RectTransform;

        // Drops still inside this panel's rectangle are ignored.
        if (!RectTransformUtility.RectangleContainsScreenPoint(invPanel, Input.mousePosition))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray reaches at most 1000 units, and nothing happens unless this object is tagged
            // ItemImage.
            if (Physics.Raycast(ray, out hit, 1000) && gameObject.tag == "ItemImage")
            {
                if (hit.collider.tag == "BoxPosition")
                {
                    GameManager.instance.PlayPopUpSuccessfulSound();
                    GameManager.instance.ActivateNextButton();
                    Items[GameManager.instance.SelectedItem - 1].transform.position = hit.collider.gameObject.transform.position;
                    Items[GameManager.instance.SelectedItem - 1].transform.rotation = hit.collider.gameObject.transform.rotation;
                    // Every item is hidden first so that only the selected one stays visible.
                    for (int i = 0; i < Items.Length; i++)
                    {
                        Items[i].SetActive(false);
                    }
                    Items[GameManager.instance.SelectedItem - 1].SetActive(true);
                    // One particle effect spawns per ItemPositions entry, all at the hit point,
                    // and the first child of each position is shown.
                    for (int i = 0; i < ItemPositions.Length; i++)
                    {
                        Instantiate(AppearParticles, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                        ItemPositions[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
                else
                {
                    GameManager.instance.PlayPopUpFailureSound();
                    Debug.Log("PlayingPopUpFailure");
                }
                // Runs on success and failure alike; where the hit collider has a PositionIndex with
                // a one-based index, that position's first child is hidden.
                if (hit.collider.gameObject.GetComponent<PositionIndex>() != null)
                {
                    ItemPositions[hit.collider.gameObject.GetComponent<PositionIndex>().PositionalIndex - 1].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }
}
