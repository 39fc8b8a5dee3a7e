/*
 * Shows the mission briefing for one level and then hands off to the level view. Setting
 * levelNumber loads that level's poster from Resources and fills five text labels. CloseMenu hides
 * the briefing widgets and starts a progress bar, which Update advances each frame while
 * progressStarted is true. When the bar reaches 100, Update closes this menu, shows LevelView and
 * passes levelNumber to the LevelPrototype on the object named "Controler". Start must have run
 * before CloseMenu, because Start looks up the audio manager and the widgets that CloseMenu hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

public class BreefingMenu : SimpleMenu<BreefingMenu>
{
    /// <summary>
    /// Image on the Background child, whose sprite is replaced with the level poster.
    /// </summary>
    Image img;
    /// <summary>
    /// Found with transform.Find when levelNumber is set, so it must be a direct child of this
    /// menu.
    /// </summary>
    GameObject Background;
    /// <summary>
    /// blur, textContainer and tapToContinue are the widgets that CloseMenu hides when the progress
    /// bar starts.
    /// </summary>
    GameObject blur;
    GameObject textContainer;
    /// <summary>
    /// Assigned in the Inspector. Its Image fillAmount mirrors currentProgress / 100.
    /// </summary>
    public GameObject progressBar;
    GameObject tapToContinue;

    /// <summary>
    /// True only from CloseMenu until the frame on which currentProgress reaches 100. It gates all
    /// the work in Update.
    /// </summary>
    bool progressStarted;
    /// <summary>
    /// Runs from 0 toward 100. The bar's fill is this value divided by 100.
    /// </summary>
    public float currentProgress;
    /// <summary>
    /// Progress units per second. Start sets this value, overriding whatever the Inspector holds.
    /// </summary>
    public float speed;

    /// <summary>
    /// Backing field for levelNumber. It stays 0 until a valid level is set.
    /// </summary>
    int _levelNumber;

    AudioManager audioManager;

    /// <summary>
    /// Label fields filled by SetTextLabels. Each is found again by name whenever levelNumber is
    /// set.
    /// </summary>
    Text _operationName;
    Text _explosiveType;
    Text _bombDetonation;
    Text _blastRadius;
    Text _complexityLevel;


    void Start()
    {
        // GameObject.Find only returns active objects. These objects must therefore be active when
        // Start runs, or the later calls on them fail on null.
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        blur = GameObject.Find("Blur1");
        textContainer = GameObject.Find("TextContainer");
        tapToContinue = GameObject.Find("TapToContinue");

        // At 150 per second the bar fills in about 100 / 150 ≈ 0.67 s.
        speed = 150f;
    }

    /// <summary>
    /// A value from 1 to 36 is stored, the poster is loaded and, if the poster exists, the labels
    /// are filled. Any other value, such as 0 or 37, skips the whole body and leaves level, poster
    /// and labels unchanged.
    /// </summary>
    public int levelNumber
    {
        get 
        {
            return this._levelNumber;
        }
        set
        {
            if (value > 0 && value <= 36)
            {
                this._levelNumber = value;

                // transform.Find with a plain name only searches immediate children of this menu.
                Background = this.transform.Find("Background").gameObject;
                img = Background.GetComponent(typeof(Image)) as Image;

                // These lookups use GameObject.Find on every set, so the label objects must be
                // active in the scene when levelNumber is assigned.
                _operationName = GameObject.Find("_operationName").GetComponent(typeof(Text)) as Text;
                _explosiveType = GameObject.Find("_explosiveType").GetComponent(typeof(Text)) as Text;
                _bombDetonation = GameObject.Find("_bombDetonation").GetComponent(typeof(Text)) as Text;
                _blastRadius = GameObject.Find("_blastRadius").GetComponent(typeof(Text)) as Text;
                _complexityLevel = GameObject.Find("_complexityLevel").GetComponent(typeof(Text)) as Text;




                // For level 7 the path is "LevelPosters/level7_poster_background", loaded from a
                // Resources folder.
                Sprite myImage = Resources.Load<Sprite>("LevelPosters/level" + this.levelNumber.ToString() + "_poster_background");
                // When no poster exists, the labels are not updated either. They keep the previous
                // level's text even though _levelNumber has already changed.
                if(myImage)
                {
                    img.sprite = myImage;

                    // Labels are filled only after the poster sprite is in place.
                    SetTextLabels();
                }

            }
        }
    }

    /// <summary>
    /// Awaits an empty delegate run on the thread pool and produces nothing. As an async void
    /// method, its callers cannot await it or observe its exceptions.
    /// </summary>
    public async void DoTaskAsync()
    {
        await Task.Run(() =>
        {
        });
    }

    /// <summary>
    /// Plays the click, hides the briefing widgets found in Start and starts the progress bar. The
    /// actual switch to the level happens later, in Update.
    /// </summary>
    public void CloseMenu()
    {
        audioManager.playClick();

        blur.SetActive(false);
        textContainer.SetActive(false);
        tapToContinue.SetActive(false);
        // The bar is switched on here, so it can sit inactive in the scene while the briefing text
        // shows.
        progressBar.SetActive(true);
        // From this point on, Update advances the bar each frame.
        progressStarted = true;
    }

    void Update()
    {
        if (progressStarted)
        {
            if(currentProgress < 100f)
            {
                // The step is scaled by frame time, so the fill rate does not depend on frame
                // rate. At 60 fps deltaTime is about 0.0167, which adds 2.5 per frame, so 100 is
                // reached after 40 frames.
                currentProgress += speed * Time.deltaTime;
            }
            else
            {
                // The flag is cleared first so the hand-off below runs once, not on every later
                // frame.
                progressStarted = false;
                // The order is: this menu closes, LevelView is shown, and only then is the level
                // ID given to the LevelPrototype.
                Menu<BreefingMenu>.Close();
                Debug.Log("Start level...");
                SimpleMenu<LevelView>.Show();
                // This lookup happens on the finishing frame, so an active object named
                // "Controler" carrying a LevelPrototype must exist at that moment.
                GameObject.Find("Controler").GetComponent<LevelPrototype>().LevelID = levelNumber;

            }
            // This also runs on the finishing frame, when currentProgress may already be past 100.
            // For example, 99 plus a 2.5 step gives 101.
            this.progressBar.GetComponent<Image>().fillAmount = currentProgress / 100f;
        }
    }

    /// <summary>
    /// Each of the 36 cases writes all five labels, so no label keeps text from a previously
    /// briefed level. The setter only accepts 1 to 36, so every call hits a case.
    /// </summary>
    void SetTextLabels()
    {
        switch (this.levelNumber)
        {
            // Each label text carries its own caption, e.g. "Blast Radius: ", so the Text objects
            // need no separate caption.
            case 1:
                _operationName.text = "Operation Name: Atlas";
                _explosiveType.text = "Explosive Type: TNT";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 180 feet";
                _complexityLevel.text = "Complexity Level: Amateur";
                break;
            case 2:
                _operationName.text = "Operation Name: Voltage";
                _explosiveType.text = "Explosive Type: C4";
                _bombDetonation.text = "Bomb Detonation: Timer/Tamper";
                _blastRadius.text = "Blast Radius: 1600 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 3:
                _operationName.text = "Operation Name: Signature";
                _explosiveType.text = "Explosive Type: Semtex";
                _bombDetonation.text = "Bomb Detonation: Cellphone";
                _blastRadius.text = "Blast Radius: 2000 feet";
                _complexityLevel.text = "Complexity Level: Amateur";
                break;
            case 4:
                _operationName.text = "Operation Name: Carousel";
                _explosiveType.text = "Explosive Type: UNKNOWN";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 20 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 5:
                _operationName.text = "Operation Name: Bandit";
                _explosiveType.text = "Explosive Type: High Presure Flammable Liquids";
                _bombDetonation.text = "Bomb Detonation: Timer/Remote Detonation";
                _blastRadius.text = "Blast Radius: 400 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 6:
                _operationName.text = "Operation Name: Red Dog";
                _explosiveType.text = "Explosive Type: UNKNOWN IED";
                _bombDetonation.text = "Bomb Detonation: Remote Detonation";
                _blastRadius.text = "Blast Radius: 4000 feet";
                _complexityLevel.text = "Complexity Level: Amateur";
                break;
            case 7:
                _operationName.text = "Operation Name: Rust";
                _explosiveType.text = "Explosive Type: Old USSR Artillery Shells";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 8000 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 8:
                _operationName.text = "Operation Name: Atmosphere";
                _explosiveType.text = "Explosive Type: Unknown Gas Mixture";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 300 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 9:
                _operationName.text = "Operation Name: Echo";
                _explosiveType.text = "Explosive Type: Gasoline";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 30 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 10:
                _operationName.text = "Operation Name: Omega";
                _explosiveType.text = "Explosive Type: TNT/Ball Bearings";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 100 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 11:
                _operationName.text = "Operation Name: Claw";
                _explosiveType.text = "Explosive Type: UNKNOWN";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 10 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 12:
                _operationName.text = "Operation Name: Indigo Sky";
                _explosiveType.text = "Explosive Type: C4/Radioactive Material";
                _bombDetonation.text = "Bomb Detonation: Timer/Remote";
                _blastRadius.text = "Blast Radius: 10000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 13:
                _operationName.text = "Operation Name: Aresenal";
                _explosiveType.text = "Explosive Type: RPG-7";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 600 feet";
                _complexityLevel.text = "Complexity Level: Amateur";
                break;
            case 14:
                _operationName.text = "Operation Name: Boiler";
                _explosiveType.text = "Explosive Type: TNT";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 900 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 15:
                _operationName.text = "Operation Name: Patrol";
                _explosiveType.text = "Explosive Type: Trotile";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 1600 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 16:
                _operationName.text = "Operation Name: Minecraft";
                _explosiveType.text = "Explosive Type: TM-46 Tank Mines";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 90 feet";
                _complexityLevel.text = "Complexity Level: Amateur";
                break;
            case 17:
                _operationName.text = "Operation Name: GAS";
                _explosiveType.text = "Explosive Type: TNT Charges";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 1200 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 18:
                _operationName.text = "Operation Name: Sensor";
                _explosiveType.text = "Explosive Type: Nitroglycerin";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 5000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 19:
                _operationName.text = "Operation Name: The Joker";
                _explosiveType.text = "Explosive Type: Demolition Explosives";
                _bombDetonation.text = "Bomb Detonation: Timer/Remote";
                _blastRadius.text = "Blast Radius: 9000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 20:
                _operationName.text = "Operation Name: Beverage";
                _explosiveType.text = "Explosive Type: Liquid Explosive";
                _bombDetonation.text = "Bomb Detonation: Timer/Remote";
                _blastRadius.text = "Blast Radius: 450 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 21:
                _operationName.text = "Operation Name: Waste";
                _explosiveType.text = "Explosive Type: C4/Radioactive Material";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 10000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 22:
                _operationName.text = "Operation Name: Tire";
                _explosiveType.text = "Explosive Type: Trotile";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 25 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 23:
                _operationName.text = "Operation Name: Last Resort";
                _explosiveType.text = "Explosive Type: Space Explosive";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 35000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 24:
                _operationName.text = "Operation Name: Thalos";
                _explosiveType.text = "Explosive Type: Nuclear Warhead";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 100000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 25:
                _operationName.text = "Operation Name: Stage";
                _explosiveType.text = "Explosive Type: C4";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 25 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 26:
                _operationName.text = "Operation Name: Bank Job";
                _explosiveType.text = "Explosive Type: C4";
                _bombDetonation.text = "Bomb Detonation: Timer/Remote";
                _blastRadius.text = "Blast Radius: 10 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 27:
                _operationName.text = "Operation Name: Revenge";
                _explosiveType.text = "Explosive Type: Plastic Explosive";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 1000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 28:
                _operationName.text = "Operation Name: Candelier";
                _explosiveType.text = "Explosive Type: Shape Charge";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 1 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 29:
                _operationName.text = "Operation Name: Light";
                _explosiveType.text = "Explosive Type: Semtex";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 10 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 30:
                _operationName.text = "Operation Name: Ice Cream";
                _explosiveType.text = "Explosive Type: TNT + Nerve Gas";
                _bombDetonation.text = "Bomb Detonation: Pressure";
                _blastRadius.text = "Blast Radius: 10000 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 31:
                _operationName.text = "Operation Name: Basketball";
                _explosiveType.text = "Explosive Type: C4 + Fragmentation";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 100 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            case 32:
                _operationName.text = "Operation Name: Clean Roads";
                _explosiveType.text = "Explosive Type: IED/Unknown";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 300 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 33:
                _operationName.text = "Operation Name: Candy Stairs";
                _explosiveType.text = "Explosive Type: C4";
                _bombDetonation.text = "Bomb Detonation: Timer";
                _blastRadius.text = "Blast Radius: 20 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 34:
                _operationName.text = "Operation Name: Spokesmen";
                _explosiveType.text = "Explosive Type: SEMTEX";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 500 feet";
                _complexityLevel.text = "Complexity Level: Expert";
                break;
            case 35:
                _operationName.text = "Operation Name: Mail";
                _explosiveType.text = "Explosive Type: IED/Unknown";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 80 feet";
                _complexityLevel.text = "Complexity Level: Average";
                break;
            // Level 36 is the only level rated Pro. Every other level uses Amateur, Average or
            // Expert.
            case 36:
                _operationName.text = "Operation Name: Last Day";
                _explosiveType.text = "Explosive Type: Experimental Nuclear Device";
                _bombDetonation.text = "Bomb Detonation: Remote";
                _blastRadius.text = "Blast Radius: 800000 feet";
                _complexityLevel.text = "Complexity Level: Pro";
                break;
        }
    }
}
