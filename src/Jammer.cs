/*
 * Runs a draggable panel with three toggle buttons. During a drag the panel follows the pointer,
 * and isDragging marks the drag for other code to read. Each toggle method plays the click sound,
 * flips its flag and shows or hides its button image through alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Jammer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{


    public GameObject gsm_button;
    public GameObject am_fm_button;
    public GameObject wifi_button;

    /// <summary>
    /// All three flags are reset to false in Start, regardless of Inspector values.
    /// </summary>
    public bool gsm_enabled;
    public bool am_fm_ebabled;
    public bool wifi_enabled;

    public bool isDragging;

    private Image gsm_image;
    private Image amfm_image;
    private Image wifi_image;

    private Vector3 startPosition;
    AudioManager audioManager;




    void Start()
    {
        isDragging = false;
        gsm_enabled = false;
        am_fm_ebabled = false;
        wifi_enabled = false;

        gsm_image = gsm_button.GetComponent<Image>();
        amfm_image = am_fm_button.GetComponent<Image>();
        wifi_image = wifi_button.GetComponent<Image>();

        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }



    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        startPosition = transform.position;
    }

    /// <summary>
    /// Input.mousePosition is in screen pixels and is written straight to the transform's world
    /// position.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        // Update the position of the object during dragging
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // StopDragging runs 0.1 s after release, so isDragging stays true for that short window
        // after the drag ends.
        Invoke("StopDragging", 0.1f);
    }

    private void StopDragging()
    {
        isDragging = false;
    }

    public void GSM_clicked()
    {
        audioManager.playClick();

        this.gsm_enabled = !this.gsm_enabled;

        if (this.gsm_enabled)
        {
            // Alpha 255 shows the image and alpha 0 hides it. The RGB stays the same in both
            // states.
            this.gsm_image.color = new Color32(255, 255, 225, 255);
        }
        else
        {
            this.gsm_image.color = new Color32(255, 255, 225, 0);
        }
    }

    public void AMFM_clicked()
    {
        audioManager.playClick();

        this.am_fm_ebabled = !this.am_fm_ebabled;

        if (this.am_fm_ebabled)
        {
            this.amfm_image.color = new Color32(255, 255, 225, 255);
        }
        else
        {
            this.amfm_image.color = new Color32(255, 255, 225, 0);
        }
    }

    public void WIFI_clicked()
    {
        audioManager.playClick();

        this.wifi_enabled = !this.wifi_enabled;

        if (this.wifi_enabled)
        {
            this.wifi_image.color = new Color32(255, 255, 225, 255);
        }
        else
        {
            this.wifi_image.color = new Color32(255, 255, 225, 0);
        }
    }
}
