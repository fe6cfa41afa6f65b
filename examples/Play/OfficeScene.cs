// The office game's scenes (the main menu, the office with its sequences, the credits), laid out as
// their scene files would be, and a scripted play through them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Layout;

public static class OfficeScene
{
    /// <summary>The drawing sequence, off until the host switches it on as the game's run would.</summary>
    private static GameObject drawing;

    public static void Register()
    {
        Host.AddScene("menu", LayMenu);
        Host.AddScene("office", LayOffice);
        Host.AddScene("credits", LayCredits);
    }

    private static void LayMenu()
    {
        GameObject menu = Obj("Main Menu");
        Button start = Add<Button>(Obj("Start Button", menu));
        Add<MainMenuUI>(menu, ("startBtn", start), ("exitBtn", Add<Button>(Obj("Exit Button", menu))), ("scene", "office"));
        GameObject noise = Obj("Start Noise");
        Add<StartNoise>(noise, ("source", Add<AudioSource>(noise, ("playOnAwake", false))), ("clip", Clip("click", 0.3f)), ("startBtn", start));
    }

    private static void LayCredits()
    {
        GameObject credits = Obj("Credits");
        Add<CreditsUI>(credits, ("mainMenuBtn", Add<Button>(Obj("Main Menu Button", credits))),
            ("exitBtn", Add<Button>(Obj("Exit Button", credits))), ("scene", "menu"));
    }

    private static void LayOffice()
    {
        Add<Camera>(Obj("Main Camera")).tag = "MainCamera";
        GameObject audio = Obj("Audio Manager");
        Add<AudioSource>(audio, ("playOnAwake", false));
        Add<AudioManager>(audio);
        Add<GameInput>(Obj("Game Input"));
        Add<TypingSound>(Obj("Typing Sound"), ("typing1", Clip("typing 1", 0.2f)), ("typing2", Clip("typing 2", 0.2f)), ("typing3", Clip("typing 3", 0.2f)));
        Add<TestScript>(Obj("Test Object"));

        // Accessibility: the manager's activity moves the manager, and the video player with it.
        GameObject manager = Obj("Accessibility Manager");
        Add<AccessibilitySequence>(manager, ("videoPlayer", Obj("Video Player", manager, false)),
            ("destination", Obj("Video Destination", new Vector2(8, 0)).transform));
        GameObject accessibility = Obj("Accessibility");
        Aak_Accessibility answers = Add<Aak_Accessibility>(accessibility, ("accessibilityManager", manager));
        Button("Not Really", accessibility, answers.NotReally);
        Button("Kind Of", accessibility, answers.KindOf);
        Button("Very Much So", accessibility, answers.VeryMuchSo);

        // Coin flip: the coin rests on the desk, off until flipped.
        Add<BoxCollider2D>(Obj("Desk", new Vector2(0, -4)), ("size", new Vector2(4, 1)));
        GameObject coin = Obj("Coin", new Vector2(0, -3));
        coin.SetActive(false);
        Add<Coin>(coin, ("rb", Add<Rigidbody2D>(coin)), ("boxCollider", Add<BoxCollider2D>(coin)), ("anim", Add<Animator>(coin)), ("clip", Clip("coin flip", 1f)));
        GameObject flip = Obj("Coin Flip");
        Button("Flip Coin", flip, Add<Aal_CoinFlip>(flip, ("coinFlip", coin)).CoinFlip);

        // The water cooler's death guy is the employee: his activity is the fired employee's.
        GameObject guy = Obj("Water Cooler Death Guy");
        Add<FiredEmployeeSequence>(guy);
        GameObject cooler = Obj("Water Cooler");
        WaterCoolerDeathSequence water = Add<WaterCoolerDeathSequence>(cooler, ("waterCoolerDeathGuy", guy));
        Button("Yes", cooler, water.OnYesBtn);
        Button("No", cooler, water.OnNoBtn);

        GameObject spot = Obj("Spot The Difference");
        GameObject panel = Obj("Spot Panel", spot);
        Button("Spot Done", panel, Add<Aaj_SpotTheDifference>(spot, ("uiPanel", panel)).DeactivatePanel);

        GameObject fire = Obj("Fire Employee");
        Button("Fire", fire, Add<Aag_FireEmployee>(fire, ("clip", Clip("fired", 2f))).FireEmployee);

        GameObject canvas = Obj("Drawing Canvas", null, false);
        GameObject generator = Obj("Line Generator", null, false);
        Add<LineGenerator>(generator);
        drawing = Obj("Drawing", null, false);
        Button("Drawing Done", canvas, Add<Aaf_zDrawing>(drawing, ("canvas", canvas), ("lineGenerator", generator)).DisableCanvas);
    }

