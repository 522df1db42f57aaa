/*
 * Lets a UI item be dragged with the pointer and stores its Index in GameManager.SelectedItem for
 * the drop handler. When the drag ends, it snaps back to the local position cached in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ConsoliDLL;

public class ItemDragHandler : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public int Index;
    Vector3 OriginalPosition;
    // Start is called before the first frame update
    void Start()
    {
        OriginalPosition = transform.localPosition;
    }
    public void OnDrag(PointerEventData eventData)
    { 
        transform.position = Input.mousePosition;
        GameManager.instance.SelectedItem = Index;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.localPosition = OriginalPosition;
    }
}
