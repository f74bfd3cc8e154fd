/*
 * Drag and drop for an ingredient icon. On begin, a placeholder takes its slot and the icon moves
 * to the canvas root to follow the pointer; on end, it returns to the placeholder's slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum IngredientType { ToeOfFrog, BandOfLance, EyeOfNewt, TongueOfDog, BellOfCow, ManeOfTrump, Flask};

public class Ingredient : MonoBehaviour, IEventSystemHandler, IDragHandler, IBeginDragHandler, IEndDragHandler {

    public GameObject placeholderPrefab;
    public IngredientType type;

    private Transform placeholder;
    private Canvas canvas;
    private CanvasGroup canvasGroup;

    public void Awake() {
        canvas = GetComponentInParent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();

        canvasGroup.blocksRaycasts = true;
    }

    public void OnBeginDrag(PointerEventData eventData) {
        placeholder = Instantiate(placeholderPrefab).transform;
        placeholder.SetParent(transform.parent, false);
        // Same parent and sibling index, so the layout slot stays occupied while the icon is away.
        placeholder.SetSiblingIndex(transform.GetSiblingIndex());

        // Reparents without keeping world position. The zero anchors set next make
        // anchoredPosition an offset from the bottom-left, which OnDrag sets to the pointer
        // position divided by the canvas scale factor.
        transform.SetParent(GetComponentInParent<Canvas>().transform, false);

        (transform as RectTransform).anchorMin = new Vector2(0, 0);
        (transform as RectTransform).anchorMax = new Vector2(0, 0);

        // Lets raycasts pass through the dragged icon to the drop zone beneath it.
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData) {
        (transform as RectTransform).anchoredPosition = eventData.position / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData) {
        transform.SetParent(placeholder.parent);
        transform.SetSiblingIndex(placeholder.GetSiblingIndex());
        Destroy(placeholder.gameObject);

        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Compares only the ingredient type.
    /// </summary>
    public bool Equals(Ingredient other) {
        return type.Equals(other.type);
    }
}
