/*
 * Holds inspector references for one view: its background, overlay, tool-mode canvases, navigation
 * UI and hint text, with a ViewId and an overlay_res string. It has no behaviour of its own.
 */
using UnityEngine;

public class ViewContainer : MonoBehaviour
{
    public GameObject Background;
    public GameObject  Overlay;
    public GameObject WireCutModeCanvas;
    public GameObject SrewDriverMadeCanvas;
    public GameObject MesureModeCanvas;
    public GameObject JumpWireCanvas;
    public GameObject NavigationUI;
    public GameObject HintText;
    public int ViewId;
    public string overlay_res; 
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
