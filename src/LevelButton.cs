using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    //button is interactable only when it is not locked
    public bool locked;

    //tag identifying the level this button stands for
    public int levelTag;

    Button btn;
    Image img;
    Image blur;
    Text text;

    // Start is called before the first frame update
    void Start()
    {
        btn = GetComponent<Button>();
    }

    void Awake()
    {
        // img is assigned here but never read.
        img = this.GetComponent(typeof(Image)) as Image;
        text = this.transform.Find("Text").gameObject.GetComponent(typeof(Text)) as Text;
        // Child lookups by the names "Text" and "Image"; a renamed or missing child makes Find
        // return null and this throws.
        blur = this.transform.Find("Image").gameObject.GetComponent(typeof(Image)) as Image;
    }

    public void OnButtonPressed()
    {
        Debug.Log(levelTag);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so "locked" can be flipped at any time and the caption, overlay and
        // button state follow on the next frame. Only the alpha changes; the overlay's RGB is
        // kept.
        Color temp;
        if (locked)
        {
            text.enabled = true;
            temp = blur.color;
            temp.a = 0.5f;
            blur.color = temp;
            btn.interactable = false;
        }
        else
        {
            text.enabled = false;
            temp = blur.color;
            temp.a = 0.0f;
            blur.color = temp;
            btn.interactable = true;
        }
    }
}
