/*
 * Runs one level of a bomb-defusal puzzle chosen by LevelID. Start loads the level record,
 * preloads background textures for five views and builds clickable screw, wire, jumper, measure
 * and light objects on each view's canvases. It then applies the current view and lid state.
 * Button presses arrive through ButtonIntecation. That method appends ids to the cut and unscrewed
 * lists, or fills the two-slot jumper and measure selections. Each unpaused frame,
 * UpdateLevelLogic counts the timer down and checks those lists against fixed rules for the
 * current LevelID, which call LevelCompleted or LevelFailed. Code that wants a new view or lid
 * state only writes Active_View or level_state, and Update applies the change on the next frame by
 * comparing each with its private last-applied copy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using System.IO;
using System;

public class LevelPrototype : MonoBehaviour
{
    /// <summary>
    /// Filled by loader.Load in InitializeLevel. Its per-view screw, wire and light lists drive
    /// MakeButtons and ChecViewForSrews, and its id builds every asset path in GetAsset.
    /// </summary>
    public level level_data;
    private LevelLoader loader = new LevelLoader();
    /// <summary>
    /// Prepended by GetAsset to each Resources path, so every background asset is looked up under
    /// this folder.
    /// </summary>
    private string levels_location = "Levels\\";

    /// <summary>
    /// Indexed by gameView value: slot 0 is front, 1 left, 2 rear, 3 right, 4 top. Every entry must
    /// carry a ViewContainer. Change_active_View and MakeButtons assume exactly five slots in this
    /// order.
    /// </summary>
    public GameObject[] ViewsCanvases = new GameObject[5];

    /// <summary>
    /// The numeric values double as ViewsCanvases indices, as the view ids stored on buttons, and
    /// as the view argument of GetOriginalTexture.
    /// </summary>
    public enum gameView
    {
        front = 0,
        left = 1,
        rear = 2,
        right = 3,
        top = 4

    }

    /// <summary>
    /// Default means the lid is on: lidded backgrounds are shown and buttons flagged under_lid are
    /// hidden. UnlidOne switches to the unlid backgrounds and shows those buttons. The value is
    /// cast to int for SetLevelState and GetOriginalTexture.
    /// </summary>
    public enum levelState
    {
        Default = 0,
        UnlidOne = 1
    }


    /// <summary>
    /// Cast directly from level_data.type. It decides which background variants PreLoadTextures
    /// loads and whether ShowHideCoveredButtons does anything at all.
    /// </summary>
    public enum LevelType
    {
        NoLid = 0,
        OneLid = 1
    }

    /// <summary>
    /// The numeric values are the ids that SetActiveTool and ChangeActiveTool receive from the UI.
    /// ActiveToolUIUpdate maps each one to a canvas or tool object.
    /// </summary>
    public enum ActiveTool
    {
        WireCut = 0,
        SrewDriver = 1,
        JumperWire = 2,
        Multiced = 3,
        Jammer = 4
    }

    [Header("Mode Select Icons:")]
    public GameObject ToolSelectButtonPrefab;

    public Sprite WireCurIcon;
    public Sprite ActiveWireCurIcon;
    public Sprite SrewDriverIcon;
    public Sprite ActiveSrewDriverIcon;
    public Sprite MesureIcon;
    public Sprite ActiveMesureIcon;
    public Sprite JumpWireIcon;
    public Sprite ActiveJumpWireIcon;
    public Sprite JammerIcon;
    public Sprite ActiveJammerIcon;

    public GameObject MainFrame;

    private List<GameObject> SelectButtonsList = new List<GameObject>();

    [Header("Screen Size:")]
    public float width;
    public float height;
    /// <summary>
    /// Start overwrites these with 1368 by 768. SpriteToTexture uses them as the size of every
    /// background copy, and UpdateButton uses the height to flip y into texture coordinates.
    /// </summary>
    [Header("Resources:")]
    public int assets_resolution_width;
    public int assets_resolution_height;

    public float Scale_factor;
    /// <summary>
    /// Start sets both to 45. They are the width and height in pixels of the patch that
    /// UpdateButton cuts from the overlay texture to cover a used button.
    /// </summary>
    public float button_size_x;
    public float button_size_y;
    public GameObject Button_Wire_Prefab;
    public GameObject Button_Screw_Prefab;
    public GameObject Button_Mesure_Prefab;
    public GameObject Light_Prefab;
    public GameObject View_Prefab;
    [Header("Level Logic Values:")]
    public List<int> CuttedWiresIds = new List<int>();
    public List<int> UnsrewedSrewsIds = new List<int>();
    public List<GameObject> Lights = new List<GameObject>();

    /// <summary>
    /// Two slots holding the ids of the wires joined by the jumper, with -1 marking an empty slot.
    /// InitializeLevel clears both, ButtonIntecation fills and empties them, and
    /// WiresWithTagAreShunt reads them.
    /// </summary>
    public int[] SelectedWiresJumwire = new int[2];
    /// <summary>
    /// Same two-slot scheme as the jumper selection, filled in measure mode.
    /// UpdateMultimeterVoltage reads it every frame.
    /// </summary>
    public int[] SelectedWiresMesure = new int[2];
    public bool[] JamerFreqStatus = new bool[3];

    [Header("Level Controll:")]
    public gameView Active_View;
    /// <summary>
    /// The view last applied by Change_active_View. It starts at the enum default, front.
    /// </summary>
    private gameView Updated_View;
    /// <summary>
    /// Level rules set this to UnlidOne once the lid screws are out. Update reapplies backgrounds
    /// through SetLevelState only when it differs from updated_state.
    /// </summary>
    public levelState level_state;

    /// <summary>
    /// The state last applied by SetLevelState. This comparison keeps the per-frame writes from the
    /// level rules from reloading backgrounds every frame.
    /// </summary>
    private levelState updated_state;

    /// <summary>
    /// One entry per object created by AddButon. Each wire appears three times per view, as types
    /// 0, 2 and 3, with the same id. Entries are edited by copying one out, changing it and writing
    /// the copy back by index.
    /// </summary>
    public List<buttons_dataholder> buttons = new List<buttons_dataholder>();

    /// <summary>
    /// Filled by ColectViews in ViewsCanvases order. TransformButton indexes it by view id, so
    /// position i must hold view i.
    /// </summary>
    private List<view_resource> view_res = new List<view_resource>();

    /// <summary>
    /// Copies of the buttons pressed in cut or screw mode. is_used stays false until OverlaysUpdate
    /// has replaced that button's image with an overlay patch, then it is set true so the patch is
    /// not made again.
    /// </summary>
    private List<buttons_dataholder> used_buttons = new List<buttons_dataholder>();
    /// <summary>
    /// Set once from level_data in InitializeLevel and read by PreLoadTextures,
    /// ShowHideCoveredButtons and SetLevelState.
    /// </summary>
    private LevelType leve_type;

    /// <summary>
    /// Changed through SetActiveTool or ChangeActiveTool, each of which applies it at once through
    /// ActiveToolUIUpdate.
    /// </summary>
    public ActiveTool ToolMode;
    /// <summary>
    /// The mode last applied by ActiveToolUIUpdate.
    /// </summary>
    private ActiveTool UpdateToolMode;

    public GameObject test_raw;
    /// <summary>
    /// The range matches the 36 cases in SetLevelTime and in UpdateLevelLogic's switch.
    /// </summary>
    [Range(1,36)]
    public int LevelID;


    /// <summary>
    /// Ids of items hidden by the lid, taken from level_data. AddButon sets under_lid to 1 on any
    /// button whose id is listed. Jumper and measure buttons are checked against the wire list as
    /// well, so one listed wire id hides all three of its buttons.
    /// </summary>
    public int[] covered_wires;
    public int[] covered_screws;
    public int[] covered_lights;

    /// <summary>
    /// One container per view. Each holds a lidded pair (defalt) and an unlid pair, and each pair
    /// holds a base background and an overlay showing the cut or opened look. PreLoadTextures fills
    /// them, GetOriginalTexture reads them and ReleaseTextures destroys them.
    /// </summary>
    public view_textures_container textures_front;
    public view_textures_container textures_left;
    public view_textures_container textures_rear;
    public view_textures_container textures_right;
    public view_textures_container textures_top;
    public int veiwPointerSize = 200;

    public UnityEvent swipeUp;
    public UnityEvent swipeDown;
    public UnityEvent swipeLeft;
    public UnityEvent swipeRigth;


    /// <summary>
    /// The full time given by SetLevelTime. It is the denominator of the progress percentage.
    /// </summary>
    private float initialLevelTime;
    /// <summary>
    /// Remaining seconds. UpdateLevelLogic subtracts frame time from it, and many level rules
    /// compare it with fixed thresholds. A value below zero fails the level.
    /// </summary>
    public float levelTime;
    
    public ProgressBar progressBar;
    public GameObject hintButton;
    public GameObject hintElement;

    private AudioManager audioManager;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    /// <summary>
    /// Accumulates frame time, and a beep plays each time it reaches one second. Start sets it to 1
    /// so the first unpaused frame beeps immediately.
    /// </summary>
    private float soundTimeInterval;
    public GameObject exitDialog;
    /// <summary>
    /// While true, Update skips UpdateLevelLogic and the timer display, which freezes the countdown
    /// and all rule checks. The exit dialog, LevelCompleted and LevelFailed set it.
    /// </summary>
    public bool gamePaused = false;

    public LevelView levelView;

    public Jammer jammer;
    public Multimeter multimeter;

    /// <summary>
    /// Level 34 only. It grows while the hatch is open and wire 5 is still uncut, and more than 5
    /// accumulated seconds fail the level. Nothing shown resets it.
    /// </summary>
    private float level34tamperTimer;
    /// <summary>
    /// Level 36 only. It grows while wires 14 and 15 are both cut, and the value 9 gates when the
    /// coil wires may be cut and when light 6 turns on.
    /// </summary>
    private float level36errTimer;
    public TimerDisplay timerDisplay;
    public WinMenu winMenu;

    /// <summary>
    /// Sizes are set first because InitializeLevel uses them through PreLoadTextures, which copies
    /// backgrounds into textures of the asset size. The audio manager is looked up before
    /// InitializeLevel because that method starts the level's ambient sound. SetLevelTime runs
    /// after InitializeLevel.
    /// </summary>
    void Start()
    {
        assets_resolution_width = 1368;
        assets_resolution_height = 768;
        button_size_x = 45;
        button_size_y = 45;
        
        // Static event subscription. OnDestroy removes it so a destroyed level no longer receives
        // swipes.
        SwipeManager.OnSwipeDetected += OnSwipeDetected;
        // Requires a scene object named exactly AudioManager that carries an AudioManager
        // component. Otherwise this line throws and the rest of Start does not run.
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        soundTimeInterval = 1.0f;
        InitializeLevel();
        // Sets levelTime and initialLevelTime from LevelID. It must run before the first Update,
        // because UpdateLevelLogic divides by initialLevelTime.
        SetLevelTime();
        // The hint, exit dialog and both tool objects start hidden. The later assignments here win
        // over ActiveToolUIUpdate, which InitializeLevel already ran for the current tool.
        hintElement.SetActive(false);
        exitDialog.SetActive(false);
        jammer.gameObject.SetActive(false);
        multimeter.gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters. The level record must load before the textures, because GetAsset needs its
    /// id. Textures and views come before the buttons. ColectViews must run before any button is
    /// patched. The state is applied last so its under-lid hiding sees every button. buttons and
    /// view_res are appended to and never cleared here.
    /// </summary>
    public void InitializeLevel()
    {
        // initializations
        // empty wires and screws array
        covered_wires.Initialize();
        covered_screws.Initialize();
        // Marks both jumper and measure slots as empty so the first selection fills slot 0.
        SelectedWiresJumwire[0] = -1;
        SelectedWiresJumwire[1] = -1;
        SelectedWiresMesure[0] = -1;
        SelectedWiresMesure[1] = -1;
        // loading level logic
        level_data = loader.Load(LevelID);
        leve_type = (LevelType)level_data.type;
        // The arrays are replaced by the record's lists, which may be null. AddButon checks for
        // null before scanning them.
        covered_wires = level_data.wires_under_lid;
        covered_screws = level_data.screws_under_lid;
        covered_lights = level_data.lights_under_lid;
        // loading and setting up level
        PreLoadTextures();
        // Also runs ActiveToolUIUpdate. It is repeated after MakeButtons so the mode canvases of
        // the new buttons get the right enabled state.
        Change_active_View((int)Active_View);
        MakeButtons();
        ActiveToolUIUpdate();
        // Must run before any TransformButton call, which indexes view_res by view id.
        ColectViews();
        // loading level state indicators
        SetLevelState((int)level_state);
        // Removes the RawImage from each view's overlay object. Overlays are shown through patched
        // button sprites instead of a full-screen layer.
        DisableOverlays();
        // Lights start switched off. Level rules switch them on by id.
        AllLightsOFF();
        audioManager.playAmbientAudioForLevel(LevelID);
    }

    /// <summary>
    /// Copies level, view and remaining time into the on-screen timer. It is called only from
    /// Update while not paused, so the shown time stops with the game.
    /// </summary>
    public void UpdateTimerDisplay()
    {
        timerDisplay.currentLevel = LevelID;
        timerDisplay.currentView = (int)Active_View;
        timerDisplay.currentTime = levelTime;

    }
   

    /// <summary>
    /// The view change is applied first, then the lid state, then the rules. A level_state set by a
    /// rule in UpdateLevelLogic is therefore applied at the start of the next frame.
    /// </summary>
    void Update()
    {
        // update level details if changed
        if (Updated_View != Active_View)
        {
            // Reached only when a swipe or the Inspector has changed Active_View since the last
            // application.
            Change_active_View((int)Active_View);
        }
        // Rules keep assigning UnlidOne every frame, but this branch runs only on the first frame
        // after the value changes.
        if (level_state != updated_state)
        {
            // update views
            SetLevelState((int)level_state);
            
            
        }

        
        // Pausing freezes both the countdown and the win and fail checks. Input handlers still
        // record cuts and screws.
        if (!gamePaused)
        {
            UpdateLevelLogic();
            UpdateTimerDisplay();
        }

    }

    /// <summary>
    /// Swipes that arrive while the jammer or multimeter is being dragged are dropped, so dragging
    /// a tool never turns the view.
    /// </summary>
    private void OnSwipeDetected(Swipe direction, Vector2 swipeVelocity)
    {
        if (!jammer.isDragging && !multimeter.isDragging)
        {
            switch (direction)
            {
                case Swipe.Up:
                    SwipeUp();
                    break;
                case Swipe.Down:
                    SwipeDown();
                    break;
                case Swipe.Left:
                    SwipeLeft();
                    break;
                case Swipe.Right:
                    SwipeRight();
                    break;
                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// Only front leads to top. From the four side views other than front, a downward swipe does
    /// nothing.
    /// </summary>
    public void SwipeDown()
    {
        if (Active_View == gameView.front)
        {
            Active_View = gameView.top;
        }
    }

    /// <summary>
    /// Only top returns to front. In any other view an upward swipe is ignored.
    /// </summary>
    public void SwipeUp()
    {
        if (Active_View == gameView.top)
        {
            Active_View = gameView.front;
        }
    }

    /// <summary>
    /// Cycles front, right, rear, left and back to front, so four left swipes return to the start.
    /// In top view nothing happens. Example: from left, one swipe gives front.
    /// </summary>
    public void SwipeLeft()
    {
        if (Active_View == gameView.front)
        {
            Active_View = gameView.right;
        } else
        if (Active_View == gameView.right)
        {
            Active_View = gameView.rear;
        } else
        if (Active_View == gameView.rear)
        {
            Active_View = gameView.left;
        } else
        if (Active_View == gameView.left)
        {
            Active_View = gameView.front;
        }

    }

    /// <summary>
    /// The reverse cycle of SwipeLeft: front, left, rear, right, front. In top view nothing
    /// happens.
    /// </summary>
    public void SwipeRight()
    {
        if (Active_View == gameView.front)
        {
            Active_View = gameView.left;
        }
        else
        if (Active_View == gameView.left)
        {
            Active_View = gameView.rear;
        }
        else
        if (Active_View == gameView.rear)
        {
            Active_View = gameView.right;
        }
        else
        if (Active_View == gameView.right)
        {
            Active_View = gameView.front;
        }
    }
    /// <summary>
    /// Appends without checking for duplicates and plays the click sound. WireWithTagIsCut only
    /// asks whether the id is present, so duplicates do not change the rules.
    /// </summary>
    public void AddToCutWires(int id){
        CuttedWiresIds.Add(id);
        audioManager.playClick();

    }

      /// <summary>
      /// Same as AddToCutWires for screws. A screw counts as out from the first press.
      /// </summary>
      public void AddToUnscrewedScrews(int id){
        UnsrewedSrewsIds.Add(id);
        audioManager.playUnscrew();
    }

    // updating mode tools canvases
    private void ActiveToolUIUpdate(){
        // deactivate displayed
        ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().WireCutModeCanvas.
         GetComponent<Canvas>().enabled = false;
        ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().SrewDriverMadeCanvas.
         GetComponent<Canvas>().enabled = false;
        ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().MesureModeCanvas.
         GetComponent<Canvas>().enabled = false;
        ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().JumpWireCanvas.
         GetComponent<Canvas>().enabled = false;
        // Every mode canvas of the current view and both tool objects are switched off first, so
        // the switch below leaves at most one of them on.
        jammer.gameObject.SetActive(false);
        multimeter.gameObject.SetActive(false);



        // The jammer has no canvas of its own, so with it active no button layer is shown. The
        // multimeter uses both its object and the measure canvas.
        switch (ToolMode)
        {
            case ActiveTool.WireCut:
                ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().WireCutModeCanvas.
                 GetComponent<Canvas>().enabled = true;

                break;
            case ActiveTool.SrewDriver:
                ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().SrewDriverMadeCanvas.
                 GetComponent<Canvas>().enabled = true;
                break;
            case ActiveTool.JumperWire:
                ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().JumpWireCanvas.
                 GetComponent<Canvas>().enabled = true;

                break;
            case ActiveTool.Multiced:
                multimeter.gameObject.SetActive(true);
                ViewsCanvases[(int)Active_View].GetComponent<ViewContainer>().MesureModeCanvas.
                 GetComponent<Canvas>().enabled = true;
                break;

            case ActiveTool.Jammer:
                jammer.gameObject.SetActive(true);

                break;
            default:
                break;
        }
        // Mode canvases of the other views are not touched here. Change_active_View disables them
        // when the view changes.
        UpdateToolMode = ToolMode;
    }
    // setting active tool via public method
    public void SetActiveTool(int id){
        // The int is cast without a range check. A value outside 0 to 4 reaches the default branch
        // and leaves every mode canvas and both tools hidden.
        ToolMode = (ActiveTool)id;
        ActiveToolUIUpdate();
    }
    // function cace: intecation with button types and objects - 
    // also distributing id's for Multimet and Jumper modes
    public void ButtonIntecation(int id, int type){
        // Button types follow AddButon: 0 is a wire cut, 1 a screw, 2 a jumper point, 3 a measure
        // point, 4 a light. This loop only changes the highlight of jumper and measure buttons
        // with the pressed id. Cut and screw presses are handled after it.
        foreach(buttons_dataholder btn in buttons){
            if(type == 1){
                if(btn.id == id && btn.type == type){
                }

            }else
            if(type == 0){
                if(btn.id == id && btn.type != 0 && btn.type != 2 && btn.type == 3){
                }
            }else
            if(type == 2){   
                if(btn.id == id && btn.type == type){
                    // The highlight toggles only while at least one slot is still free. With both
                    // slots full, pressing a selected wire changes the slot below but not its
                    // highlight.
                    if(SelectedWiresJumwire[1]==-1 || SelectedWiresJumwire[0]==-1){
                    btn.obj.GetComponent<buttonInteraction>().IsSelected = !btn.obj.GetComponent<buttonInteraction>().IsSelected;
                    }
               }    
                
            }else
            if(type == 3){
                if(btn.id == id && btn.type == type){
                    if(SelectedWiresMesure[0]==-1 || SelectedWiresMesure[1]==-1){
                    btn.obj.GetComponent<buttonInteraction>().IsSelected = !btn.obj.GetComponent<buttonInteraction>().IsSelected;
                    }
               }    
                
            }
        }   
        // Cut and screw presses are copied into used_buttons, which also triggers the overlay
        // patch for that button, and are recorded in the id list the rules read.
        if(type == 0 || type == 1){
                   AddUsedButton(id,type);
                    if(type == 0){
                        AddToCutWires(id);
                    }
                    if(type == 1){
                        AddToUnscrewedScrews(id);
                    }
        }
        if(type == 2){
                   
                    // The first free slot is filled, unless the id already sits in the other slot.
                    // A selected id is cleared instead. Example: from [-1,-1], pressing 5 gives
                    // [5,-1], pressing 7 gives [5,7], and pressing 5 again gives [-1,7]. Pressing
                    // 5 at [5,-1] clears it back to [-1,-1], so one id can never fill both slots.
                    if(SelectedWiresJumwire[0] == -1 && SelectedWiresJumwire[1]!=id){
                        SelectedWiresJumwire[0] = id;
                    }else
                    if(SelectedWiresJumwire[1] == -1 && SelectedWiresJumwire[0]!=id){
                        SelectedWiresJumwire[1] = id;
                    }else
                    if(SelectedWiresJumwire[0] == id ){
                        SelectedWiresJumwire[0] = -1;
                    }else
                    if(SelectedWiresJumwire[1] == id){
                        SelectedWiresJumwire[1] = -1;
                    }
                }
                // Same slot rules as the jumper for the measure pair. UpdateMultimeterVoltage
                // reports zero until both slots are filled.
                if(type == 3){
                    if(SelectedWiresMesure[0] == -1 && SelectedWiresMesure[1]!=id){
                        SelectedWiresMesure[0] = id;
                    }else
                    if(SelectedWiresMesure[1] == -1 && SelectedWiresMesure[0]!=id){
                        SelectedWiresMesure[1] = id;
                    }else
                    if(SelectedWiresMesure[0] == id ){
                        SelectedWiresMesure[0] = -1;
                    }else
                    if(SelectedWiresMesure[1] == id){
                        SelectedWiresMesure[1] = -1;
                    }
                }
        
    }
    ////================================================================================
    ///
    //  Overlays functions caseload bellow>>>>>>>>>>>>>>>
    ////================================================================================
    //
    public void UpdateUsedButtons(buttons_dataholder btn){
        // Matches on id and type together, so of a wire's three entries only the one with the
        // given type is marked. Every matching entry in every view is marked.
        for(int i = 0; i< buttons.Count;i++){
            if(btn.id == buttons[i].id && btn.type == buttons[i].type){
                buttons_dataholder tmp_button = buttons[i];
                tmp_button.is_used = true;
                buttons[i] = tmp_button;
            }
        }
    }
    
    /// <summary>
    /// Collects every entry in buttons with this id and type, one per view where it occurs, then
    /// patches them at once. Pressing the same button again appends another copy, which
    /// OverlaysUpdate also processes.
    /// </summary>
    public void AddUsedButton(int id, int type){
        
         foreach(buttons_dataholder btn in buttons){
             if(id  == btn.id && type == btn.type){
                 used_buttons.Add(btn);
             }
         }
        // Runs straight away, so the pressed button's image is replaced in the same call.
        OverlaysUpdate();
    }
    /// <summary>
    /// Records view id and canvas in ViewsCanvases order. TransformButton relies on the entry at
    /// index i belonging to view i.
    /// </summary>
    public void ColectViews(){
        foreach(GameObject view_obj in ViewsCanvases){
            view_resource tmp;
            tmp = new view_resource();
            tmp.view_id = view_obj.GetComponent<ViewContainer>().ViewId;
            tmp.view_obj = view_obj;
            view_res.Add(tmp);
        }
    
    }
    /// <summary>
    /// Component destruction takes effect at the end of the frame. The null check skips views whose
    /// overlay RawImage is already gone.
    /// </summary>
    public void DisableOverlays() {
        foreach (GameObject view_obj in ViewsCanvases) {
            if (view_obj.GetComponent<ViewContainer>().Overlay.GetComponent<RawImage>() != null) {
                Destroy(view_obj.GetComponent<ViewContainer>().Overlay.GetComponent<RawImage>());
            }
        }
    }

    /// <summary>
    /// For each view, patches every used button of that view that is not yet marked, then marks it
    /// so later calls leave it alone. The cost is views times used buttons per call.
    /// UsedButtonsRestart can clear the mark so a later call patches wires again.
    /// </summary>
    public void OverlaysUpdate()
    {
        foreach (view_resource item in view_res)
        {
            for (int j = 0; j < used_buttons.Count; j++)
            {
                if (!used_buttons[j].is_used && item.view_id == used_buttons[j].view)
                {
                    buttons_dataholder tmp_button = used_buttons[j];
                    UpdateButton(item.view_obj, used_buttons[j]);
                    tmp_button.is_used = true;
                    used_buttons[j] = tmp_button;
                }
            }
        }
    }

    // use this method to update
    public void UpdateButton(GameObject view, buttons_dataholder btn){
        // Fetches the overlay texture of the button's view in the current lid state. If that
        // texture was not loaded, the button keeps its original look and stays clickable.
        if(GetOriginalTexture(view.GetComponent<ViewContainer>().ViewId,1,(int)level_state) != null){
            Texture2D view_texture = GetOriginalTexture(view.GetComponent<ViewContainer>().ViewId,1,(int)level_state);
             // A new 45 by 45 texture receives the pixels copied from under the button.
             Texture2D tmp = new Texture2D((int)button_size_x,(int)button_size_y, TextureFormat.ARGB32, false);

            int assets_x = (int)button_size_x;
            int assets_y = (int)button_size_y;

            // Button positions in the level data use a coordinate space twice the asset
            // resolution, so they are halved. ax is the patch centre in texture x.
            int ax = (int)btn.position.x / 2;

            int ix, iy;
            for (int j = 0; j < assets_x; j++) {
                for (int i = 0; i < assets_y; i++) {
                    ix = ax - assets_x / 2 + j;
                    // Texture rows count up from the bottom while button y counts down from the
                    // top, so y is flipped against the asset height. Example: position (400,300)
                    // gives ax 200, ix from 178 to 222, and iy = 768 - (150 + 22) + i, running
                    // from 596 to 640.
                    iy = assets_resolution_height - (((int)btn.position.y / 2 + assets_y / 2) ) + i;
                    tmp.SetPixel(j, i, view_texture.GetPixel(ix, iy));
                }
            }

            // SetPixel changes only the CPU copy. Apply uploads it so the sprite made from it
            // shows the new pixels.
            tmp.Apply();

            // Uses the view stored on the button rather than the view argument. The two match
            // whenever OverlaysUpdate is the caller.
            TransformButton(tmp, btn.obj, btn.view);

        }
    }
    // stretching button images over original textures
    public void TransformButton(Texture2D new_texture, GameObject obj, int view_id){
        // Enlarges the patch by 2 percent. For example, a 45-pixel patch gets a size of 45.9 so it
        // overlaps the drawing underneath.
        float s_fact = 1.02f;
        // view_res must be indexed by view id, which ColectViews guarantees when it runs once.
        GameObject canvas = view_res[view_id].view_obj;

        // With both components gone, the patched object no longer reacts to clicks. The removal
        // completes at the end of the frame. Only after that does RemoveUsedSrews see a screw
        // without buttonInteraction and destroy it on the next state change.
        Destroy(obj.GetComponent<buttonInteraction>());
        Destroy(obj.GetComponent<Button>());
        Image img = obj.GetComponent<Image>();
        // The old sprite's pivot is reused so the new sprite stays anchored where the button was.
        Sprite tmp = img.sprite;
        img.sprite = Sprite.Create(new_texture,
                         new Rect(0, 0, new_texture.width, new_texture.height),
                          tmp.pivot);
        
        img.rectTransform.sizeDelta = new Vector2(new_texture.width * s_fact, new_texture.height * s_fact);
        // Moves the object from its mode canvas to the view canvas. The patch then stays visible
        // whichever tool is active, because the inactive mode canvases are switched off.
        obj.transform.SetParent(canvas.transform);

        // The reparented patch becomes the last child, so the lights are moved after it to stay
        // drawn on top.
        MoveLightsDonw();
    }
    // resets used wire buttons
    public void UsedButtonsRestart(){
        // Only wire-cut entries are reset. The next OverlaysUpdate patches them again, while screw
        // patches stay marked.
        for(int i = 0; i < used_buttons.Count;i++){
            if(used_buttons[i].type == 0 && used_buttons[i].is_used == true){
                buttons_dataholder tmp_btn = used_buttons[i];
                tmp_btn.is_used = false;
                used_buttons[i] = tmp_btn;
            }
        }
    }

    /// <summary>
    /// Strips the overlay RawImages, then reapplies any patches still unmarked in used_buttons.
    /// </summary>
    public void ReInitializeOverlay(){
        DisableOverlays();
        OverlaysUpdate();
    }
    // reordering lights in hirarchy
    public void MoveLightsDonw(){
        // SetAsLastSibling puts each light last among its parent's children, so the UI draws it
        // above earlier siblings. It is called for every light after each patch.
        foreach(buttons_dataholder btn in buttons){
            if(btn.type == 4){
                btn.obj.transform.SetAsLastSibling();
            }
        }
    }
    ////=================================================================
    //
    //  Converting functions here>>>>>>>>>>
    //
    ////=================================================================
    //
    public Texture2D SpriteToTexture(Sprite input){
        // Copies the sprite's whole texture, not just the sprite rectangle, into a new texture of
        // the asset resolution. The copy is a flat pixel array, so the source must have exactly
        // that size and be readable. A null input returns null, which PreLoadTextures uses to
        // detect missing assets.
        if(input != null){
        Texture2D tmp = input.texture;
        Texture2D tmp2 = new Texture2D(assets_resolution_width,assets_resolution_height, TextureFormat.ARGB32, false);
        tmp2.SetPixels32(tmp.GetPixels32());
        tmp2.Apply();
        return tmp2;
        }
        return null;
    }
    // returns path to asset
    public string GetAsset(string view, int state){
        // Example: level id 7, view "front", state 1 gives
        // Levels\Level7\level7_frontview_background_cuted. State 0 and any unknown state add no
        // suffix. Only states 0 to 4 are requested by PreLoadTextures.
        string path = "Level" + level_data.id.ToString() + "\\level" + level_data.id.ToString() + "_" + view + "view_background";
        switch(state){
            case 0:
                
            break;
            case 1:
            path += "_cuted";
            break;
            case 2:
            path += "_unscrewed";
            break;
            case 3:
            path += "_unlid";
            break;
            case 4:
            path += "_unlid_cuted";
            break;
            default:
            break;
        }
        path = levels_location + path;
        return path;
    }

    // converting yml file data to button_data_holder
    public buttons_dataholder  BsToBtnData(button_srews btn){
        // Converts a screw record. type 1 is set here, but AddButon overwrites type and view
        // anyway.
        buttons_dataholder tmp = new buttons_dataholder()
              {
                  id = btn.id, 
                  is_used = false, 
                  type = 1, 
                  voltage = 0.0f, 
                  position = btn.position};
        return tmp;
    
    }
    /// <summary>
    /// Keeps the wire's voltage, which AddButon copies to the cut, jumper and measure entries, and
    /// UpdateMultimeterVoltage reads from the cut entry.
    /// </summary>
    public buttons_dataholder BwToBtnData(button_wires btn){
        buttons_dataholder tmp = new buttons_dataholder()
              {
                  id = btn.id, 
                  is_used = false, 
                  type = 0, 
                  voltage = btn.voltage, 
                  position = btn.position
                };
        return  tmp;
    }
    /// <summary>
    /// Lights carry only id and position. Voltage and is_used keep their defaults.
    /// </summary>
    public buttons_dataholder LightToBtnData(light input){
        buttons_dataholder tmp = new buttons_dataholder()
              {
                  id = input.id, 
                  position = input.position, 
                  type = 4
                };
        return tmp;
    }
    // main functions of making buttons in game ....
    public void AddButon(buttons_dataholder btn, int view, int type){
        GameObject tmp_obj, prefab;
        Transform target_view;
        buttons_dataholder tmp;
        // Builds a fresh entry. The type argument replaces btn.type, which is how one wire record
        // becomes three buttons with the same id.
        tmp = new buttons_dataholder();
        tmp.id = btn.id;
        tmp.type = type;
        tmp.view = view;
        tmp.position = btn.position;
        tmp.is_used = false;
        tmp.under_lid = 0;
        tmp.voltage = 0.0f;

        // Overwritten by every case of the switch below.
        string tmp_name = "lights";

        // Each type picks a prefab, the mode canvas of the given view, and the covered list to
        // check for under_lid.
        switch(tmp.type){
            // common wire button
            case 0:
                tmp_name = "Wire_Button_" + tmp.id;
                prefab = Button_Wire_Prefab;
                target_view = ViewsCanvases[view].GetComponent<ViewContainer>().WireCutModeCanvas.GetComponent<Transform>();
                // Only wire-derived buttons carry a voltage. Screws and lights keep 0.
                tmp.voltage = btn.voltage;
                // under_lid becomes 1 if the id appears anywhere in the list. A null list leaves
                // the button uncovered.
                if(covered_wires != null){
                    foreach(int i in covered_wires){
                        if(i == tmp.id){tmp.under_lid = 1;}
                    }
                }
            break;
            // simple screw button
            case 1:
                tmp_name = "Screw_Button_" + tmp.id;
                prefab = Button_Screw_Prefab;
                target_view = ViewsCanvases[view].GetComponent<ViewContainer>().SrewDriverMadeCanvas.GetComponent<Transform>();
                if(covered_screws != null){
               foreach (int i in covered_screws)
                {
                    if (i == tmp.id) { tmp.under_lid = 1; }
                }
            }
            break;
            // jumper wires button
            case 2:
             tmp_name = "Jumpwire_Button_" + tmp.id;
                prefab = Button_Mesure_Prefab;
                target_view = ViewsCanvases[view].GetComponent<ViewContainer>().JumpWireCanvas.GetComponent<Transform>();
                 tmp.voltage = btn.voltage;
                if(covered_wires != null){
                    foreach(int i in covered_wires){
                        if(i == tmp.id){tmp.under_lid = 1;}
                    }
                }
            break;
            //multimeter buttons
            case 3:
                tmp_name = "Multicet_Button_" + tmp.id;
                prefab = Button_Mesure_Prefab;
                target_view = ViewsCanvases[view].GetComponent<ViewContainer>().MesureModeCanvas.GetComponent<Transform>();
                 tmp.voltage = btn.voltage;
                 if(covered_wires != null){
                    foreach(int i in covered_wires){
                        if(i == tmp.id){tmp.under_lid = 1;}
                    }
                }
            break;
            // Lights button
            default:
                // Type 4, and any other unrecognised type, is built as a light. It is first placed
                // under the measure canvas and then moved below if its prefab has no
                // buttonInteraction.
                tmp_name = "Light_" + tmp.id;
                prefab = Light_Prefab;
                target_view = ViewsCanvases[view].GetComponent<ViewContainer>().MesureModeCanvas.GetComponent<Transform>();
                if(covered_lights != null){
                    foreach(int i in covered_lights){
                        if(i == tmp.id){tmp.under_lid = 1;}
                    }
                }
            break;
        }
       // Instantiate with a parent places the clone under that transform.
       tmp_obj = Instantiate(prefab,target_view);
       tmp_obj.name = tmp_name;
       tmp.obj = tmp_obj;
       // Only interactive prefabs get their id, type, view and controller. These are presumably
       // what lets the button report back to ButtonIntecation.
       if(tmp.obj.GetComponent<buttonInteraction>() != null){
            tmp.obj.GetComponent<buttonInteraction>().id = btn.id;
            tmp.obj.GetComponent<buttonInteraction>().type = type;
            tmp.obj.GetComponent<buttonInteraction>().Controller = this.gameObject;
            tmp.obj.GetComponent<buttonInteraction>().view = view;
        }
        // on pc setting  button positions here 
       tmp.obj.GetComponent<RectTransform>().localPosition = new Vector3((tmp.position.x/2.0f), (-tmp.position.y/2.0f));
        
        // The local position just set halves the stored coordinates and negates y, so (400,300)
        // becomes (200,-150) relative to the mode canvas. Objects without buttonInteraction are
        // then moved under the view container. SetParent keeps their world position, so they stay
        // where placed and remain visible when the mode canvas is off.
        if(tmp.obj.GetComponent<buttonInteraction>() == null){
            tmp_obj.transform.SetParent(ViewsCanvases[view].GetComponent<ViewContainer>().gameObject.transform);}
       
       // Added after the object exists, so every entry in buttons has an obj.
       buttons.Add(tmp);
    }

   //================================================================
   //  making all buttons in level bellow>>>>>>>>>>>>>>
   //================================================================
    public void  MakeButtons(){
    // count is the view index, going front 0, left 1, rear 2, right 3, top 4, and must match the
    // ViewsCanvases slot. For each view, screws come first, then each wire three times (cut,
    // jumper, measure), then lights. Example: 2 screws, 3 wires and 1 light create 12 buttons.
    int count = 0;
           foreach(button_srews btn in level_data.front.bs){
                        AddButon(BsToBtnData(btn), count,1);
                    }
                    foreach(button_wires btn_front in level_data.front.bw){
                        AddButon(BwToBtnData(btn_front),count,0);
                        AddButon(BwToBtnData(btn_front),count,2);
                        AddButon(BwToBtnData(btn_front),count,3);
                    }
                    foreach(light light_f in level_data.front.lights){
                        AddButon(LightToBtnData(light_f),count,4);
                    }
    // From here each block repeats the front steps for the next view index.
    count = 1;
        foreach(button_srews btn in level_data.left.bs){
                        AddButon(BsToBtnData(btn), count,1);    
                    }
                    foreach(button_wires btn_front in level_data.left.bw){
                        AddButon(BwToBtnData(btn_front),count,0);
                        AddButon(BwToBtnData(btn_front),count,2);
                        AddButon(BwToBtnData(btn_front),count,3);                
                    }
                    foreach(light light_f in level_data.left.lights){
                        AddButon(LightToBtnData(light_f),count,4);
                    }
     count = 2;
        foreach(button_srews btn in level_data.rear.bs){
                        AddButon(BsToBtnData(btn), count,1);
                    }
                    foreach(button_wires btn_front in level_data.rear.bw){
                        AddButon(BwToBtnData(btn_front),count,0);
                        AddButon(BwToBtnData(btn_front),count,2);
                        AddButon(BwToBtnData(btn_front),count,3);                    }
                    foreach(light light_f in level_data.rear.lights){
                        AddButon(LightToBtnData(light_f),count,4);
                    }
    count = 3;
         foreach(button_srews btn in level_data.right.bs){
                        AddButon(BsToBtnData(btn), count,1);
                    }
                    foreach(button_wires btn_front in level_data.right.bw){
                        AddButon(BwToBtnData(btn_front),count,0);
                        AddButon(BwToBtnData(btn_front),count,2);
                        AddButon(BwToBtnData(btn_front),count,3);
                    }
                    foreach(light light_f in level_data.right.lights){
                        AddButon(LightToBtnData(light_f),count,4);
                    }
       count = 4;
          foreach(button_srews btn in level_data.top.bs){
                        AddButon(BsToBtnData(btn), count,1);
                    }
                    foreach(button_wires btn_front in level_data.top.bw){
                        AddButon(BwToBtnData(btn_front),count,0);
                        AddButon(BwToBtnData(btn_front),count,2);
                        AddButon(BwToBtnData(btn_front),count,3);
                    }
                    foreach(light light_f in level_data.top.lights){
                        AddButon(LightToBtnData(light_f),count,4);
                    }
    }
    //=======================================
    // release resources on end bellow>>>>>
    //=======================================
    public void NullOriginalTextures(view_textures_container view){
        // Destroys the four textures of one view. After the OneLid fallbacks in PreLoadTextures,
        // the unlid fields can point to the same objects as the lidded ones.
        Destroy(view.defalt.defalt);
        Destroy(view.defalt.overlay);
        Destroy(view.unlid.defalt);
        Destroy(view.unlid.overlay);

    }

    /// <summary>
    /// The static event would otherwise keep calling this handler after the object is gone.
    /// </summary>
    public void OnDestroy(){
        SwipeManager.OnSwipeDetected -= OnSwipeDetected;
        ReleaseTextures();
    }
    // low level release
    public void ReleaseTextures(){
        // Frees the textures made by SpriteToTexture, then the image components on each view.
        // UnloadUnusedAssets then releases loaded assets that are no longer referenced.
        NullOriginalTextures(textures_front);
        NullOriginalTextures(textures_left);
        NullOriginalTextures(textures_rear);
        NullOriginalTextures(textures_right);
        NullOriginalTextures(textures_top);
        
         // Destroys the overlay and background RawImage and the navigation Image of every view,
         // unconditionally.
         foreach(GameObject ViewElem in ViewsCanvases)
         {
                Destroy(ViewElem.GetComponent<ViewContainer>().Overlay.GetComponent<RawImage>());
                Destroy(ViewElem.GetComponent<ViewContainer>().Background.GetComponent<RawImage>());
                Destroy(ViewElem.GetComponent<ViewContainer>().NavigationUI.GetComponent<Image>());
        }
        Resources.UnloadUnusedAssets();
    }
   
    // preloading view textures here
    public void PreLoadTextures(){
        // id_view counts the ViewsCanvases entries. Only the count is used, to pick the view name
        // and container, and any entry past the fourth goes to top. NoLid levels load the base
        // (state 0) and cut overlay (state 1). OneLid levels load the lidded overlay (2), unlid
        // base (3) and unlid overlay (4).
        int id_view = 0;
        foreach (GameObject ViewElem in ViewsCanvases){
            string asset_view = "";
            // The else branch is reached only when the level type is neither NoLid nor OneLid. It
            // clears the unlid pair.
            if(id_view == 0){
                asset_view = "front";
               textures_front.defalt.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,0)));
               if(leve_type == LevelType.NoLid){
                   textures_front.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
               else if(leve_type == LevelType.OneLid){
                   // For a lid level, the lidded overlay is the unscrewed picture. The unlid pair
                   // shows the opened device uncut and cut.
                   textures_front.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,2)));
                   textures_front.unlid.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,3)));
                   textures_front.unlid.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,4)));
               } else {
                   textures_front.unlid.defalt = null;
                   textures_front.unlid.overlay = null;
               }

               // If the expected overlay is missing, the cut overlay is tried. That can also
               // return null, and UpdateButton then leaves buttons unpatched.
               if(textures_front.defalt.overlay == null){
                   textures_front.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
			   // A missing unlid picture falls back to the lidded one, sharing the same Texture2D,
			   // so opening the lid changes nothing on screen for that view.
			   if(textures_front.unlid.defalt == null && leve_type == LevelType.OneLid){
				   textures_front.unlid.defalt = textures_front.defalt.defalt;
			   }
			   if(textures_front.unlid.overlay == null && leve_type == LevelType.OneLid){
				   textures_front.unlid.overlay = textures_front.defalt.overlay;
			   }
            }else
            if(id_view == 1){
                // Same steps as front for the left view.
                asset_view = "left";
                textures_left.defalt.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,0)));
                if(leve_type == LevelType.NoLid){
                   textures_left.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
                }
                else if(leve_type == LevelType.OneLid){
                    textures_left.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,2)));
                    textures_left.unlid.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,3)));
                    textures_left.unlid.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,4)));
               } else {
                   textures_left.unlid.defalt = null;
                   textures_left.unlid.overlay = null;
               }

               if(textures_left.defalt.overlay == null){
                   textures_left.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
			   if(textures_left.unlid.defalt == null && leve_type == LevelType.OneLid){
				   textures_left.unlid.defalt = textures_left.defalt.defalt;
			   }
			   if(textures_left.unlid.overlay == null && leve_type == LevelType.OneLid){
				   textures_left.unlid.overlay = textures_left.defalt.overlay;
			   }
            }else
            if(id_view == 2){
                 // Same steps as front for the rear view.
                 asset_view = "rear";
                textures_rear.defalt.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,0)));
                if(leve_type == LevelType.NoLid){
                    textures_rear.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
                }
                else if(leve_type == LevelType.OneLid){
                    textures_rear.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,2)));
                    textures_rear.unlid.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,3)));
                    textures_rear.unlid.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,4)));
               } else {
                   textures_rear.unlid.defalt = null;
                   textures_rear.unlid.overlay = null;
               }
               if(textures_rear.defalt.overlay == null){
                   textures_rear.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
			   if(textures_rear.unlid.defalt == null && leve_type == LevelType.OneLid){
				   textures_rear.unlid.defalt = textures_rear.defalt.defalt;
			   }
			   if(textures_rear.unlid.overlay == null && leve_type == LevelType.OneLid){
				   textures_rear.unlid.overlay = textures_rear.defalt.overlay;
			   }
            }else
            if(id_view == 3){
                // Same steps as front for the right view.
                asset_view = "right";
                textures_right.defalt.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,0)));
                if(leve_type == LevelType.NoLid){
                   textures_right.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
                }
                else if(leve_type == LevelType.OneLid){
                    textures_right.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,2)));
                    textures_right.unlid.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,3)));
                    textures_right.unlid.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,4)));
               } else {
                   textures_right.unlid.defalt = null;
                   textures_right.unlid.overlay = null;
               }
               if(textures_right.defalt.overlay == null){
                   textures_right.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
			   if(textures_right.unlid.defalt == null && leve_type == LevelType.OneLid){
				   textures_right.unlid.defalt = textures_right.defalt.defalt;
			   }
			   if(textures_right.unlid.overlay == null && leve_type == LevelType.OneLid){
				   textures_right.unlid.overlay = textures_right.defalt.overlay;
			   }
            }
            else{
                // Same steps as front for the top view. This branch also takes any entry past the
                // fourth.
                asset_view = "top";
                textures_top.defalt.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,0)));
                if(leve_type == LevelType.NoLid){
                    textures_top.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
                }
                else if(leve_type == LevelType.OneLid){
                    textures_top.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,2)));
                    textures_top.unlid.defalt = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,3)));
                    textures_top.unlid.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,4)));
               } else {
                   textures_top.unlid.defalt = null;
                   textures_top.unlid.overlay = null;
               }
               if(textures_top.defalt.overlay == null){
                   textures_top.defalt.overlay = SpriteToTexture(Resources.Load<Sprite>(GetAsset(asset_view,1)));
               }
			   if(textures_top.unlid.defalt == null && leve_type == LevelType.OneLid){
				   textures_top.unlid.defalt = textures_top.defalt.defalt;
			   }
			   if(textures_top.unlid.overlay == null && leve_type == LevelType.OneLid){
				   textures_top.unlid.overlay = textures_top.defalt.overlay;
			   }
            }
            // Advances to the next view index together with the foreach.
            id_view++;
        }
    }
    // show hide covered buttons
    public void ShowHideCoveredButtons(){
        // Acts only on lid levels. With the lid on, every button flagged under_lid loses its
        // image. Interactive ones also have Button and buttonInteraction disabled. Any other state
        // turns them back on. Any object with a Button is expected to have a buttonInteraction
        // too.
        if(leve_type == LevelType.OneLid){
            if(level_state == levelState.Default){
                foreach(buttons_dataholder btn in buttons){
                    if(btn.under_lid == 1){
										btn.obj.GetComponent<Image>().enabled = false;
										if(btn.obj.GetComponent<Button>()!=null){
											btn.obj.GetComponent<Button>().enabled = false;
											btn.obj.GetComponent<buttonInteraction>().enabled = false;
										}

                    }
                }
          }else{
               // Runs for any state other than Default, which includes UnlidOne.
               foreach(buttons_dataholder btn in buttons){
                    if(btn.under_lid == 1){
										btn.obj.GetComponent<Image>().enabled = true;
										if(btn.obj.GetComponent<Button>()!=null){
											btn.obj.GetComponent<Button>().enabled = true;
											btn.obj.GetComponent<buttonInteraction>().enabled = true;
										}

                    }
                }
        }
        }
    }

    /// <summary>
    /// view is 0 to 4, type is 0 for base or 1 for overlay, state is 0 for lidded or 1 for unlid.
    /// Any other combination returns null. Callers pass level_state directly, so UnlidOne selects
    /// the unlid pictures.
    /// </summary>
    public Texture2D GetOriginalTexture(int view, int type, int state){
        Texture2D tmp = null;
        if(view == 0){
            if(state == 0){
                if(type == 0){
                    tmp = textures_front.defalt.defalt;
                }else
                if(type == 1){
                    tmp = textures_front.defalt.overlay;
                }

            }else
             if(state == 1){
                if(type == 0){
                    tmp = textures_front.unlid.defalt;
                }else
                if(type == 1){
                    tmp = textures_front.unlid.overlay;
                }
            }
        }
        else if(view == 1){
            
            if(state == 0){
                if(type == 0){
                    tmp = textures_left.defalt.defalt;
                }else
                if(type == 1){
                    tmp = textures_left.defalt.overlay;
                }

            }else
             if(state == 1){
                if(type == 0){
                    tmp = textures_left.unlid.defalt;
                }else
                if(type == 1){
                    tmp = textures_left.unlid.overlay;
                }
            }
        }
        else if(view == 2){
            
            if(state == 0){
                if(type == 0){
                    tmp = textures_rear.defalt.defalt;
                }else
                if(type == 1){
                    tmp = textures_rear.defalt.overlay;
                }

            }else
             if(state == 1){
                if(type == 0){
                    tmp = textures_rear.unlid.defalt;
                }else
                if(type == 1){
                    tmp = textures_rear.unlid.overlay;
                }
            }
        }
        else if(view == 3){
            
            if(state == 0){
                if(type == 0){
                    tmp = textures_right.defalt.defalt;
                }else
                if(type == 1){
                    tmp = textures_right.defalt.overlay;
                }

            }else
             if(state == 1){
                if(type == 0){
                    tmp = textures_right.unlid.defalt;
                }else
                if(type == 1){
                    tmp = textures_right.unlid.overlay;
                }
            }
        }
        else if(view == 4){
            
            if(state == 0){
                if(type == 0){
                    tmp = textures_top.defalt.defalt;
                }else
                if(type == 1){
                    tmp = textures_top.defalt.overlay;
                }

            }else
             if(state == 1){
                if(type == 0){
                    tmp = textures_top.unlid.defalt;
                }else
                if(type == 1){
                    tmp = textures_top.unlid.overlay;
                }
            }
        }
        return tmp;
    }

    // set level to current state
    public void SetLevelState(int State){
        // Backgrounds are chosen per view. NoLid levels always use the lidded base, and OneLid
        // levels use the base matching State. Under-lid visibility is updated first. Screw objects
        // already patched are destroyed afterwards.
        int count = 0;
        // show/hide buttons covered by lid in state [i]
        ShowHideCoveredButtons();

        // count follows ViewsCanvases order, so entry i gets view i's texture.
        foreach (GameObject ViewElem in ViewsCanvases){

            GameObject tmp = ViewElem.GetComponent<ViewContainer>().Background;
            string asset_view = "";
            if(count == 0){
                asset_view = "front";
            }else
            if(count == 1){
                asset_view = "left";
            }else
            if(count == 2){
                asset_view = "rear";
            }else
            if(count == 3){
                asset_view = "right";
            }else
            {
                asset_view = "top";
            }
            // using original texture base 

            if(leve_type == LevelType.NoLid){
                // A NoLid level ignores State and always shows the base picture.
                tmp.GetComponent<RawImage>().texture = GetOriginalTexture(count,0,0);
            }else
            if(leve_type == LevelType.OneLid){
                if(State == 0){
                    tmp.GetComponent<RawImage>().texture = GetOriginalTexture(count,0,0);
                    if(!ChecViewForSrews(count)){
                        if(CeckSprite(GetAsset(asset_view,1))){
                        }
                }
                }else 
                if(State == 1){
                      // The opened look. With the OneLid fallbacks, it can be the lidded picture
                      // again.
                      tmp.GetComponent<RawImage>().texture = GetOriginalTexture(count,0,1);
                }
            }
           
            count++;

            
        }
        // Recorded so Update stops reapplying. Rules that keep setting UnlidOne cause no further
        // calls.
        updated_state = (levelState)State;
        // Run here so that screws whose buttons were patched disappear once the lid state changes.
        RemoveUsedSrews();
    }
    // finally removing used screws .... 
    public void RemoveUsedSrews(){
        // A screw whose buttonInteraction was removed by TransformButton is destroyed. Its entry
        // stays in buttons with a destroyed obj.
        foreach(buttons_dataholder btn in buttons){
             if(btn.type == 1){
                 if(btn.obj.GetComponent<buttonInteraction>()== null){
                     Destroy(btn.obj);
                 }
             }
         }

    }
    // # check if  view has srewz
    public bool ChecViewForSrews(int view_id){
        // Returns whether the view's record lists any screw. Any view id other than 0 to 3 reads
        // the top view.
        int count = 0;
        if(view_id == 0){
            count = level_data.front.bs.Count;}
        else if(view_id == 1){
            count = level_data.left.bs.Count;}
         else if(view_id == 2){
             count = level_data.rear.bs.Count;}
         else if(view_id == 3){
             count = level_data.right.bs.Count;
         }else{
             count = level_data.top.bs.Count;
         }

        // if its zero value returns false else both 1 2 3 .. - > views with lids will be true
         if(count == 0){
             return false;
         }else{
             return true;
         } 
    }
    // sets sprite or texture if it exists
    public void SetImage(GameObject obj, string texture){      
        // Tries an Image first, then a RawImage. If the resource does not load, that component is
        // disabled rather than left with an old picture.
        if(obj.GetComponent<Image>()!=null){
        Sprite tmp = Resources.Load<Sprite>(texture);
        if(tmp!=null){
        obj.GetComponent<Image>().sprite = tmp;
        }else
        {
            obj.GetComponent<Image>().enabled = false;
        }}else
        if(obj.GetComponent<RawImage>()!=null){
            Texture2D tmp = Resources.Load<Texture2D>(texture);
            if(tmp != null){
                obj.GetComponent<RawImage>().texture = tmp;
            }else{
                obj.GetComponent<RawImage>().enabled = false;
            }
        }
        
    }
    // chek if sprite exists
    public bool CeckSprite(string asset){
        // True if the asset loads as either a Sprite or a Texture2D. Both loads always run.
        bool tmp = false;
        if(Resources.Load<Sprite>(asset)!=null){
            tmp = true;
        }
        if(Resources.Load<Texture2D>(asset)!=null){
            tmp = true;
        }
        return tmp;
    }
    // UI handler
    public void Change_active_View(int id){
        // Switches on the chosen view's canvas and all four of its mode canvases, and switches off
        // those of the other four views. The trailing ActiveToolUIUpdate then turns off the mode
        // canvases the current tool does not use.
        int count = 0;
        while(count < 5){
            if(count != id){
                ViewsCanvases[count].GetComponent<Canvas>().enabled = false;
                ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().MesureModeCanvas.GetComponent<Canvas>().enabled = false;  
                ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().SrewDriverMadeCanvas.GetComponent<Canvas>().enabled = false; 
                ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().WireCutModeCanvas.GetComponent<Canvas>().enabled = false; 
                ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().JumpWireCanvas.GetComponent<Canvas>().enabled = false; 
            }
            else
            {
                ViewsCanvases[count].GetComponent<Canvas>().enabled = true;
                ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().MesureModeCanvas.GetComponent<Canvas>().enabled = true;                
                 ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().SrewDriverMadeCanvas.GetComponent<Canvas>().enabled = true;                
                  ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().WireCutModeCanvas.GetComponent<Canvas>().enabled = true;                
                   ViewsCanvases[count].gameObject.GetComponent<ViewContainer>().JumpWireCanvas.GetComponent<Canvas>().enabled = true;                
                
            }
            count++;
        }

        // Recorded so Update stops calling this until Active_View changes again.
        Updated_View = (gameView)id;
        ActiveToolUIUpdate();
    }
 
    /// <summary>
    /// Same effect as SetActiveTool: casts without a range check and applies at once.
    /// </summary>
    public void ChangeActiveTool(int id){
        ToolMode = (ActiveTool)id;
        ActiveToolUIUpdate();
    }

    /// <summary>
    /// The hint text shows for 5 seconds. Invoke finds HideHints by name, so renaming that method
    /// breaks the hide. The hint button is not shown again by the code here, so the hint can be
    /// opened once per loaded level.
    /// </summary>
    public void hintButtonPressed()
    {
        audioManager.playClick();
        hintElement.SetActive(true);          
        hintButton.SetActive(false);
        Invoke("HideHints",5.0f);
    }

    /// <summary>
    /// Called by name through Invoke from hintButtonPressed.
    /// </summary>
    private void HideHints()
    {        
        hintElement.SetActive(false);
    }

    /// <summary>
    /// hintElement must have a Text component. Rules call this every frame, so the hint always
    /// reflects the latest condition.
    /// </summary>
    private void WriteText(string text)
    {               
        hintElement.GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Pausing stops the countdown while the dialog is open. HideExitDialog resumes it.
    /// </summary>
    public void HomeButtonPressed()
    {
        audioManager.playClick();
            exitDialog.SetActive(true);
            gamePaused = true;
    }

    /// <summary>
    /// Stops the ambient sound before handing control to levelView to leave the level.
    /// </summary>
    public void ExitLevel()
    {
        StopAmbient();      

            levelView.OnBackPressed();            

    }

    /// <summary>
    /// Undoes HomeButtonPressed and resumes the countdown and rule checks on the next frame.
    /// </summary>
    public void HideExitDialog()
    {
        exitDialog.SetActive(false);
        gamePaused = false;
    }

    /// <summary>
    /// Pausing takes effect from the next frame, so the rest of the current rule evaluation still
    /// runs. Cases that return right after calling this skip any later fail check in that frame.
    /// The win screen appears 0.3 seconds later through Invoke by name.
    /// </summary>
    public void LevelCompleted()
    {
        gamePaused = true;
        Invoke("DelayedLevelCompleted", 0.3f);
    }

    /// <summary>
    /// Sets gamePaused again, so a dialog closed during the delay cannot resume the rules. It then
    /// shows the win panel.
    /// </summary>
    public void DelayedLevelCompleted()
    {
        StopAmbient();

        Debug.Log("Level Completed");
        gamePaused = true;        
        winMenu.gameObject.SetActive(true);
        winMenu.win = true;
        winMenu.ShowWin();
    }

    /// <summary>
    /// Inside this class, calls such as Destroy(btn.obj) still resolve to Object.Destroy, because
    /// this method takes no argument.
    /// </summary>
    public void Destroy()
    {
        levelView.OnBackPressed();
    }

    /// <summary>
    /// Shows the lose panel straight away. Several failing rules in the same frame each repeat
    /// these steps.
    /// </summary>
    public void LevelFailed()
    {
        StopAmbient();

        Debug.Log("Level Failed");
        gamePaused = true;
        winMenu.gameObject.SetActive(true);
        winMenu.win = false;        
        winMenu.ShowLose();
    }

    private void StopAmbient()
    {
        audioManager.stopAambient();
    }

    /// <summary>
    /// Linear scan of every recorded cut. Its cost grows with the number of cuts and it is called
    /// many times per frame.
    /// </summary>
    private bool WireWithTagIsCut(int tag)
    {
        foreach (int i in CuttedWiresIds)
        {
            if (tag == i) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Linear scan of the unscrewed ids. A screw id counts from the first press.
    /// </summary>
    private bool ScrewWithTagIsUnscrewed(int tag)
    {
        foreach (int i in UnsrewedSrewsIds)
        {
            if (tag == i) { return true; }
        }

        return false;
    }

    /// <summary>
    /// True only when both tags sit in the two jumper slots, in either order. Example: slots [6,5]
    /// make (5,6) and (6,5) true. With tag1 equal to tag2, one slot holding it is enough. Empty
    /// slots hold -1.
    /// </summary>
    private bool WiresWithTagAreShunt(int tag1, int tag2)
    {
        bool t1 = false;
        bool t2 = false;

        foreach (int i in SelectedWiresJumwire)
        {
            if (tag1 == i) { t1 = true; }
            if (tag2 == i) { t2 = true; }
        }

        return (t1 && t2);
    }

    // tag 1..8
    public void LightWithTagEnabled (int tag, bool enabled)
    {
        // Switches every light with this id in every view. Rules call it every frame, so the last
        // call in a frame decides the light's state.
        foreach (buttons_dataholder btn in buttons)
        {
            if (btn.type == 4)
            {
                if (btn.id == tag) { btn.obj.SetActive(enabled); }
            }
        }
    }

    /// <summary>
    /// Hides every light object, whichever view it is on.
    /// </summary>
    public void AllLightsOFF()
    {
        foreach (buttons_dataholder btn in buttons)
        {
            if (btn.type == 4) { btn.obj.SetActive(false); }                        
        }
    }

    public void UpdateMultimeterVoltage()
    {
        // Without two selected points the meter reads 0.
        if (SelectedWiresMesure[0] == -1 || SelectedWiresMesure[1] == -1)
        {
            multimeter.voltage = 0;
            return;
        }

        float v1 = 0.0f;
        float v2 = 0.0f;

        // Only the cut-mode copies are checked. They carry the same voltage as the jumper and
        // measure copies. If an id occurs on several views, the last entry in buttons wins.
        foreach (buttons_dataholder btn in buttons)
        {
            if (btn.type == 0)
            {
                if (btn.id == SelectedWiresMesure[0]) { v1 = btn.voltage; }
                if (btn.id == SelectedWiresMesure[1]) { v2 = btn.voltage; }                
            }
        }

        // The absolute difference, so the reading does not depend on selection order. Example: 5.0
        // and 0.0 give 5.0.
        multimeter.voltage = Mathf.Abs(v1 - v2);
    }

    public void SetLevelTime()
    {
        // Seconds allowed per level. An id outside 1 to 36 leaves levelTime at its Inspector
        // value.
        switch (LevelID)
        {
            case 1: { levelTime = 30.0f; break; }
            case 2: { levelTime = 120.0f; break; }
            case 3: { levelTime = 120.0f; break; }
            case 4: { levelTime = 120.0f; break; }
            case 5: { levelTime = 80.0f; break; }
            case 6: { levelTime = 110.0f; break; }
            case 7: { levelTime = 50.0f; break; }
            case 8: { levelTime = 60.0f; break; }
            case 9: { levelTime = 120.0f; break; }
            case 10: { levelTime = 40.0f; break; }
            case 11: { levelTime = 120.0f; break; }
            case 12: { levelTime = 85.0f; break; }
            case 13: { levelTime = 45.0f; break; }
            case 14: { levelTime = 70.0f; break; }
            case 15: { levelTime = 35.0f; break; }
            case 16: { levelTime = 70.0f; break; }
            case 17: { levelTime = 32.0f; break; }
            case 18: { levelTime = 38.0f; break; }
            case 19: { levelTime = 40.0f; break; }
            case 20: { levelTime = 38.0f; break; }
            case 21: { levelTime = 50.0f; break; }
            case 22: { levelTime = 20.0f; break; }
            case 23: { levelTime = 60.0f; break; }
            case 24: { levelTime = 60.0f; break; }
            case 25: { levelTime = 28.0f; break; }
            case 26: { levelTime = 32.0f; break; }
            case 27: { levelTime = 34.0f; break; }
            case 28: { levelTime = 40.0f; break; }
            case 29: { levelTime = 60.0f; break; }
            case 30: { levelTime = 60.0f; break; }
            case 31: { levelTime = 25.0f; break; }
            case 32: { levelTime = 20.0f; break; }
            case 33: { levelTime = 60.0f; break; }
            case 34: { levelTime = 26.0f; break; }
            case 35: { levelTime = 30.0f; break; }
            case 36: { levelTime = 80.0f; break; }
        }
        // Fixes the denominator of the progress percentage for the whole level.
        initialLevelTime = levelTime;        
    }

    /// <summary>
    /// Runs once per unpaused frame. It counts down, updates progress and beeps, checks for time
    /// out, refreshes the multimeter, then runs the rule block for LevelID. Rules read only the cut
    /// list, the unscrewed list, the jumper slots, the jammer flags and the remaining time.
    /// </summary>
    public void UpdateLevelLogic()
    {
        // TIME IS UP
        levelTime -= Time.deltaTime;
        // Percent of time used. Example: 30 seconds at the start and 18 left gives 100 - 60 = 40.
        float progress = 100 - (levelTime / initialLevelTime) * 100;
        // The cast truncates, so 39.9 shows as 39.
        progressBar.progress = (int) progress;
        // Accumulates frame time toward the next once-per-second beep.
        soundTimeInterval += Time.deltaTime;

        // The beep pattern depends on elapsed progress: 1 below 50, 2 from 50 up to 75, 4 above
        // 75. A progress of exactly 75 matches no branch and plays nothing that second.
        if (soundTimeInterval >= 1.0f)
        {
            soundTimeInterval = 0.0f;
            if (progress < 50.0f)
            {
                audioManager.PlayBeep(1);
            }
            else if (progress >= 50.0f && progress < 75.0f)
            {
                audioManager.PlayBeep(2);
            } else if (progress > 75.0f)
            {
                audioManager.PlayBeep(4);
            }
        }

        



        // Time out fails the level, but this frame's rule block and its win checks still run.
        if (levelTime < 0.0f)
        {
            Debug.Log("Time is up");
            LevelFailed();
        }

        // ANYWHERE
        UpdateMultimeterVoltage();

        // LEVELS
        switch (LevelID)
        {
            // 1
            case 1:
                {
                    // Win: wires 1, 2 and 3 all cut, or wire 5 or 6 cut, or 5 and 6 jumpered. The
                    // fail check only runs when the win condition does not hold. Cutting 4, or
                    // jumpering 4 to any of 1, 2, 3, 5 or 6, then fails.
                    WriteText("Cut the power or the detonators");

                    if ((WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3)) || 
                        (WireWithTagIsCut(5) || WireWithTagIsCut(6) || WiresWithTagAreShunt(5, 6)))
                    {
                        LevelCompleted();
                    }
                    else
                    {
                        if (WireWithTagIsCut(4) || WiresWithTagAreShunt(4, 1) || WiresWithTagAreShunt(4, 2) ||
                            WiresWithTagAreShunt(4, 3) || WiresWithTagAreShunt(4, 5) || WiresWithTagAreShunt(4, 6))
                        {
                            LevelFailed();
                        }

                    }

                    break;
                }
            // 2
            case 2:
                {
                    // The lid opens once screws 1 to 4 are all out, and the hint changes with it.
                    // Cutting 5 or 6 fails. Win: 1, 2 and 3 all cut, or 4 cut. The fail check
                    // comes first, so a frame holding both calls both.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        WriteText("Cut the power or the detonators");
                        level_state = levelState.UnlidOne;
                    } else
                    {
                        WriteText("Open the lid and watch out for tampers");
                    }

                    if (WireWithTagIsCut(5) || WireWithTagIsCut(6)) { LevelFailed(); }

                    if ((WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3)) ||
                        WireWithTagIsCut(4))
                    {
                        LevelCompleted();
                    }

                    break;
                }
            // 3
            case 3:
                {
                    // Win by cutting wire 3. Cutting 1 or 2, or jumpering them, fails. Once the
                    // time drops below 100 of the 120 seconds, the GSM band must be jammed, or the
                    // level fails.
                    WriteText("Jam the GSM band and cut the detonator. Hurry up... ");

                    if (WireWithTagIsCut(3)) { LevelCompleted(); }
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WiresWithTagAreShunt(1,2)) { LevelFailed(); }

                    if (levelTime < 100.0f && !jammer.gsm_enabled) { LevelFailed(); return; };                                                 

                    break;
                }
            // 4
            case 4:
                {
                    // Screws 1 to 4 open the lid. Cutting both 1 and 4 wins and returns before the
                    // light updates.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;              
                        if (!WireWithTagIsCut(1) && !WireWithTagIsCut(4))
                        {   
                            WriteText("Cut the wires with +5v potential");
                        }
                    } else
                    {
                        WriteText("Open the lid by unscrewing all screws");
                    }

                    if (WireWithTagIsCut(1) && WireWithTagIsCut(4))
                    {
                        LevelCompleted();
                        return;
                    }

                    // Below 118 seconds, light 1 follows the whole seconds left: on when odd, off
                    // when even. Example: 117.4 is on, 116.9 is off. Light 2 comes on below 100
                    // and stays on.
                    if (levelTime < 118)
                    {
                        if (((int)levelTime % 2) == 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }
                    }

                    if (levelTime < 100)
                    {
                        LightWithTagEnabled(2, true);
                    }

                    break;
                }
            // 5
            case 5:
                {
                    // Screws 1 to 4 open the lid. The hint depends on whether GSM is jammed and
                    // whether wire 13 is cut.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                       level_state = levelState.UnlidOne;

                        if (!jammer.gsm_enabled && !WireWithTagIsCut(13))
                        {
                            WriteText("Cut the GSM module antenna cable");
                        } else
                        {
                            WriteText("Cut the switch or power cables");
                        }
                    }
                    else
                    {
                        if (jammer.gsm_enabled)
                        {
                            WriteText("Open the lid. Faster ...");
                        } else
                        {
                            WriteText("Jam all frequencies and open the lid");
                        }               
                    }

                    // && binds tighter than ||. Cutting both 9 and 10, or both 11 and 12, wins.
                    if (WireWithTagIsCut(9) && WireWithTagIsCut(10) || WireWithTagIsCut(11) && WireWithTagIsCut(12))
                    {
                        LevelCompleted();
                        return;
                    }

                    // Unless both 9 and 10 are cut, cutting any of wires 1 to 8 fails.
                    if (!WireWithTagIsCut(9) || !WireWithTagIsCut(10))
                    {
                        if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) || WireWithTagIsCut(5) ||
                        WireWithTagIsCut(6) || WireWithTagIsCut(7) || WireWithTagIsCut(8)) { LevelFailed(); }
                    }

                    // Jumpering 11 to 12 or any pair (1,2), (3,4), (5,6), (7,8) fails.
                    if (WiresWithTagAreShunt(11, 12) || WiresWithTagAreShunt(1, 2) || WiresWithTagAreShunt(3, 4) ||
                        WiresWithTagAreShunt(5, 6) || WiresWithTagAreShunt(7, 8)) { LevelFailed(); }

                    // Below 65 seconds, either GSM must be jammed or wire 13 cut.
                    if (levelTime < 65 && !jammer.gsm_enabled && !WireWithTagIsCut(13)) { LevelFailed(); }

                    // A 10-second ladder. Each band turns on the next lower light and turns off
                    // the one before. Example: 74 shows light 8, 63 shows light 7, and below 10
                    // light 1. A time of exactly 80, 70, 60 and so on matches no band and leaves
                    // the lights as they were.
                    if (levelTime < 80 && levelTime > 70) { LightWithTagEnabled(8, true); }
                    else if (levelTime < 70 && levelTime > 60) { LightWithTagEnabled(8, false); LightWithTagEnabled(7, true); }
                    else if (levelTime < 60 && levelTime > 50) { LightWithTagEnabled(7, false); LightWithTagEnabled(6, true); }
                    else if (levelTime < 50 && levelTime > 40) { LightWithTagEnabled(6, false); LightWithTagEnabled(5, true); }
                    else if (levelTime < 40 && levelTime > 30) { LightWithTagEnabled(5, false); LightWithTagEnabled(4, true); }
                    else if (levelTime < 30 && levelTime > 20) { LightWithTagEnabled(4, false); LightWithTagEnabled(3, true); }
                    else if (levelTime < 20 && levelTime > 10) { LightWithTagEnabled(3, false); LightWithTagEnabled(2, true); }
                    else if (levelTime < 10) { LightWithTagEnabled(2, false); LightWithTagEnabled(1, true); }

                    break;
                }
            // 6
            case 6:
                {
                    // The hint says to jam until AM/FM is on. Cutting wires 1 to 4 wins. Below 100
                    // seconds without AM/FM jamming fails.
                    if (!jammer.am_fm_ebabled)
                    {
                        WriteText("Jam all frequencies. Be fast... ");
                    } else
                    {
                        WriteText("Take your time and cut all wires.");
                    }

                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4))
                    {
                        LevelCompleted();

                    }

                    if (levelTime < 100.0f && !jammer.am_fm_ebabled) { LevelFailed(); return; };
                    break;
                }
            // 7
            case 7:
                {
                    // Win by cutting wires 1, 2 and 5 to 12. Cutting 3 or 4 fails. The win is
                    // checked first in each frame.
                    WriteText("Cut all wires except the middle left pair.");

                   if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(5) && WireWithTagIsCut(6) &&
                       WireWithTagIsCut(7) && WireWithTagIsCut(8) && WireWithTagIsCut(9) && WireWithTagIsCut(10) &&
                       WireWithTagIsCut(11) && WireWithTagIsCut(12))
                   {
                       LevelCompleted();
                   }

                   if (WireWithTagIsCut(3) || WireWithTagIsCut(4)) { LevelFailed(); return; }
                    break;
                }
            // 8
            case 8:
                {
                    // Screws 1 to 4 open the lid. Wires 6 and 7 are the target, and the lights
                    // warn as time passes.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;

                        if (!WireWithTagIsCut(6) && !WireWithTagIsCut(7))
                        {
                            WriteText("Cut the battery wires");
                        }
                    } else
                    {
                        WriteText("Open the lid. The quicker the better...");
                    }

                    // Light 1 is on from 60 down to 30 seconds until wire 1 is cut. Below 30 it
                    // gives way to light 3 until wire 3 is cut.
                    if (levelTime < 60.0f && levelTime > 30.0f && !WireWithTagIsCut(1))
                        LightWithTagEnabled(1, true);

                    if (levelTime < 30.0f && !WireWithTagIsCut(3))
                    {
                        LightWithTagEnabled(1, false);
                        LightWithTagEnabled(3, true);
                    }

                    if (WireWithTagIsCut(1))
                        LightWithTagEnabled(1, false);

                    if (WireWithTagIsCut(3))
                        LightWithTagEnabled(3, false);

                    // Checked before the fail rules, so a winning frame returns first.
                    if (WireWithTagIsCut(7) && WireWithTagIsCut(6))
                    {
                        LevelCompleted();
                        return;
                    }

                    if (WireWithTagIsCut(2)) { LevelFailed(); }

                    // Cutting 1 or 3 is allowed only while 7 is jumpered to 2, or 4 to 5.
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(3))
                    {
                        if (!WiresWithTagAreShunt(7, 2) && !WiresWithTagAreShunt(4, 5)) { LevelFailed(); }
                    }

                    // Jumpering 7 to 1, 3, 4, 5 or 6, or cutting 4 or 5, fails.
                    if (WiresWithTagAreShunt(7, 1) || WiresWithTagAreShunt(7, 3) || WiresWithTagAreShunt(7, 6) ||
                        WiresWithTagAreShunt(7, 4) || WiresWithTagAreShunt(7, 5) || WireWithTagIsCut(4) || WireWithTagIsCut(5)) { LevelFailed(); }

                    // Light 2 mirrors the 7-2 jumper.
                    if (WiresWithTagAreShunt(7, 2)) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); }
                    if (WireWithTagIsCut(1)) { LightWithTagEnabled(1, false); }
                    if (WireWithTagIsCut(3)) { LightWithTagEnabled(3, false); }

                    break;
                }
            // 9
            case 9:
                {
                    // Screws 1 to 5 open the board and hide the timer. Every frame after that, the
                    // cut, jumper and measure buttons with ids 1 to 5 are destroyed in every view.
                    // Their entries stay in buttons.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                        ScrewWithTagIsUnscrewed(4) && ScrewWithTagIsUnscrewed(5))
                    {
                        level_state = levelState.UnlidOne;
                        timerDisplay.gameObject.SetActive(false);

                        for (int i = 1; i < 6; i++)
                        {
                            foreach (buttons_dataholder btn in buttons)
                            {
                                if (btn.id == i)
                                {
                                    if (btn.type == 0 || btn.type == 2 || btn.type == 3) { Destroy(btn.obj); }
                                }
                            }
                        }

                        WriteText("Cut all transistor wires");
                    }
                    else
                    {
                        WriteText("Unscrew all screws on the PCB");
                    }

                    // Win when transistor wires 6, 7 and 8 are cut. Cutting 9 to 14 fails.
                    if (WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8))
                    {
                        LevelCompleted();
                    }

                    if (WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(11) ||
                        WireWithTagIsCut(12) || WireWithTagIsCut(13) || WireWithTagIsCut(14))
                    {
                        LevelFailed();
                    }

                    // Cutting any of wires 1 to 5 also hides the timer display.
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) ||
                        WireWithTagIsCut(4) || WireWithTagIsCut(5))
                    {
                        timerDisplay.gameObject.SetActive(false);
                    }

                    break;
                }
            // 10
            case 10:
                {
                   // The hint changes once AM/FM is jammed. Cutting 5 to 10 wins. Cutting 1 to 4,
                   // or jumpering among them as listed, fails. Below 28 seconds without AM/FM
                   // jamming fails.
                   if (!jammer.am_fm_ebabled)
                   {
                        WriteText("Jam all radio frequencies. You don't have much time...");
                   } else
                   {
                    WriteText("Cut the charge wires. Don't touch the power lines");
                   }

                   if (WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) &&
                       WireWithTagIsCut(8) && WireWithTagIsCut(9) && WireWithTagIsCut(10))
                   {
                       LevelCompleted();
                   }

                   if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) ||
                       WireWithTagIsCut(4) || WiresWithTagAreShunt(1, 2) || WiresWithTagAreShunt(3, 4) ||
                       WiresWithTagAreShunt(3, 1) || WiresWithTagAreShunt(2, 4))
                   {
                       LevelFailed();
                   }

                   if (levelTime < 28.0f && !jammer.am_fm_ebabled) { LevelFailed(); return; }
                    break;
                }
            // 11
            case 11:
                {
                    // Screws 1 to 4 open the lid. Cutting wire 2 wins and returns before the fail
                    // list, which also contains wire 2.
                    WriteText("Cut the power.");

                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                        ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;
                    }

                    if (WireWithTagIsCut(2)) { LevelCompleted(); return; }

                    // Any other listed cut or jumper fails. Removing all of screws 5 to 8 also
                    // fails.
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) ||
                        WireWithTagIsCut(4) || WireWithTagIsCut(5) || WireWithTagIsCut(6) ||
                        WireWithTagIsCut(7) || WiresWithTagAreShunt(2, 4) || WiresWithTagAreShunt(3, 4) ||
                        WiresWithTagAreShunt(5, 6) || WiresWithTagAreShunt(7, 8) || WiresWithTagAreShunt(5, 8))
                    {
                        LevelFailed();
                    }

                    if (ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8))
                    {
                        LevelFailed();
                    }

                    break;
                }
            // 12
            case 12:
                {
                   // Win means all of wires 16 to 39, 24 wires, are cut. It is computed first so
                   // the hint and the completion check share it.
                   bool isComplete = (WireWithTagIsCut(16) && WireWithTagIsCut(17) && WireWithTagIsCut(18) &&
                       WireWithTagIsCut(19) && WireWithTagIsCut(20) && WireWithTagIsCut(21) &&
                       WireWithTagIsCut(22) && WireWithTagIsCut(23) && WireWithTagIsCut(24) &&
                       WireWithTagIsCut(25) && WireWithTagIsCut(26) && WireWithTagIsCut(27) &&
                       WireWithTagIsCut(28) && WireWithTagIsCut(29) && WireWithTagIsCut(30) &&
                       WireWithTagIsCut(31) && WireWithTagIsCut(32) && WireWithTagIsCut(33) &&
                       WireWithTagIsCut(34) && WireWithTagIsCut(35) && WireWithTagIsCut(36) &&
                       WireWithTagIsCut(37) && WireWithTagIsCut(38) && WireWithTagIsCut(39));

                   // All 24 screws open the cover.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                       ScrewWithTagIsUnscrewed(4) && ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) &&
                       ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8) && ScrewWithTagIsUnscrewed(9) &&
                       ScrewWithTagIsUnscrewed(10) && ScrewWithTagIsUnscrewed(11) && ScrewWithTagIsUnscrewed(12) &&
                       ScrewWithTagIsUnscrewed(13) && ScrewWithTagIsUnscrewed(14) && ScrewWithTagIsUnscrewed(15) &&
                       ScrewWithTagIsUnscrewed(16) && ScrewWithTagIsUnscrewed(17) && ScrewWithTagIsUnscrewed(18) &&
                       ScrewWithTagIsUnscrewed(19) && ScrewWithTagIsUnscrewed(20) && ScrewWithTagIsUnscrewed(21) &&
                       ScrewWithTagIsUnscrewed(22) && ScrewWithTagIsUnscrewed(23) && ScrewWithTagIsUnscrewed(24))
                   {
                       level_state = levelState.UnlidOne;

                        if (!isComplete)
                        {
                            WriteText("Find and cut all detonator wires. You don't have much time...");
                        }
                   } else
                   {
                       WriteText("Remove the bomb cover by unscrewing all screws.");
                   }

                   // green means all of wires 11 to 15 are cut. Wires 5 and 6 may only be cut
                   // after that.
                   bool green = (WireWithTagIsCut(11) && WireWithTagIsCut(12) && WireWithTagIsCut(13) && WireWithTagIsCut(14) && WireWithTagIsCut(15));

                   if (isComplete)
                   {
                    LevelCompleted();
                    return;
                   }

                   // && binds tighter than ||, so cutting 5 or 6 while green is false fails.
                   if (WireWithTagIsCut(5) && !green || WireWithTagIsCut(6) && !green)
                   {
                    LevelFailed();
                   }

                   if (!green && WireWithTagIsCut(5) && WireWithTagIsCut(6))
                   {
                    LevelFailed();
                   }

                   // Wires 7 to 10 must never be cut, and the pairs (7,8) and (9,10) must never be
                   // jumpered.
                   if (WireWithTagIsCut(7) || WireWithTagIsCut(8) || WireWithTagIsCut(9) || WireWithTagIsCut(10) ||
                       WiresWithTagAreShunt(7, 8) || WiresWithTagAreShunt(9, 10))
                   {
                    LevelFailed();
                   }

                   // Jumpering 5 or 6 to any of 8, 10, 14 or 11 fails.
                   if (WiresWithTagAreShunt(8, 6) || WiresWithTagAreShunt(8, 5) || WiresWithTagAreShunt(10, 6) || 
                       WiresWithTagAreShunt(10, 5) || WiresWithTagAreShunt(14, 6) || WiresWithTagAreShunt(14, 5) || 
                       WiresWithTagAreShunt(11, 5) || WiresWithTagAreShunt(11, 6))
                   {
                    LevelFailed();
                   }

                    break;
                }
            // 13
            case 13:
                {
                    // Screws 1 to 4 open the box. Cutting 5, 6 and 7 wins and returns before the
                    // fail checks.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                        ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;

                        if (!WireWithTagIsCut(5) || !WireWithTagIsCut(6) || !WireWithTagIsCut(7))
                        {
                            WriteText("Cut the cables from the RGP-s");
                        }
                    } else
                    {
                        WriteText("Open the box. Be careful!");
                    }

                    if (WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7))
                    {
                        LevelCompleted();
                        return;
                    }

                   // Cutting 3, 4, 8 or 9, or jumpering 7-8, 3-2 or 3-9, fails.
                   if (WireWithTagIsCut(3) || WireWithTagIsCut(4) || WireWithTagIsCut(8) || 
                       WireWithTagIsCut(9) || WiresWithTagAreShunt(7, 8) || WiresWithTagAreShunt(3, 2) ||
                       WiresWithTagAreShunt(3, 9))
                   {
                    LevelFailed();
                   }

                   // Below 85 seconds, light 1 is on during odd whole seconds and off during even
                   // ones.
                   if (levelTime < 85)
                   {
                       if (((int)levelTime % 2) == 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }
                   }

                    break;
                }
            // 14
            case 14:
                {
                   // Screws 1 to 4 open the lid. Cutting wires 1 to 4 wins and returns first. The
                   // listed cuts and jumpers then fail and return.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                        ScrewWithTagIsUnscrewed(4))
                   {
                       level_state = levelState.UnlidOne;

                        if (!WireWithTagIsCut(1) || !WireWithTagIsCut(2) || !WireWithTagIsCut(3) ||
                            !WireWithTagIsCut(4))
                        {
                            WriteText("Cut out the power");
                        }
                   } else
                   {
                    WriteText("Use the screwdriver to open the lid");
                   }

                   if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4))
                   {
                       LevelCompleted();
                       return;
                   }

                   if (WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(7) || 
                       WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(13) ||
                       WireWithTagIsCut(14) || WireWithTagIsCut(16) || WiresWithTagAreShunt(1, 2) ||
                       WiresWithTagAreShunt(3, 4) || WiresWithTagAreShunt(3, 2) || WiresWithTagAreShunt(5, 6) ||
                       WiresWithTagAreShunt(8, 9) || WiresWithTagAreShunt(11, 12))
                   {
                    LevelFailed();
                    return;
                   }


                    break;
                }
            // 15
            case 15:
                {
                    // The hint goes from jam, to cut 9 and 10, to cut the rest. Below 20 seconds
                    // without AM/FM jamming fails. Cutting 9 to 13 wins.
                    if (!jammer.am_fm_ebabled)
                    {
                        WriteText("Jam the AM radio band");
                    } else if (!WireWithTagIsCut(9) || !WireWithTagIsCut(10))
                    {
                        WriteText("Find and cut the remote detonation wires");
                    } else
                    {
                        WriteText("Cut all wires coming from the radio and the battery");
                    }

                    if (levelTime < 20.0f && !jammer.am_fm_ebabled) 
                    { LevelFailed(); }

                    if (WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && 
                        WireWithTagIsCut(12) && WireWithTagIsCut(13))
                    {
                        LevelCompleted();
                        return;
                    }

                    break;
                }
            // 16
            case 16:
                {
                    // Win by cutting 5 to 8. A forbidden cut fails. Because of the else-if, the
                    // jumper list is only checked when no forbidden cut is present.
                    WriteText("Cut all battery wires");

                    if (WireWithTagIsCut(5) && WireWithTagIsCut(7) && WireWithTagIsCut(6) && WireWithTagIsCut(8))
                    {
                        LevelCompleted();
                        return;
                    }

                   if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) ||
                       WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(11))
                   {
                        LevelFailed();
                   }
                   else if (WiresWithTagAreShunt(6, 5) || WiresWithTagAreShunt(7, 8) || WiresWithTagAreShunt(5, 7) || 
                       WiresWithTagAreShunt(8, 6) || WiresWithTagAreShunt(9, 7) || WiresWithTagAreShunt(9, 8) ||
                       WiresWithTagAreShunt(11, 7) || WiresWithTagAreShunt(11, 8) || WiresWithTagAreShunt(9, 5) ||
                       WiresWithTagAreShunt(9, 6) || WiresWithTagAreShunt(11, 5) || WiresWithTagAreShunt(11, 6))
                   {
                    LevelFailed();
                   }

                   // Lights 1 and 2 alternate by whole second. Example: 33.4 lights 1 and 32.4
                   // lights 2.
                   if (((int)levelTime % 2) == 1)
                   {
                        LightWithTagEnabled(1, true);
                   } else
                   {
                        LightWithTagEnabled(1, false);
                   }

                   if (((int)levelTime % 2) != 1)
                   {
                        LightWithTagEnabled(2, true);
                   } else
                   {
                        LightWithTagEnabled(2, false);
                   }

                    break;
                }
            // 17
            case 17:
                {
                    // Screws 1 to 8 remove the grate. Cutting all of wires 1 to 16 wins.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                         ScrewWithTagIsUnscrewed(4) && ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) &&
                         ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8))
                    {
                     level_state = levelState.UnlidOne;
                     WriteText("Cut all detonator wires");
                    } else
                    {
                     WriteText("Find the screws and remove the grate");
                    }

                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                       WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8) &&
                       WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && WireWithTagIsCut(12) && 
                       WireWithTagIsCut(13) && WireWithTagIsCut(14) && WireWithTagIsCut(15) && WireWithTagIsCut(16))
                    {
                     LevelCompleted();
                     return;
                    }

                    break;
                }
            // 18
            case 18:
                {
                    // Cutting 9 or 10 hides the timer. Light 1 blinks on odd whole seconds.
                    if (WireWithTagIsCut(9) || WireWithTagIsCut(10))
                    {
                        timerDisplay.gameObject.SetActive(false);
                    }

                    if (((int)levelTime % 2) == 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }


                   // Cutting both 17 and 18 wins at once. After that, any active jammer band
                   // fails, and cutting 7 or 8 fails.
                   if (WireWithTagIsCut(17) && WireWithTagIsCut(18)) {LevelCompleted(); return;}
                   if (jammer.am_fm_ebabled || jammer.wifi_enabled || jammer.gsm_enabled) { LevelFailed(); }
                   if (WireWithTagIsCut(7) || WireWithTagIsCut(8)) { LevelFailed(); }

                // Without the 7-8 jumper, cutting any wire of either group fails.
                if (!WiresWithTagAreShunt(7,8))
                {
                     if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) || 
                         WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(11) || WireWithTagIsCut(12) || 
                         WireWithTagIsCut(13) || WireWithTagIsCut(14) || WireWithTagIsCut(15) || WireWithTagIsCut(16)) { LevelFailed(); }
                }

                    bool secondGroupCut = (WireWithTagIsCut(11) && WireWithTagIsCut(12) && WireWithTagIsCut(13) && WireWithTagIsCut(14) 
                        && WireWithTagIsCut(15) && WireWithTagIsCut(16));

                    bool firstGroupCut = (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                         WireWithTagIsCut(5) && WireWithTagIsCut(6));

                    // Even with the jumper, a wire of the first group cut before the whole second
                    // group fails. Both groups cut wins.
                    if(!secondGroupCut)
                    {
                        if(WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) ||
                            WireWithTagIsCut(5) || WireWithTagIsCut(6)) { LevelFailed(); }
                    }
                    
                    if (secondGroupCut && firstGroupCut)
                    {
                        LevelCompleted();
                        return;
                    }                        

                    // The hint is written last, and returns leave the case early. The text depends
                    // only on the lid and on wires 17 and 18.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                         ScrewWithTagIsUnscrewed(4))
                    {
                       level_state = levelState.UnlidOne;

                        if (!WireWithTagIsCut(17) && !WireWithTagIsCut(18))
                        {
                         WriteText("Cut out the power"); return;
                        }
                    }else
                    {
                        WriteText("Open the bomb lid. Do not use the Jammer"); return;
                    }

                    break;
                }
            // 19
            case 19:
                {
                    // The lid is forced open every frame, so this level starts unlidded from the
                    // second frame.
                    level_state = levelState.UnlidOne;

                    // The hint asks for jamming or antenna cuts until GSM is jammed or both 6 and
                    // 7 are cut.
                    if (!jammer.gsm_enabled)
                    {
                        if(!WireWithTagIsCut(6) || !WireWithTagIsCut(7))
                        {
                            WriteText("Jam all radio bands or cut the antenta cables");
                        } else
                        {
                            WriteText("Unscrew the terminal screws to stop the power");
                        }
                        
                    }   else
                    {
                        WriteText("Unscrew the terminal screws to stop the power");
                    }

                    if (((int)levelTime % 2) == 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }



                    // Win needs screws 1 to 5 out after wires 6 and 7 are both cut or GSM is
                    // jammed. Screws taken out earlier still count once that holds.
                    if ((WireWithTagIsCut(6) && WireWithTagIsCut(7)) || jammer.gsm_enabled)
                    {
                        if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                            ScrewWithTagIsUnscrewed(4) && ScrewWithTagIsUnscrewed(5))
                        {
                            // victory here
                            LevelCompleted();
                        }
                        
                    }

                    // Below 30 seconds, without GSM jamming, both antenna wires must be cut.
                    if (levelTime < 30.0f && !jammer.gsm_enabled)
                    {
                        if (!WireWithTagIsCut(6) || !WireWithTagIsCut(7))
                            LevelFailed();
                    }
                    // Cutting any of wires 1 to 5 fails.
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) ||
                        WireWithTagIsCut(4) || WireWithTagIsCut(5)) { LevelFailed(); return; }

                    break;
                }
            // 20
            case 20:
                {
                    // Screws 1 to 4 open the lid. Light 1 stays on until wire 23 is cut.
                    WriteText("Cut all detonator wires");

                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                        ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;
                    } 

                    if (!WireWithTagIsCut(23)) { LightWithTagEnabled(1, true); }
                    else { LightWithTagEnabled(1, false); }

                    // Switching on any jammer band before wire 23 is cut fails.
                    if (jammer.am_fm_ebabled || jammer.gsm_enabled || jammer.wifi_enabled)
                    {
                        if (!WireWithTagIsCut(23)) { LevelFailed(); }
                    }

                    // Cutting 24 or 25, all of 21 to 23, or the listed jumpers fails. Cutting all
                    // of 1 to 20 wins.
                    if (WireWithTagIsCut(24) || WireWithTagIsCut(25)) {LevelFailed(); }
                    if (WireWithTagIsCut(21) && WireWithTagIsCut(22) && WireWithTagIsCut(23)) { LevelFailed(); }
                    if (WiresWithTagAreShunt(24, 25) || WiresWithTagAreShunt(21, 25) || WiresWithTagAreShunt(23, 24)) { LevelFailed(); }
                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                        WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8) &&
                        WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && WireWithTagIsCut(12) &&
                        WireWithTagIsCut(13) && WireWithTagIsCut(14) && WireWithTagIsCut(15) && WireWithTagIsCut(16) &&
                        WireWithTagIsCut(17) && WireWithTagIsCut(18) && WireWithTagIsCut(19) && WireWithTagIsCut(20))
                    {
                        LevelCompleted();
                        return;
                    }

                    break;
                }
            // 21
            case 21:
                {
                   // Screws 1 to 4 open the lid. Cutting any of 13 to 20, or the listed jumpers,
                   // fails. Cutting 1 to 12 wins.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                         ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;
                    } 
                    WriteText("Cut all wires, leading to the charges.");
                    if (WireWithTagIsCut(13) || WireWithTagIsCut(14) || WireWithTagIsCut(15) || WireWithTagIsCut(16) ||
                        WireWithTagIsCut(17) || WireWithTagIsCut(18) || WireWithTagIsCut(19) || WireWithTagIsCut(20))
                        {LevelFailed();}
                    if (WiresWithTagAreShunt(15, 14) || WiresWithTagAreShunt(20, 18) || WiresWithTagAreShunt(20, 17) ||
                        WiresWithTagAreShunt(20, 16) || WiresWithTagAreShunt(20, 19))
                        {LevelFailed();}
                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                        WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8) &&
                        WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && WireWithTagIsCut(12)) 
                        {LevelCompleted();return;}
                    
                    break;
                }
            // 22
            case 22:
                {
                    // Each wire has a window. Wire 2 is due by 14, wire 4 by 11, wire 3 by 8, wire
                    // 5 by 5 and wire 1 by 2 seconds. None may be cut before its window opens.
                    // Example: at 12.5, wires 2 and 4 may be cut, and cutting 3 fails. The else-if
                    // chain calls LevelFailed at most once per frame.
                    if (levelTime <= 14 && !WireWithTagIsCut(2))
                    {
                        LevelFailed();
                     } else if (levelTime <= 11 && !WireWithTagIsCut(4))
                     {
                        LevelFailed();
                     } else if (levelTime <= 8 && !WireWithTagIsCut(3)) 
                     {
                        LevelFailed();
                     } else if (levelTime <= 5 && !WireWithTagIsCut(5)) 
                     {
                        LevelFailed();
                     } else if (levelTime <= 2 && !WireWithTagIsCut(1))
                     {
                        LevelFailed();
                     } else if (levelTime > 17 && (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || 
                            WireWithTagIsCut(4) || WireWithTagIsCut(5)))
                     {
                        LevelFailed();
                     } else if (levelTime > 14 && (WireWithTagIsCut(1) || WireWithTagIsCut(3) || WireWithTagIsCut(4) || WireWithTagIsCut(5)))
                     {
                        LevelFailed();
                     } else if (levelTime > 11 && (WireWithTagIsCut(1) || WireWithTagIsCut(3) || WireWithTagIsCut(5)))
                     {
                        LevelFailed();
                     } else if (levelTime > 8 && (WireWithTagIsCut(1) || WireWithTagIsCut(5)))
                     {
                        LevelFailed();
                     } else if (levelTime > 5 && WireWithTagIsCut(1))
                     {
                        LevelFailed();
                     } else if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) && 
                            WireWithTagIsCut(5)) 
                     {
                        // The remaining time is set to the level's full 20 seconds before
                        // completion is reported.
                        levelTime = 20f;
                        LevelCompleted();
                     }

                        WriteText("Cut the wire which corresponds to the light. Be fast!");

                        // Each light marks its wire's open window and stays on until that wire is
                        // cut. Example: light 4 is lit from 14 down to 11 unless wire 4 is cut.
                        if (!WireWithTagIsCut(2) && levelTime <= 17 && levelTime > 14) { LightWithTagEnabled(2,true); } else { LightWithTagEnabled(2,false); }
                        if (!WireWithTagIsCut(4) && levelTime <= 14 && levelTime > 11) { LightWithTagEnabled(4,true); } else { LightWithTagEnabled(4,false); }
                        if (!WireWithTagIsCut(3) && levelTime <= 11 && levelTime > 8) { LightWithTagEnabled(3,true); } else { LightWithTagEnabled(3,false); }
                        if (!WireWithTagIsCut(5) && levelTime <= 8 && levelTime > 5) { LightWithTagEnabled(5,true); } else { LightWithTagEnabled(5,false); }
                        if (!WireWithTagIsCut(1) && levelTime <= 5 && levelTime > 2) { LightWithTagEnabled(1,true); } else { LightWithTagEnabled(1,false); }

                    break;
                }
            // 23
            case 23:
                {
                    // Cover screws 5 to 8 open the device. Removing any of screws 1 to 4 fails.
                    if (ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8))
                    {
                        level_state = levelState.UnlidOne;
                        WriteText("Find and execute the disarm instruction in the given order");
                    } else
                    {
                        WriteText("Open the device cover");
                    }


                    // The order is 1, then 2, then 4. Cutting 2 before 1, or 4 before both 1 and
                    // 2, fails, and cutting 3 always fails.
                    if(WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(4))
                    {
                        LevelCompleted();
                    }

                    if (WireWithTagIsCut(2) && !WireWithTagIsCut(1)) {LevelFailed();}
                    if (WireWithTagIsCut(4)) { if (!WireWithTagIsCut(1) || !WireWithTagIsCut(2)) {LevelFailed();} }
                    if (WireWithTagIsCut(3)) {LevelFailed();}
                    if (ScrewWithTagIsUnscrewed(1) || ScrewWithTagIsUnscrewed(2) || ScrewWithTagIsUnscrewed(3) || ScrewWithTagIsUnscrewed(4) ||
                        WireWithTagIsCut(3) || WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(7) || WireWithTagIsCut(8))
                        { LevelFailed(); return; }

                    break;
                }
            // 24
            case 24:
                {

                   // Screws 1 to 4 open the warhead. Light 1 is on unless 10 and 12 are jumpered,
                   // but jumpering them fails.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;

                        if ( !WireWithTagIsCut(4) || !WireWithTagIsCut(5) || !WireWithTagIsCut(6) 
                            || !WireWithTagIsCut(7) || !WireWithTagIsCut(8))
                        {
                            WriteText("Cut the detonating head cables");
                        }
                        
                    } else
                    {
                        WriteText("Open the rocket warhead by removing all screws");
                    }

                    if (!WiresWithTagAreShunt(10, 12))
                    {
                        LightWithTagEnabled(1, true);
                    } else
                    {
                        LightWithTagEnabled(1, false);
                    }

                    // Cutting wires 4 to 8 wins. Cutting 9 to 12, or 1 to 3, fails.
                    if (WireWithTagIsCut(4) && WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8))
                    {
                        LevelCompleted();
                    }

                    if (WireWithTagIsCut(9) || WireWithTagIsCut(11) || WireWithTagIsCut(10) || WireWithTagIsCut(12))
                    {LevelFailed();}

                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WiresWithTagAreShunt(10, 12))
                        { LevelFailed(); return; }

                    break;
                }
            // 25
            case 25:
                {
                    // Light 1 is on until wires 8 and 9 are jumpered or either is cut.
                    if (!WiresWithTagAreShunt(8, 9) && !WireWithTagIsCut(8) && !WireWithTagIsCut(9))
                    {
                        LightWithTagEnabled(1, true);
                    } else
                    {
                        LightWithTagEnabled(1, false);
                    }

               // Below 10 seconds all three jammer bands must be on, or the level fails.
               if (levelTime < 10f)
               {
                   if (!jammer.am_fm_ebabled || !jammer.gsm_enabled || !jammer.wifi_enabled)
                   {
                       LevelFailed(); return;
                   }
               }

               // Win by cutting both 8 and 9, or all of 1 to 7 plus 10.
               if ((WireWithTagIsCut(8) && WireWithTagIsCut(9)) || (WireWithTagIsCut(1) && WireWithTagIsCut(2) && 
                   WireWithTagIsCut(3) && WireWithTagIsCut(4) && WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(10)))
               {
                    LevelCompleted();
                    return;
               }

                   // Screws 1 to 4 open the lid. The hint depends on GSM jamming or cutting 6 and
                   // 7.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;

                        if (!jammer.gsm_enabled)
                        {
                            if (!WireWithTagIsCut(6) || !WireWithTagIsCut(7))
                            {
                                WriteText("Jam all radio bands - this is an antenna");
                            } else
                            {
                                WriteText("Cut the detonator wires or the power lines.");
                            }
                                    
                        } else
                        {
                            WriteText("Cut the detonator wires or the power lines.");
                        }
                    } else
                    {
                        WriteText("Unscrew the lid screws");
                    }
                    break;
                }
                case 26:
                {
                    // Light 1 is on until wire 1 is cut.
                    if (!WireWithTagIsCut(1)) {LightWithTagEnabled(1, true); } else {LightWithTagEnabled(1,false);}

               // Below 20 seconds, wire 3 must be cut or GSM jammed, or the level fails. Otherwise
               // cutting 4 to 7, or 1 and 2, wins.
               if (!(WireWithTagIsCut(3) || jammer.gsm_enabled) && levelTime < 20f ) {LevelFailed();} else 
                if ((WireWithTagIsCut(4) && WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7)) || 
                    (WireWithTagIsCut(1) && WireWithTagIsCut(2)))
                    {LevelCompleted(); return;}
   
                 // Screws 1 to 4 open the case. The hint follows the antenna state.
                 if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;
                        if (jammer.gsm_enabled || WireWithTagIsCut(3))
                        {
                            WriteText("Cut the battery or detonators");
                        } else
                        {
                            WriteText("Jam the GSM radio band or cut the antenna");
                        }                        
                    } else
                    {
                        WriteText("Open the plastic case");
                    }
                    break;
                }
                case 27:
                {
                   // Screws 1 to 4 open the lid. Win means all 16 detonator wires are cut, and it
                   // is checked before the traps.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;
                    }   
                     WriteText("Cut the detonators");
                    bool trapWiresCut = WireWithTagIsCut(20) && WireWithTagIsCut(21) && WireWithTagIsCut(22) && WireWithTagIsCut(23);

                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                       WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8) &&
                       WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && WireWithTagIsCut(12) && 
                       WireWithTagIsCut(13) && WireWithTagIsCut(14) && WireWithTagIsCut(15) && WireWithTagIsCut(16))
                    {
                     LevelCompleted();
                     return;
                    }

                    // Only cutting all four trap wires, 20 to 23, fails. Cutting just some of them
                    // is allowed.
                    if (trapWiresCut) { LevelFailed(); }

                    // Cutting 17, 18, 19, 24, 25 or 26 fails.
                    if (WireWithTagIsCut(17) || WireWithTagIsCut(18) || WireWithTagIsCut(19) ||
                        WireWithTagIsCut(24) || WireWithTagIsCut(25) || WireWithTagIsCut(26))
                    {
                        LevelFailed();
                        return;
                    }

                    break;
                }
            // 28
            case 28:
                {
                   // Screws 1 to 8 open the enclosure. The hint asks to jam all three bands before
                   // the cuts.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4) &&
                        ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8))
                    {
                        level_state = levelState.UnlidOne;
                        if (jammer.am_fm_ebabled && jammer.gsm_enabled && jammer.wifi_enabled)
                        {
                            if (!WireWithTagIsCut(6) || !WireWithTagIsCut(7) || !WireWithTagIsCut(8))
                            {
                                WriteText("Cut all detonator wires");
                            }
                        } else
                        {
                            WriteText("Jam all radio frequencies");
                        }
                    } else
                    {
                        WriteText("Open the enclosure");
                    }

                    // Lights 1, 2 and 3 stay on while GSM, AM/FM and WiFi are each left unjammed.
                    if (!jammer.gsm_enabled) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }
                    if (!jammer.am_fm_ebabled) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); }
                    if (!jammer.wifi_enabled) { LightWithTagEnabled(3, true); } else { LightWithTagEnabled(3, false); }


                    // Cutting 6, 7 and 8 wins. Cutting 1 to 5, or jumpering 4 to 5, fails.
                    if (WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8))
                    {
                        LevelCompleted();
                        return;
                    }

                    if (WireWithTagIsCut(4) || WireWithTagIsCut(5) || WireWithTagIsCut(1) || WireWithTagIsCut(2) ||
                        WireWithTagIsCut(3))
                    {
                        LevelFailed();
                    }

                    if (WiresWithTagAreShunt(4, 5)) { LevelFailed(); return; }



                    break;
                }
                // 29
                case 29:
                {
                   // Screws 1 to 4 open the lamp. The hint asks for the 6-7 jumper before the
                   // cuts.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                       level_state = levelState.UnlidOne;   
                        if (WiresWithTagAreShunt(6, 7))
                        {
                            if (!WireWithTagIsCut(1) || !WireWithTagIsCut(2) || !WireWithTagIsCut(3) || !WireWithTagIsCut(4))
                            {
                                WriteText("Cut all detonator wires");
                            }
                        } else
                        {
                            WriteText("Connect + and - wires");
                        }
                    } else
                    {
                        WriteText("Remove the lamp top");
                    }

                    // Lights 1 and 2 alternate by whole second.
                    if (((int)levelTime % 2) == 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }
                    if (((int)levelTime % 2) != 1) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); }

                    // Win needs the 6-7 jumper in place and wires 1 to 4 cut.
                    if (WiresWithTagAreShunt(6, 7) && WireWithTagIsCut(1) && WireWithTagIsCut(2) && 
                        WireWithTagIsCut(3) && WireWithTagIsCut(4))
                    {
                        LevelCompleted();
                        return;
                    }

                    // Cutting 5 to 8, or jumpering 5-8, 5-6 or 7-8, fails. Cutting any of 1 to 4
                    // without the 6-7 jumper also fails.
                    if (WireWithTagIsCut(5) || WireWithTagIsCut(8) || WiresWithTagAreShunt(5, 8) ||
                        WiresWithTagAreShunt(5, 6) || WiresWithTagAreShunt(7, 8) || WireWithTagIsCut(6) ||
                        WireWithTagIsCut(7))
                    {
                        LevelFailed();
                    }

                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4))
                    {
                        if (!WiresWithTagAreShunt(7, 6))
                        {
                            LevelFailed(); return;
                        }
                    }

                    break;
                }
                // 30
                case 30:
                {
                   // Screws 1 to 4 open the freezer.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                   {
                        WriteText("Disable bomb power");
                        level_state = levelState.UnlidOne;
                   } else
                   {
                       WriteText("Open the freezer");
                   }
                   
                   // A 5-second ladder from 60 seconds down. In each band one light blinks, on
                   // during even whole seconds. Example: at 47.3 light 8 goes off and light 7 is
                   // off for that second, then on at 46.x.
                   if (levelTime < 60 && levelTime >= 55) { if (((int)levelTime % 2) != 1) { LightWithTagEnabled(9, true); } else { LightWithTagEnabled(9, false); } }
              else if (levelTime < 55 && levelTime >= 50) { if (((int)levelTime % 2) != 1) { LightWithTagEnabled(8, true); } else { LightWithTagEnabled(8, false); } }
              else if (levelTime < 50 && levelTime >= 45) { LightWithTagEnabled(8, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(7, true); } else { LightWithTagEnabled(7, false); } }
              else if (levelTime < 45 && levelTime >= 40) { LightWithTagEnabled(7, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(6, true); } else { LightWithTagEnabled(6, false); } }
              else if (levelTime < 40 && levelTime >= 35) { LightWithTagEnabled(6, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(5, true); } else { LightWithTagEnabled(5, false); } }
              else if (levelTime < 35 && levelTime >= 30) { LightWithTagEnabled(5, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(4, true); } else { LightWithTagEnabled(4, false); } }
              else if (levelTime < 30 && levelTime >= 25) { LightWithTagEnabled(4, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(3, true); } else { LightWithTagEnabled(3, false); } }
              else if (levelTime < 25 && levelTime >= 20) { LightWithTagEnabled(3, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); } }
              else if (levelTime < 20) { LightWithTagEnabled(2, false); if (((int)levelTime % 2) != 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); } }

                    // Above 25 seconds, cutting 8 to 11 fails.
                    if (levelTime > 25)
                    {
                        if (WireWithTagIsCut(8) || WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(11))
                        {
                            LevelFailed();
                        }
                    }

                   // Wires 12 and 13 may only be cut after all of 8 to 11.
                   if (!WireWithTagIsCut(8) || !WireWithTagIsCut(9) || !WireWithTagIsCut(10) || !WireWithTagIsCut(11))
                   {
                       if (WireWithTagIsCut(12) || WireWithTagIsCut(13))
                       {
                           LevelFailed();
                       }
                   }

                   // Cutting 2 or 5 fails. Cutting 1, 3, 4, 6 and 7 wins.
                   if (WireWithTagIsCut(2) || WireWithTagIsCut(5))
                   {
                       LevelFailed();
                   }

                   if (WireWithTagIsCut(1) && WireWithTagIsCut(3) && WireWithTagIsCut(4) && WireWithTagIsCut(6) && WireWithTagIsCut(7))
                   {
                       LevelCompleted();
                       return;
                   }
                    
                    break;
                }
                // 31
                case 31:
                {
                    // Screws 1 to 4 open the shell. Light 1 blinks on even whole seconds.
                    if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4))
                    {
                        level_state = levelState.UnlidOne;

                        if (!WireWithTagIsCut(1) || !WireWithTagIsCut(2) || !WireWithTagIsCut(3) || !WireWithTagIsCut(4))
                        {
                            WriteText("Find and execute the wire cutting sequence");
                        }
                    } else
                    {
                       WriteText("This is not a ball. Find a way to open it.");
                    }

                   if (((int)levelTime % 2) != 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false);}

                   // The order is 4, then 1, then 3, then 2. Example: 4 then 1 is fine, but
                   // cutting 2 next fails because 3 is not cut yet.
                   if (WireWithTagIsCut(1) && !WireWithTagIsCut(4)) { LevelFailed(); return; }
                   if (WireWithTagIsCut(3) && !WireWithTagIsCut(1)) { LevelFailed(); return; }
                   if (WireWithTagIsCut(2) && !WireWithTagIsCut(3)) { LevelFailed(); return; }

                   if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4))
                   {
                       LevelCompleted();
                       return;
                   }
                    
                    break;
                }
                // 32
                case 32:
                {
                   // No fail rule except the timer. Cutting wires 1 to 6 wins.
                   WriteText("Cut all wires as fast as possible");

                   if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) && WireWithTagIsCut(4) &&
                       WireWithTagIsCut(5) && WireWithTagIsCut(6))
                    {
                        LevelCompleted();
                    }
                    break;
                }
                // 33
                case 33:
                {
                    // Safety screw 6 must come out first. Any of screws 1 to 5 removed before it
                    // fails, and any cut wire fails.
                    if (ScrewWithTagIsUnscrewed(6))
                    {

                        if (!ScrewWithTagIsUnscrewed(1) || !ScrewWithTagIsUnscrewed(2) || !ScrewWithTagIsUnscrewed(3) ||
                            !ScrewWithTagIsUnscrewed(4) || !ScrewWithTagIsUnscrewed(5)) { WriteText("Unscrew the detonation terminal screws. Do not cut any wires!"); }

                    } else
                    {
                        WriteText("Find and unscrew the safety screw");
                    }

                    // Win means all six screws are out. It is checked before the fail rules.
                    if (ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) &&
                       ScrewWithTagIsUnscrewed(4) && ScrewWithTagIsUnscrewed(5))
                       {
                           LevelCompleted();
                           return;
                       }

                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) || 
                        WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(7) || WireWithTagIsCut(8) || WireWithTagIsCut(9))
                        { LevelFailed(); return; }

                    if (!ScrewWithTagIsUnscrewed(6))
                    {
                        if (ScrewWithTagIsUnscrewed(1) || ScrewWithTagIsUnscrewed(2) || ScrewWithTagIsUnscrewed(3) ||
                        ScrewWithTagIsUnscrewed(4) || ScrewWithTagIsUnscrewed(5)) { LevelFailed(); return;}
                    }
                    break;
                }
                // 34
                case 34:
                {
                    // Lights 1 and 2 alternate by whole second.
                    if (((int)levelTime % 2) != 1) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false);}
                    if (((int)levelTime % 2) == 1) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); }

                   // Screws 1 to 8 open the hatch. From then on, until wire 5 is cut, the tamper
                   // timer grows each frame.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4) &&
                        ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8))
                    {
                        level_state = levelState.UnlidOne;

                        if (WireWithTagIsCut(5))
                        {
                            // tamper protection activated
                            if (jammer.gsm_enabled)
                            {
                                if (!WireWithTagIsCut(1) || !WireWithTagIsCut(2) || !WireWithTagIsCut(3) ||
                                   !WireWithTagIsCut(4) || !WireWithTagIsCut(6) || !WireWithTagIsCut(7) ||
                                   !WireWithTagIsCut(8) || !WireWithTagIsCut(9) || !WireWithTagIsCut(10) ||
                                   !WireWithTagIsCut(13)) {WriteText("Cut the detonators.");}
                            } else {
                                WriteText("Jam the gsm frequency.");
                            }
                        } else
                        {
                            // waiting for tamper wire to be cut
                            WriteText("Cut the tamper wire! Fast!");
                            level34tamperTimer = level34tamperTimer + Time.deltaTime;
                        }
                    } else
                    {
                        WriteText("Open the hatch.");
                    }

                    // The else-if chain reports at most one failure per frame. Order: tamper time
                    // over 5 seconds, then below 10 seconds without GSM jamming, then cutting 11
                    // or 12.
                    if (level34tamperTimer > 5.0f) { LevelFailed(); }
                    else
                    if (levelTime < 10.0f && !jammer.gsm_enabled) { LevelFailed(); }
                    else
                    if (WireWithTagIsCut(11) || WireWithTagIsCut(12)) { LevelFailed(); }

                    // Cutting 1 to 4, 6 to 10 and 13 wins.
                    if (WireWithTagIsCut(1) && WireWithTagIsCut(2) && WireWithTagIsCut(3) &&
                                   WireWithTagIsCut(4) && WireWithTagIsCut(6) && WireWithTagIsCut(7) &&
                                   WireWithTagIsCut(8) && WireWithTagIsCut(9) && WireWithTagIsCut(10) &&
                                   WireWithTagIsCut(13))
                    {
                        LevelCompleted();
                        return;
                    }

                    break;
                }
                // 35
                case 35:
                {
                    // Light 1 is switched on while neither battery jumper, 1-5 or 2-4, is in
                    // place. This case never switches it off.
                    if (!WiresWithTagAreShunt(1,5) && !WiresWithTagAreShunt(2,4)) { LightWithTagEnabled(1, true); }
                    if (WiresWithTagAreShunt(1, 5) || WiresWithTagAreShunt(2, 4))
                    {
                        if (!WireWithTagIsCut(7) || !WireWithTagIsCut(8) || !WireWithTagIsCut(9))
                        {
                            WriteText("Cut the detonation wires");
                        }
                    } else
                    {
                        WriteText("Connect the positive and negative leads of the batteries.");
                    }

                    // Cutting any battery lead, 1 to 5, fails.
                    if (WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4) ||
                        WireWithTagIsCut(5))
                        { LevelFailed(); return; }

                    // The detonation wires 7 to 9 may only be cut while one of the battery jumpers
                    // is in place. Cutting all three wins.
                    if (WireWithTagIsCut(7) || WireWithTagIsCut(8) || WireWithTagIsCut(9))
                    {
                        if (!WiresWithTagAreShunt(1, 5) && !WiresWithTagAreShunt(2, 4))
                          { LevelFailed(); return; }
                    }

                    if (WireWithTagIsCut(7) && WireWithTagIsCut(8) && WireWithTagIsCut(9))
                    {
                        LevelCompleted();
                        return;
                    }
                    break;
                }
                // 36
                case 36:
                {
                   // All 16 screws open the device.
                   if (ScrewWithTagIsUnscrewed(1) && ScrewWithTagIsUnscrewed(2) && ScrewWithTagIsUnscrewed(3) && ScrewWithTagIsUnscrewed(4) &&
                    ScrewWithTagIsUnscrewed(5) && ScrewWithTagIsUnscrewed(6) && ScrewWithTagIsUnscrewed(7) && ScrewWithTagIsUnscrewed(8) &&
                    ScrewWithTagIsUnscrewed(9) && ScrewWithTagIsUnscrewed(10) && ScrewWithTagIsUnscrewed(11) && ScrewWithTagIsUnscrewed(12) &&
                    ScrewWithTagIsUnscrewed(13) && ScrewWithTagIsUnscrewed(14) && ScrewWithTagIsUnscrewed(15) && ScrewWithTagIsUnscrewed(16))
                    {
                        level_state = levelState.UnlidOne;
                    }

                   // The lights show progress. Light 1 stays on until 9 to 12 are cut, light 2
                   // until 5 to 8, and light 3 until 14 and 15. Light 4 is on while none of the
                   // listed wires is cut, light 5 once any is, and light 6 after 9 seconds of
                   // error time.
                   if (!WireWithTagIsCut(9) || !WireWithTagIsCut(10) || !WireWithTagIsCut(11) || !WireWithTagIsCut(12)) { LightWithTagEnabled(1, true); } else { LightWithTagEnabled(1, false); }
                   if (!WireWithTagIsCut(5) || !WireWithTagIsCut(6) || !WireWithTagIsCut(7) || !WireWithTagIsCut(8)) { LightWithTagEnabled(2, true); } else { LightWithTagEnabled(2, false); }
                   if (!WireWithTagIsCut(15) || !WireWithTagIsCut(14)) { LightWithTagEnabled(3, true); } else { LightWithTagEnabled(3, false); }
                   if (!WireWithTagIsCut(13) && !WireWithTagIsCut(14) && !WireWithTagIsCut(5) && !WireWithTagIsCut(6) && !WireWithTagIsCut(7) && !WireWithTagIsCut(8) && 
                   !WireWithTagIsCut(9) && !WireWithTagIsCut(10) && !WireWithTagIsCut(11) && !WireWithTagIsCut(12)) { LightWithTagEnabled(4, true); } else { LightWithTagEnabled(4, false); }
                   if (WireWithTagIsCut(13) || WireWithTagIsCut(14) || WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(7) || WireWithTagIsCut(8) || 
                   WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(11) || WireWithTagIsCut(12)) { LightWithTagEnabled(5, true); } else { LightWithTagEnabled(5, false); }
                   if (level36errTimer > 9) { LightWithTagEnabled(6, true); } else {LightWithTagEnabled(6, false); }

                   // Cutting 14 and 15 starts the error timer. After 9 seconds the bottom coil
                   // wires 9 to 12 may be cut, then the top coil wires 5 to 8.
                   if (WireWithTagIsCut(14) && WireWithTagIsCut(15))
                   {
                       level36errTimer += Time.deltaTime;
                       if (level36errTimer > 9)
                       {
                           if (WireWithTagIsCut(9) && WireWithTagIsCut(10) && WireWithTagIsCut(11) && WireWithTagIsCut(12))
                           {
                            if (!WireWithTagIsCut(5) || !WireWithTagIsCut(6) || !WireWithTagIsCut(7) || !WireWithTagIsCut(8))
                            {
                                WriteText("Cut the wires powering the top coil");
                            }
                           } else
                           {
                            WriteText("Cut the wires powering the bottom coil");
                           }
                       }else
                       {
                        WriteText("Wait for device error");
                       }
                   } else 
                   {
                       WriteText("Find a way to stop the device cooling");

                   }

                   // Cutting 13, 17 or any of 1 to 4 fails.
                   if (WireWithTagIsCut(13) || WireWithTagIsCut(17) || WireWithTagIsCut(1) || WireWithTagIsCut(2) || WireWithTagIsCut(3) || WireWithTagIsCut(4))
                   {
                       LevelFailed();
                       return;
                   }
                    // Bottom coil cuts before the timer reaches 9 seconds fail.
                    if (WireWithTagIsCut(9) || WireWithTagIsCut(10) || WireWithTagIsCut(11) || WireWithTagIsCut(12))
                   {
                       if (level36errTimer < 9) { LevelFailed(); return; }
                   }
                   // Top coil cuts before all bottom coil wires are cut fail.
                   if (WireWithTagIsCut(5) || WireWithTagIsCut(6) || WireWithTagIsCut(7) || WireWithTagIsCut(8))
                   {
                       if (!WireWithTagIsCut(9) || !WireWithTagIsCut(10) || !WireWithTagIsCut(11) || !WireWithTagIsCut(12))
                       {
                           LevelFailed(); return;
                       }
                   }

                   // Cutting all of 5 to 8 wins. The checks above have already enforced the
                   // bottom-coil-first order.
                   if (WireWithTagIsCut(5) && WireWithTagIsCut(6) && WireWithTagIsCut(7) && WireWithTagIsCut(8)) { LevelCompleted(); }

                    break;
                }
        }
    }
}
