/*
 * Rebuilds the whole scene in code: every old root is destroyed, then the audio, swipe and menu
 * objects are made at the root, with the menu templates kept under an inactive Prefabs object.
 * Objects carry the names and wiring the game scripts and Host look up, such as AudioManager, the
 * side views and the tool buttons. Buttons are wired with persistent listeners, so copies made by
 * MenuManager with Instantiate keep their calls. The three menu templates are stored in
 * MenuManager's prefab fields, from which its menus are copied.
 */
using System.Reflection;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

/// <summary>
/// Builds what the Unity scene and its prefabs would hold, from the game's own classes, with the
/// names that the scripts look up and the values that the inspector would set. The prefabs sit
/// under the inactive object "Prefabs", out of play, as assets are.
/// </summary>
public static class SceneBuilder
{
    public static void Build()
    {
        // DestroyImmediate removes the old roots at once; plain Destroy waits for the end of the
        // frame, so old objects could still be found by name.
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Object.DestroyImmediate(root);
        }
        Transform prefabs = new GameObject("Prefabs").transform;
        // Only the holder is inactive; each template keeps activeSelf true, so a copy made under
        // the active Canvas is active and runs its Awake and Start.
        prefabs.gameObject.SetActive(false);

        AudioManager audio = Add<AudioManager>("AudioManager", null);
        audio.musicSource = Add<AudioSource>("Music", audio.transform);
        audio.sfxSource = Add<AudioSource>("Effects", audio.transform);
        audio.musicVolume = 0.5f;
        audio.sfxVolume = 1f;
        // Every public AudioClip field of AudioManager gets a clip named after the field, one
        // second long (44100 samples at 44100 Hz, mono), so Host's sound lines show the field
        // names.
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(audio, AudioClip.Create(field.Name, 44100, 1, 44100, false));
            }
        }
        Add<SwipeManager>("SwipeManager", null);

        // The MenuManager sits on the object named Canvas, placed at (684, 384), the centre of the
        // 1368x768 screen.
        MenuManager menus = Add<MenuManager>("Canvas", null);
        menus.gameObject.AddComponent<Canvas>();
        menus.transform.position = new Vector3(684, 384, 0);
        menus.LevelSelectorMenuPrefab = LevelSelector(prefabs);
        menus.BreefingMenuPrefab = Briefing(prefabs);
        menus.LevelViewPrefab = Level(prefabs);
    }

    /// <summary>
    /// SetParent with false keeps local values; a null parent leaves the object at the scene root.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        return obj.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Sprite Blank(string name)
    {
        // A 4x4 texture with a centre pivot; only the name given matters, since Host prints it.
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    // A picture with a button, wired in the inspector's way.
    static Button Tap(string name, Transform parent, UnityAction call)
    {
        Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
        UnityEventTools.AddPersistentListener(button.onClick, call);
        return button;
    }

    static Button Tap(string name, Transform parent, UnityAction<int> call, int argument)
    {
        Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
        // The argument is fixed per button, so the tool loop wires WireCutterButton to
        // SetActiveTool(0) up to JammerButton to SetActiveTool(4).
        UnityEventTools.AddIntPersistentListener(button.onClick, call, argument);
        return button;
    }

    static GameObject Hidden(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        // Deactivated after parenting, so the object and its children are hidden until a script
        // shows them.
        obj.SetActive(false);
        return obj;
    }

    static LevelSelectorMenu LevelSelector(Transform prefabs)
    {
        LevelButton model = Add<LevelButton>("Mission", prefabs);
        model.gameObject.AddComponent<Image>();
        // The listener targets the template's own LevelButton; Instantiate remaps references
        // inside the copied hierarchy, so each copy calls its own OnButtonPressed.
        UnityEventTools.AddPersistentListener(model.gameObject.AddComponent<Button>().onClick, model.OnButtonPressed);
        Label("Text", model.transform, "Locked");
        // The child Image starts fully transparent, which Host prints as alpha 0.00.
        Add<Image>("Image", model.transform).color = new Color(0, 0, 0, 0);

        LevelSelectorMenu menu = Add<LevelSelectorMenu>("LevelSelectorMenu", prefabs);
        ContentFiller filler = Add<ContentFiller>("Content", menu.transform);
        // Both references stay inside the menu's hierarchy and are remapped in each copy, while
        // filler.model points outside it, so every copy keeps using the one Mission template.
        filler.levelSelectorMenu = menu;
        menu.content = filler;
        filler.model = model;
        return menu;
    }

    static BreefingMenu Briefing(Transform prefabs)
    {
        BreefingMenu menu = Add<BreefingMenu>("BreefingMenu", prefabs);
        Add<Image>("Background", menu.transform);
        Add<Image>("Blur1", menu.transform).color = new Color(0, 0, 0, 0.5f);
        Transform texts = new GameObject("TextContainer").transform;
        texts.SetParent(menu.transform, false);
        // The labels carry the names in this list, underscores included, as the scripts look them
        // up.
        foreach (string name in new[] { "_operationName", "_explosiveType", "_bombDetonation", "_blastRadius", "_complexityLevel" })
        {
            Label(name, texts, "");
        }
        // The TapToContinue object has a picture, a button that closes the briefing and the text a
        // player reads.
        Tap("TapToContinue", menu.transform, menu.CloseMenu).gameObject.AddComponent<Text>().text = "Tap to continue";
        Image bar = Add<Image>("LoadingBar", menu.transform);
        bar.fillAmount = 0;
        // The loading bar starts empty and hidden; the briefing gets it through progressBar.
        bar.gameObject.SetActive(false);
        menu.progressBar = bar.gameObject;
        return menu;
    }

    static LevelView Level(Transform prefabs)
    {
        LevelView view = Add<LevelView>("LevelView", prefabs);
        LevelPrototype controller = Add<LevelPrototype>("Controler", view.transform);
        controller.levelView = view;
        // Empty arrays, not null, so the covered lists start with no entries.
        controller.covered_wires = new int[0];
        controller.covered_screws = new int[0];
        controller.covered_lights = new int[0];
        controller.Button_Wire_Prefab = ButtonPrefab("Button_Wire", prefabs, Blank("wire"), null);
        controller.Button_Screw_Prefab = ButtonPrefab("Button_Screw", prefabs, Blank("screw"), null);
        // The measuring button shows the selected sprite both when highlighted and when pressed.
        controller.Button_Mesure_Prefab = ButtonPrefab("Button_Mesure", prefabs, Blank("wire"), Blank("wire_selected"));
        controller.Light_Prefab = Add<Image>("Light", prefabs).gameObject;
        controller.Light_Prefab.GetComponent<Image>().sprite = Blank("light");

        string[] sides = { "Front", "Left", "Rear", "Right", "Top" };
        // View ids 0 to 4 follow the order Front, Left, Rear, Right, Top, the same order as the
        // level's views.
        for (int i = 0; i < 5; i++)
        {
            ViewContainer side = Add<ViewContainer>(sides[i] + "View", view.transform);
            // Each side has its own Canvas so that it can be hidden by disabling it, which Host
            // treats as hiding the subtree.
            side.gameObject.AddComponent<Canvas>();
            side.ViewId = i;
            side.Background = Add<RawImage>("Background", side.transform).gameObject;
            side.Overlay = Add<RawImage>("Overlay", side.transform).gameObject;
            side.WireCutModeCanvas = Add<Canvas>("WireCutModeCanvas", side.transform).gameObject;
            side.SrewDriverMadeCanvas = Add<Canvas>("SrewDriverMadeCanvas", side.transform).gameObject;
            side.MesureModeCanvas = Add<Canvas>("MesureModeCanvas", side.transform).gameObject;
            side.JumpWireCanvas = Add<Canvas>("JumpWireCanvas", side.transform).gameObject;
            side.NavigationUI = Add<Image>("NavigationUI", side.transform).gameObject;
            // The navigation sprite is named after the side, for example navigation_front.
            side.NavigationUI.GetComponent<Image>().sprite = Blank("navigation_" + sides[i].ToLower());
            controller.ViewsCanvases[i] = side.gameObject;
        }

        string[] tools = { "WireCutterButton", "ScrewdriverButton", "JumperWireButton", "MultimeterButton", "JammerButton" };
        for (int i = 0; i < 5; i++)
        {
            Tap(tools[i], view.transform, controller.SetActiveTool, i);
        }
        controller.progressBar = Add<ProgressBar>("ProgressBar", view.transform);
        // The fill starts at 0; ProgressBar.Update then sets it to progress / 100 each frame.
        controller.progressBar.gameObject.AddComponent<Image>().fillAmount = 0;
        controller.hintButton = Tap("HintButton", view.transform, controller.hintButtonPressed).gameObject;
        controller.hintElement = Label("HintText", view.transform, "").gameObject;
        Tap("HomeButton", view.transform, controller.HomeButtonPressed);
        controller.exitDialog = Add<Image>("ExitDialog", view.transform).gameObject;
        Label("Text", controller.exitDialog.transform, "Leave the mission?");
        Tap("Yes", controller.exitDialog.transform, controller.ExitLevel);
        Tap("No", controller.exitDialog.transform, controller.HideExitDialog);

        Jammer jammer = Add<Jammer>("Jammer", view.transform);
        jammer.gameObject.AddComponent<Image>().sprite = Blank("jammer");
        // Local positions put the jammer 300 px left of the view's centre and the multimeter 300
        // px right, both 200 px down.
        jammer.transform.localPosition = new Vector3(-300, -200, 0);
        jammer.gsm_button = Tap("GSM", jammer.transform, jammer.GSM_clicked).gameObject;
        jammer.am_fm_button = Tap("AMFM", jammer.transform, jammer.AMFM_clicked).gameObject;
        jammer.wifi_button = Tap("WIFI", jammer.transform, jammer.WIFI_clicked).gameObject;
        foreach (GameObject band in new[] { jammer.gsm_button, jammer.am_fm_button, jammer.wifi_button })
        {
            // The band buttons start fully transparent (alpha 0), which Host prints as alpha 0.00.
            band.GetComponent<Image>().color = new Color32(255, 255, 225, 0);
        }
        controller.jammer = jammer;

        Multimeter multimeter = Add<Multimeter>("Multimeter", view.transform);
        multimeter.gameObject.AddComponent<Image>().sprite = Blank("multimeter");
        multimeter.transform.localPosition = new Vector3(300, -200, 0);
        multimeter.display = Label("Display", multimeter.transform, "");
        controller.multimeter = multimeter;

        TimerDisplay timer = Add<TimerDisplay>("TimerDisplay", view.transform);
        timer.Level1 = TimerLevel("Level1", timer.transform);
        // Six timer levels, each hidden with one empty label per side, named in lower case.
        timer.Level7 = TimerLevel("Level7", timer.transform);
        timer.Level9 = TimerLevel("Level9", timer.transform);
        timer.Level18 = TimerLevel("Level18", timer.transform);
        timer.Level29 = TimerLevel("Level29", timer.transform);
        timer.Level33 = TimerLevel("Level33", timer.transform);
        controller.timerDisplay = timer;

        // WinMenu stays active, so that its Start has run before a win or a loss; its panels are
        // hidden until then.
        WinMenu win = Add<WinMenu>("WinMenu", view.transform);
        // The IAP panel is built active so its label is added, then hidden.
        win.IAPInterface = Add<Image>("IAPInterface", win.transform).gameObject;
        Label("Text", win.IAPInterface.transform, "Get the full version: no ads");
        win.IAPInterface.SetActive(false);
        win.winUI = Hidden("WinUI", win.transform);
        win.text = Label("Text", win.winUI.transform, "Bomb defused!").gameObject;
        win.nextButton = Tap("Next", win.winUI.transform, win.NextPressed).gameObject;
        win.loseUI = Hidden("LoseUI", win.transform);
        Label("Text", win.loseUI.transform, "The bomb exploded");
        win.rawimage = Add<RawImage>("Explosion", win.loseUI.transform).gameObject;
        // The explosion picture carries a VideoPlayer, which Host reports as a playing video while
        // it plays.
        win.rawimage.AddComponent<VideoPlayer>();
        win.loseRetry = Tap("Retry", win.loseUI.transform, win.RetryPressed).gameObject;
        win.loseHome = Tap("Home", win.loseUI.transform, win.HomePressed).gameObject;
        controller.winMenu = win;
        return view;
    }

    static GameObject ButtonPrefab(string name, Transform prefabs, Sprite sprite, Sprite pressed)
    {
        Image image = Add<Image>(name, prefabs);
        image.sprite = sprite;
        // The button also gets the script buttonInteraction; the pressed sprite doubles as the
        // highlighted one, and null leaves both empty.
        image.gameObject.AddComponent<Button>().spriteState = new SpriteState { highlightedSprite = pressed, pressedSprite = pressed };
        image.gameObject.AddComponent<buttonInteraction>();
        return image.gameObject;
    }

    static GameObject TimerLevel(string name, Transform parent)
    {
        GameObject level = Hidden(name, parent);
        foreach (string side in new[] { "front", "left", "rear", "right", "top" })
        {
            Label(side, level.transform, "");
        }
        return level;
    }
}
