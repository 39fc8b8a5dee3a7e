using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to three image slots; it has no behaviour of its own.
/// </summary>
public class GameView : MonoBehaviour
{
    public Image imgSlot1;
    public Image imgSlot2;
    public Image imgSlot3;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
