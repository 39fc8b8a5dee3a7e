/*
 * Connects a UI button to the LevelPrototype on Controller, and each click calls ButtonIntecation
 * with this button's id and type. For wire buttons (type 2 or 3), Update checks every frame
 * whether the id is one of the controller's two selected wires and swaps the sprites to match.
 * InitIcons must capture the sprites before SetGraphics has anything to show, and Update calls it
 * while Active is still null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class buttonInteraction : MonoBehaviour
{
    public GameObject Controller;
    public int id;
    public int type = 0;
    public int view = 0;

    public Sprite Active;
    public Sprite Unactive;

    public bool IsSelected;

    // Use this for initialization
    void Start()
    {
        int_button();
    }

    /// <summary>
    /// Start calls this method. Calling it again adds a second listener, so one click would then be
    /// reported twice.
    /// </summary>
    public void int_button()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Controller.GetComponent<LevelPrototype>().ButtonIntecation(id, type);
    }

    public void InitIcons()
    {
        Unactive = this.gameObject.GetComponent<Image>().sprite;
        // Active comes from the button's pressed sprite. If none is set, Active stays null and
        // Update calls InitIcons again next frame.
        Active = this.gameObject.GetComponent<Button>().spriteState.pressedSprite;

        IsSelected = false;
    }

    public void SetGraphics(bool State)
    {
        if (State)
        {
            this.gameObject.GetComponent<Image>().sprite = Active;
            SpriteState objSpriteState = this.gameObject.GetComponent<Button>().spriteState;

            // While selected, highlight and press show the unselected sprite, and the reverse
            // applies when not selected, so hovering or pressing previews the other state.
            objSpriteState.highlightedSprite = Unactive;
            objSpriteState.pressedSprite = Unactive;
            this.gameObject.GetComponent<Button>().spriteState = objSpriteState;
        }
        else
        {
            this.gameObject.GetComponent<Image>().sprite = Unactive;

            SpriteState objSpriteState = this.gameObject.GetComponent<Button>().spriteState;

            objSpriteState.highlightedSprite = Active;
            objSpriteState.pressedSprite = Active;
            this.gameObject.GetComponent<Button>().spriteState = objSpriteState;
        }
        // Disabling and re-enabling the Button makes it re-apply its sprite transition with the
        // new SpriteState.
        this.gameObject.GetComponent<Button>().enabled = false;
        this.gameObject.GetComponent<Button>().enabled = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (Active == null)
        {
            if (type == 2 || type == 3) //Wire type click style button
            {
                InitIcons();
            }
        }


        if (type == 2 || type == 3) //Wire type click style button
        {
            if (type == 3) //Wire type Mesure avaliable
            {
                // Type 3 reads SelectedWiresMesure and type 2 reads SelectedWiresJumwire. A match
                // in either of the two slots marks this wire as selected.
                if (Controller.GetComponent<LevelPrototype>().SelectedWiresMesure[0] == this.id || Controller.GetComponent<LevelPrototype>().SelectedWiresMesure[1] == this.id)
                {
                    IsSelected = true;
                }
                else
                {
                    IsSelected = false;
                }
            }
            if (type == 2) //Wire type Jumpwire avaliable
            {
                if (Controller.GetComponent<LevelPrototype>().SelectedWiresJumwire[0] == this.id || Controller.GetComponent<LevelPrototype>().SelectedWiresJumwire[1] == this.id)
                {
                    IsSelected = true;
                }
                else
                {
                    IsSelected = false;
                }
            }


            // This runs every frame for wire buttons, even when IsSelected has not changed.
            SetGraphics(IsSelected);
        }

    }
}