    /// <summary>The drawing sequence starts (true) or ends (false).</summary>
    public static void Drawing(bool on) { drawing.SetActive(on); }

    /// <summary>Holds the left button through the screen points, a frame each, then lets go.</summary>
    public static void Draw(params Vector2[] points)
    {
        Host.Hold(KeyCode.Mouse0);
        foreach (Vector2 p in points)
        {
            Host.mousePosition = p;
            Host.Frame();
        }
        Host.Release(KeyCode.Mouse0);
        Host.Frame();
    }

    /// <summary>Types the letters, a frame each with a frame between.</summary>
    public static void Type(string letters)
    {
        foreach (char c in letters)
        {
            Host.Tap(KeyCode.A + (c - 'a'));
            Host.Frame();
        }
    }

    /// <summary>The one-shots the office's audio manager played.</summary>
    public static string[] Sounds() { return AudioManager.Instance.GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray(); }

    public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

    private static string Shown(string name) { return GameObject.Find(name) != null ? "shown" : "hidden"; }

    public static void Play()
    {
        Host.Reset();
        Register();
        Host.Load("menu");
        Host.Frame();
        Click("Start Button");
        Console.WriteLine("menu start: scene '" + SceneManager.GetActiveScene().name + "', start noise kept with "
            + string.Join(", ", GameObject.Find("Start Noise").GetComponent<AudioSource>().oneShots));

        Click("Not Really");
        Click("Very Much So");
        Console.WriteLine("not really, very much so: video player " + Shown("Video Player") + " at " + Position("Accessibility Manager"));
        Click("Kind Of");
        Console.WriteLine("kind of: video player " + Shown("Video Player"));
        Host.Seconds(3);
        Console.WriteLine("  3 s: at " + Position("Video Player"));
        Host.Seconds(3);
        Console.WriteLine("  6 s: at " + Position("Video Player") + ", destination " + Position("Video Destination"));

        Click("Flip Coin");
        Animator coin = GameObject.Find("Coin").GetComponent<Animator>();
        Console.WriteLine("flip coin: coin " + Shown("Coin") + ", sound " + Sounds().Last() + ", velocity " + coin.GetComponent<Rigidbody2D>().velocity);
        Host.Seconds(1);
        Console.WriteLine("  1 s: at " + Position("Coin") + ", landed " + coin.GetBool("landed"));
        Host.Seconds(1.5f);
        Console.WriteLine("  2.5 s: at " + Position("Coin") + ", landed " + coin.GetBool("landed"));

        Click("Yes");
        Click("No");
        Console.WriteLine("water cooler yes, no: errors " + Host.errors.Count);
        Click("Spot Done");
        Console.WriteLine("spot the difference: panel " + Shown("Spot Panel") + ", sequence " + Shown("Spot The Difference"));

        int before = Sounds().Length;
        Click("Fire");
        Host.Seconds(3.9f);
        Console.WriteLine("fire: 3.9 s: sounds " + (Sounds().Length - before));
        Host.Seconds(0.1f);
        Console.WriteLine("  4 s: " + Sounds().Last());
        Console.WriteLine("test object at " + Position("Test Object"));

        Drawing(true);
        Console.WriteLine("drawing starts: canvas " + Shown("Drawing Canvas") + ", line generator " + Shown("Line Generator"));
        Draw(new Vector2(800, 500), new Vector2(900, 500), new Vector2(900, 600));
        Console.WriteLine("  drawn: " + UnityEngine.Object.FindObjectOfType<LineRenderer>().positionCount + " points");
        Click("Drawing Done");
        Console.WriteLine("  done: lines " + (GameObject.Find("Line") != null ? "kept" : "cleared") + ", canvas " + Shown("Drawing Canvas") + ", line generator " + Shown("Line Generator"));

        before = Sounds().Length;
        Type("hello");
        Console.WriteLine("typed 'hello': " + string.Join(", ", Sounds().Skip(before)));

        Host.Load("credits");
        Host.Frame();
        Click("Main Menu Button");
        Console.WriteLine("credits main menu: scene '" + SceneManager.GetActiveScene().name + "'");
        Click("Exit Button");
        Console.WriteLine("menu exit: quit " + Host.quitRequested);
    }
}
