using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Draggable multimeter; LevelPrototype sets the voltage read between the two probed wires.
/// </summary>
public class Multimeter : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Text display;
    public float voltage;
    public bool isDragging;

    void Update()
    {
        display.text = voltage.ToString("0.0") + " V";
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    // As with the jammer, isDragging stays true for 0.1 s after release.
    public void OnEndDrag(PointerEventData eventData)
    {
        Invoke("StopDragging", 0.1f);
    }

    private void StopDragging()
    {
        isDragging = false;
    }
}
