/*
 * Drives the scene from typed commands: each command sets the pointer fields of Input or calls a
 * button's or drag handler's methods directly, then advances game time by running whole frames of
 * FrameTime, so nothing moves between commands. Start builds the scene and must run before
 * Execute. Shown finds the active objects of a name, WhyNoTap rules out those whose button is
 * missing, off or under a disabled canvas, and Screen prints the same depth-first view from the
 * scene roots. Screen also reports the clips each audio source has started since the previous
 * Screen, then clears that record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.LowLevel;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Plays the scene at a fixed step of 1/30 s of game time, which passes only with the input: one
/// frame after a tap, two in a swipe, three in a drag, and `wait` for longer. Typed commands stand
/// in for the touch screen.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30f;

    // The pointer moves on a 1368x768 screen; swipes start at its centre.
    static readonly Vector3 Centre = new Vector3(684, 384, 0);

    public const string Usage = "commands: tap NAME [N] | swipe up|down|left|right | drag NAME X Y | wait SECONDS | screen | quit";

    /// <summary>Builds the scene, opens the mission select and shows it.</summary>
    public void Start()
    {
        SceneBuilder.Build();
        // The pointer starts released, so SwipeManager and the drag handlers see a press only when
        // a later command makes one.
        Input.mousePressed = false;
        // Running frames lets the new objects' Awake and Start run, and MenuManager.Start opens
        // the mission select, before the first screen is printed.
        Frames(3);
        Screen();
    }

    /// <summary>Runs one command; false once the game should end.</summary>
    public bool Execute(string line)
    {
        // Dropping empty entries lets extra spaces pass; a blank line gives no words and falls to
        // the "" case, which does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    return true;
                case "tap":
                    // N counts from 1 in Shown's depth-first order, so "tap Mission 2" hits the
                    // second mission button; a missing name raises IndexOutOfRangeException and a
                    // bad N raises FormatException, and both end in the usage line.
                    Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                    // One frame passes after every tap, even when Tap printed that nothing
                    // happened.
                    Frames(1);
                    return true;
                case "swipe":
                    Swipe(words[1]);
                    return true;
                case "drag":
                    Drag(words[1], Number(words[2]), Number(words[3]));
                    return true;
                case "wait":
                    // Seconds become a whole number of frames: "wait 1" runs 30 and "wait 2.5"
                    // runs 75; a negative time gives a negative count and no frames.
                    Frames((int)Math.Round(Number(words[1]) / FrameTime));
                    return true;
                case "screen":
                    Screen();
                    return true;
                case "quit":
                    return false;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
        }
        // Reached for an unknown command word and for any caught exception, including Swipe's
        // FormatException on a bad direction.
        Console.WriteLine(Usage);
        return true;
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame(FrameTime);
        }
    }

    /// <summary>The objects of that name (a copy's "(Clone)" aside) active in the hierarchy.</summary>
    public static List<GameObject> Shown(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Collect(root.transform, name, found);
        }
        return found;
    }

    static void Collect(Transform obj, string name, List<GameObject> found)
    {
        // Returning here skips the whole subtree, so only objects active in the hierarchy are
        // found; the inactive Prefabs root hides every template.
        if (!obj.gameObject.activeSelf)
        {
            return;
        }
        // Instantiate names a copy with the "(Clone)" suffix, so "Mission" finds the buttons
        // copied from the Mission template.
        if (obj.name == name || obj.name == name + "(Clone)")
        {
            found.Add(obj.gameObject);
        }
        for (int i = 0; i < obj.childCount; i++)
        {
            Collect(obj.GetChild(i), name, found);
        }
    }

    /// <summary>Why a tap on the object does nothing, or null when its button takes taps.</summary>
    public static string WhyNoTap(GameObject obj)
    {
        Button button = obj.GetComponent<Button>();
        if (button == null)
        {
            return "has no button";
        }
        if (!button.enabled)
        {
            return "has its button switched off";
        }
        if (!button.interactable)
        {
            return "is not interactable";
        }
        // The walk starts at the object itself, so a disabled Canvas on the object or on any
        // ancestor blocks the tap.
        for (Transform t = obj.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled)
            {
                return "is under a hidden canvas";
            }
        }
        return null;
    }

    void Tap(string name, int n)
    {
        List<GameObject> shown = Shown(name);
        // Prints the number of matches, so a wrong N or a hidden object shows up as, for example,
        // "0 Yes shown".
        if (n < 1 || shown.Count < n)
        {
            Console.WriteLine("nothing happened: " + shown.Count + " " + name + " shown");
            return;
        }
        string why = WhyNoTap(shown[n - 1]);
        if (why != null)
        {
            Console.WriteLine("nothing happened: " + name + " " + why);
            return;
        }
        try
        {
            // Calling onClick directly skips pointer input; only the checks in WhyNoTap stand
            // between the command and the listeners.
            shown[n - 1].GetComponent<Button>().onClick.Invoke();
        }
        catch (Exception e)
        {
            // An exception wrapped in TargetInvocationException is unwrapped, so the log shows the
            // listener's own error.
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    void Swipe(string direction)
    {
        Vector3 to;
        switch (direction)
        {
            case "up": to = new Vector3(0, 300); break;
            case "down": to = new Vector3(0, -300); break;
            case "left": to = new Vector3(-300, 0); break;
            case "right": to = new Vector3(300, 0); break;
            default: throw new FormatException();
        }
        // Press at the screen centre for one frame, then move 300 px and release on the next: 300
        // exceeds SwipeManager's default minimum of 50, and the longer axis picks the direction.
        Input.mousePosition = Centre;
        Input.mousePressed = true;
        Frames(1);
        Input.mousePosition = Centre + to;
        Input.mousePressed = false;
        Frames(1);
    }

    // Press on the object, move the pointer to (x, y) while dragging, release there.
    void Drag(string name, float x, float y)
    {
        // A name can match several objects, such as labels; the first one that takes drags is
        // used.
        GameObject obj = Shown(name).Find(o => o.GetComponent<IDragHandler>() != null);
        if (obj == null)
        {
            Console.WriteLine("nothing happened: no " + name + " to drag");
            return;
        }
        PointerEventData data = new PointerEventData();
        // The press lands on the object's own position, so the frame sees a press that starts
        // there.
        Input.mousePosition = obj.transform.position;
        Input.mousePressed = true;
        Frames(1);
        // The pointer moves before OnDrag because Multimeter's OnDrag copies Input.mousePosition
        // into its position.
        Input.mousePosition = new Vector3(x, y);
        obj.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
        obj.GetComponent<IDragHandler>().OnDrag(data);
        Frames(1);
        Input.mousePressed = false;
        // Release comes before OnEndDrag; the multimeter's isDragging then stays set for 0.1 s,
        // three frames, which outlasts the one frame run next.
        obj.GetComponent<IEndDragHandler>().OnEndDrag(data);
        Frames(1);
    }

    /// <summary>
    /// What a player would see now: each visible text, picture and button that takes taps, then
    /// the clips started since the last screen.
    /// </summary>
    public void Screen()
    {
        // Time.time is the game time, which grows only by the frames run so far.
        Console.WriteLine("--- screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Describe(root.transform);
        }
        // The sounds are read from the object named AudioManager, as SceneBuilder names it;
        // without it only the objects are listed.
        GameObject audio = GameObject.Find("AudioManager");
        if (audio != null)
        {
            Sounds("music", audio.GetComponent<AudioManager>().musicSource);
            Sounds("effects", audio.GetComponent<AudioManager>().sfxSource);
        }
        Console.WriteLine("---");
    }

    static void Describe(Transform obj)
    {
        Canvas canvas = obj.GetComponent<Canvas>();
        // An inactive object or a disabled Canvas hides the object and its whole subtree, matching
        // Collect and WhyNoTap.
        if (!obj.gameObject.activeSelf || (canvas != null && !canvas.enabled))
        {
            return;
        }
        List<string> parts = new List<string>();
        Text text = obj.GetComponent<Text>();
        if (text != null && text.enabled && text.text != "")
        {
            parts.Add("\"" + text.text + "\"");
        }
        Image image = obj.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            // A missing sprite prints "none" and an unnamed one "(made in play)"; alpha and fill
            // appear only when below 1.
            parts.Add("picture " + (!image.sprite ? "none" : image.sprite.name == "" ? "(made in play)" : image.sprite.name) + Shade(image.color.a, "alpha") + Shade(image.fillAmount, "fill"));
        }
        RawImage raw = obj.GetComponent<RawImage>();
        if (raw != null && raw.enabled)
        {
            parts.Add("picture " + (raw.texture ? raw.texture.name : "none") + Shade(raw.color.a, "alpha"));
        }
        VideoPlayer video = obj.GetComponent<VideoPlayer>();
        if (video != null && video.isPlaying)
        {
            parts.Add("video playing");
        }
        if (obj.GetComponent<IDragHandler>() != null)
        {
            // The world position is printed so that a drag target can be picked relative to it.
            parts.Add("drag, at (" + obj.position.x + ", " + obj.position.y + ")");
        }
        // Only objects that pass every check in WhyNoTap are marked as taking taps.
        if (WhyNoTap(obj.gameObject) == null)
        {
            parts.Add("tap");
        }
        if (parts.Count > 0)
        {
            Console.WriteLine(obj.name + ": " + string.Join(", ", parts));
        }
        for (int i = 0; i < obj.childCount; i++)
        {
            Describe(obj.GetChild(i));
        }
    }

    static string Shade(float value, string what)
    {
        // Hides full values: alpha 1 gives "", while alpha 0.5 gives " alpha 0.50".
        return value < 1 ? " " + what + " " + value.ToString("0.00", CultureInfo.InvariantCulture) : "";
    }

    static void Sounds(string source, AudioSource audio)
    {
        foreach (AudioClip clip in audio.started)
        {
            // "(loop)" marks only the clip that is the source's current clip while the source
            // loops; the volume is the source's volume at the moment of printing.
            Console.WriteLine("sound on " + source + ": " + (clip ? clip.name : "none") + (audio.loop && clip == audio.clip ? " (loop)" : "") +
                ", volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture));
        }
        if (audio.stopped)
        {
            Console.WriteLine("sound on " + source + ": stopped");
        }
        // Clearing the record means the next screen lists only the clips started after this one.
        audio.started.Clear();
        audio.stopped = false;
    }
}
