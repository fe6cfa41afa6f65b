// The zombie game's level, laid out as its scene file would be, and a scripted play through it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Layout;

/// <summary>
/// Lays out the zombie level and plays a scripted run through it. Host.Load throws for a scene name
/// that is not registered, and Host.Reset forgets every registered scene, so Play calls Reset, then
/// Register, then Load, in that order.
/// </summary>
public static class ZombieScene
{
    /// <summary>
    /// After a Host.Reset this is the only scene added, so "zombie" gets build index 0. The
    /// Reiniciar button loads it again by that name.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("zombie", Lay);
    }

    /// <summary>
    /// Host.LoadNow runs this with its building flag set, so nothing added here gets Awake or
    /// OnEnable until the whole layout returns. After that, each active root object is activated in
    /// the order it was created, and its active children with it.
    /// </summary>
    private static void Lay()
    {
        // Layer names have to be set before the NameToLayer and GetMask calls below. An unknown
        // name gives -1 from NameToLayer, and GetMask skips it, which would leave the ground
        // check's mask at 0.
        Host.SetLayer(8, "Suelo");
        Host.SetLayer(9, "Player");

        // The player comes first: Player.Changing enables the first Zombie in the scene, its own. The
        // merged Player also reads a CharacterController2D.
        GameObject player = Obj("Player", new Vector2(6f, 3.5f));
        player.tag = "Player";
        // With the names set above, this resolves to layer 9.
        player.layer = LayerMask.NameToLayer("Player");
        Add<Rigidbody2D>(player);
        BoxCollider2D playerCol = Add<BoxCollider2D>(player);
        Add<SpriteRenderer>(player);
        Add<Animator>(player);
        // The killedBy list starts empty and maxMoveSpeed is 2.
        Add<CharacterController2D>(player, ("killedBy", new List<CharacterController2D.ObjectTags>()), ("maxMoveSpeed", 2f));
        // The player's own Zombie starts disabled. Play reports this flag after each LeftShift
        // tap.
        Add<Zombie>(player).enabled = false;
        GameObject detector = Obj("Detector", player);
        // The detector reaches 2.5 to each side: a zombie that stopped short of the player is inside.
        Add<BoxCollider2D>(detector, ("isTrigger", true), ("size", new Vector2(5f, 1f)));
        // "Zombie" is the tag given to the enemy below, so the enemy is the object this detector
        // is set to look for.
        Add<Detector>(detector, ("tagging", "Zombie"));
        // The ground check sits at y 3, half a unit below the player at (6, 3.5). That is exactly
        // the top of the cliff laid out below, so the player starts standing on it.
        GameObject groundCheck = Obj("GroundCheck", new Vector2(6f, 3f), player);
        Add<BoxCollider2D>(groundCheck, ("isTrigger", true), ("size", new Vector2(0.8f, 0.2f)));
        // GetMask("Suelo") is 1 << 8 = 256, so only objects on layer 8 count, and Ground puts both
        // the floor and the cliff there.
        Add<GroundCheck>(groundCheck, ("platformLayerMask", (LayerMask)LayerMask.GetMask("Suelo")));

        // A zombie patrols the floor below, between the ledge on the left and the cliff on the right,
        // which hides the player on top; its wall and floor points are ahead of it.
        GameObject enemy = Obj("Zombie", new Vector2(0f, 0.5f));
        // The negative x scale mirrors the zombie. Its PuntoPared and PuntoSuelo children are also
        // placed at negative local x.
        enemy.transform.localScale = new Vector3(-1f, 1f, 1f);
        enemy.tag = "Zombie";
        Rigidbody2D enemyRb = Add<Rigidbody2D>(enemy);
        BoxCollider2D enemyCol = Add<BoxCollider2D>(enemy);
        // The zombie's own Rigidbody2D and BoxCollider2D are handed in. The same collider and this
        // Zombie are also given to both raycast components below.
        Zombie zombie = Add<Zombie>(enemy, ("_rb", enemyRb), ("_col", enemyCol), ("_vel", 250f), ("_minContador", 7f), ("_maxContador", 9f));
        // The target is the player's collider, not the player's object, with a distance of 3.
        Add<RaycastAtaque>(enemy, ("_col", enemyCol), ("_target", playerCol), ("_ene", zombie), ("_enable", true), ("_distancia", 3f));
        Add<RaycastPared>(enemy, ("_puntoPared", Obj("PuntoPared", new Vector2(-0.8f, 0.5f), enemy).transform),
            ("_puntoSuelo", Obj("PuntoSuelo", new Vector2(-1f, -0.5f), enemy).transform), ("_col", enemyCol), ("_ene", zombie));

        // The floor is centred at (0, -0.5) and is 8 by 1, so it spans x -4 to 4 with its top at y
        // 0. The zombie stands on it at y 0.5.
        Ground("Suelo", new Vector2(0f, -0.5f), new Vector2(8f, 1f));
        // The cliff is centred at (7, 1) and is 6 by 4, so it spans x 4 to 10 and y -1 to 3. Its
        // left face at x 4 is where the player later drops off.
        Ground("Acantilado", new Vector2(7f, 1f), new Vector2(6f, 4f));

        GameObject camera = Obj("Main Camera");
        // The camera starts one unit above the player, at (6, 4.5), pulled back to z -10. Play
        // later prints the camera's offset from the player after the player has moved.
        camera.transform.position = new Vector3(6f, 4.5f, -10f);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<Camara>(camera, ("personaje", player));

        GameObject music = Obj("Musica");
        // This AudioSource keeps playOnAwake at its default of true, so the 2-second intro starts
        // when the scene activates. The 30-second loop clip is handed to Musica, and Play checks
        // the clip and its looping flag at the 2-second mark.
        AudioSource musicSource = Add<AudioSource>(music, ("clip", Clip("intro", 2f)));
        Add<Musica>(music, ("musicaLoop", Clip("loop", 30f)));

        GameObject bar = Obj("Barra Tiempo");
        RectTransform barRect = bar.AddComponent<RectTransform>();
        // The bar's width is read back as offsetMax.x, starting at 120. BarWidth reports it after
        // each wait.
        barRect.offsetMax = new Vector2(120f, 0f);
        // Both player sounds have playOnAwake set to false, so neither plays on activation. Each
        // 1-second clip only plays once a script calls Play on it.
        Player playerScript = Add<Player>(player, ("movementSpeed", 800f), ("deter", detector.GetComponent<Detector>()),
            ("_audioSourceHumano", Add<AudioSource>(player, ("playOnAwake", false), ("clip", Clip("humano", 1f)))),
            ("_audioSourceZombie", Add<AudioSource>(player, ("playOnAwake", false), ("clip", Clip("zombie", 1f)))));
        // The bar needs the Player script and the Player script needs the bar. The Player is
        // created first, and its bar field is filled in afterwards with Set, once the bar exists.
        Set(playerScript, "_barraTiempoZombie", Add<BarraTiempoZombie>(bar, ("_tiempo_max", 5f),
            ("_txtTemporizador", Add<TextMeshProUGUI>(Obj("Temporizador", bar))), ("_transformBarra", barRect), ("_player", playerScript)));

        // The pause menu: resume, restart, options (with its highlighted sprite) and quit.
        GameObject menu = Obj("Menu Pausa", null, false);
        // Pausa sits on its own object and holds both the music source it controls and the pause
        // menu object.
        Pausa pausa = Add<Pausa>(Obj("Pausa"), ("musica", musicSource), ("pauseMenu", menu));
        ButtonScene scene = Add<ButtonScene>(menu);
        ButtonCanvas canvas = Add<ButtonCanvas>(menu);
        GameObject options = Obj("Panel Opciones", menu, false);
        Button("Reanudar", menu, pausa.Reanudar);
        // A scene load by name is only requested here. The host carries it out at the end of the
        // frame.
        Button("Reiniciar", menu, () => scene.LoadScene("zombie"));
        // Play clicks this button last and checks Host.quitRequested, which Application.Quit sets.
        Button("Salir", menu, scene.Quitting);
        Button optionsButton = Button("Opciones", menu, () => canvas.Open(options));
        // The starting sprite is the same "boton" given to ButtonHigh as the sprite that is not
        // highlighted. Hover reads back which of the two sprites is showing.
        Add<Image>(optionsButton.gameObject, ("sprite", new Sprite("boton")));
        Add<ButtonHigh>(optionsButton.gameObject, ("botonHigh", new Sprite("boton high")), ("botonNoHigh", new Sprite("boton")));
        Button("Volver", options, () => canvas.Close(options));
    }

    /// <summary>
    /// Each ground piece gets a static body on layer 8, the layer the ground check's mask is built
    /// from.
    /// </summary>
    private static void Ground(string name, Vector2 position, Vector2 size)
    {
        GameObject ground = Obj(name, position);
        ground.layer = LayerMask.NameToLayer("Suelo");
        Add<Rigidbody2D>(ground, ("bodyType", RigidbodyType2D.Static));
        Add<BoxCollider2D>(ground, ("size", size));
    }

    /// <summary>
    /// Each property looks its object up by name on every call, so after Reiniciar reloads the
    /// scene it returns the new objects rather than the ones the reload destroyed.
    /// </summary>
    public static Player Player { get { return GameObject.Find("Player").GetComponent<Player>(); } }
    public static Zombie Enemy { get { return GameObject.Find("Zombie").GetComponent<Zombie>(); } }
    public static BarraTiempoZombie Bar { get { return GameObject.Find("Barra Tiempo").GetComponent<BarraTiempoZombie>(); } }
    public static string BarText { get { return GameObject.Find("Temporizador").GetComponent<TMP_Text>().text; } }
    public static float BarWidth { get { return GameObject.Find("Barra Tiempo").GetComponent<RectTransform>().offsetMax.x; } }

    /// <summary>Runs the seconds, telling each turn of the zombie (time, x, new direction).</summary>
    public static List<(float time, float x, int dir)> Watch(float seconds, Action<string> say)
    {
        // A turn is recorded only when getDir differs from the direction last seen.
        List<(float, float, int)> turns = new List<(float, float, int)>();
        Zombie enemy = Enemy;
        // The starting direction is only a baseline, so it is never reported as a turn.
        int dir = enemy.getDir();
        // The frame count is the rounded seconds divided by the frame time. For example, 2 s at
        // 0.02 s per frame gives 100 frames, and 10.5 s gives 525.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Host.frameTime); i++)
        {
            Host.Frame();
            if (enemy.getDir() == dir) continue;
            dir = enemy.getDir();
            // Time.time is scaled time, so under a reduced time scale the reported times lag
            // behind the frames that have run.
            turns.Add((Time.time, enemy.transform.position.x, dir));
            say(string.Format("{0:0.00}s: zombie turns {1} at x {2:0.00}", Time.time, dir > 0 ? "right" : "left", enemy.transform.position.x));
        }
        return turns;
    }

    /// <summary>The player walks left off the cliff top and lands on the zombie's floor.</summary>
    public static void DropToFloor()
    {
        // Holding A drives the "Horizontal" axis to -1. The player keeps walking until x is 3.5 or
        // less, half a unit past the cliff's left face at x 4, and there is no limit on the number
        // of frames.
        Host.Hold(KeyCode.A);
        while (Player.transform.position.x > 3.5f) Host.Frame();
        Host.Release(KeyCode.A);
        // After A is released, 50 frames pass for the player to fall onto the floor.
        Host.Seconds(1f);
    }

    /// <summary>Runs a frame, then moves the pointer onto or off the button.</summary>
    public static Sprite Hover(string buttonName, bool enter)
    {
        // Host.Point calls the pointer handlers of the button's enabled components directly. The
        // sprite is read after those handlers have run.
        Host.Frame();
        GameObject button = GameObject.Find(buttonName);
        Host.Point(button, enter);
        return button.GetComponent<Image>().sprite;
    }

    public static void Play()
    {
        // Reset clears every scene and object and sets the time scale back to 1, so the scene has
        // to be registered again after it.
        Host.Reset();
        Register();
        Host.Load("zombie");
        // This first frame runs the Start methods of the scripts activated by Load, so the values
        // printed next already show what Start set.
        Host.Frame();
        AudioSource music = GameObject.Find("Musica").GetComponent<AudioSource>();
        Console.WriteLine("start: bar " + BarText + ", music '" + music.clip.name + "', zombie heading " + (Enemy.getDir() > 0 ? "right" : "left"));
        // Two seconds is the intro clip's length, so the music line that follows shows the state
        // at its end.
        Watch(2f, Console.WriteLine);
        Console.WriteLine("2 s: music '" + music.clip.name + "', looping " + music.loop);
        Watch(10.5f, Console.WriteLine);

        DropToFloor();
        // The zombie is kept in a local here because Enemy would search for it again on each use.
        Zombie enemy = Enemy;
        Console.WriteLine(string.Format("player lands at x {0:0.00}, grounded {1}", Player.transform.position.x, GameObject.Find("GroundCheck").GetComponent<GroundCheck>().isGrounded));
        Watch(2f, Console.WriteLine);
        // The printed distance is the player's x minus the zombie's x, so it is positive while the
        // zombie is to the player's left.
        Console.WriteLine(string.Format("zombie stops at x {0:0.00} facing {1}, {2:0.00} from the player; detector {3}", enemy.transform.position.x,
            enemy.getDir() > 0 ? "right" : "left", Player.transform.position.x - enemy.transform.position.x, GameObject.Find("Detector").GetComponent<Detector>().dosto));
        Vector3 offset = GameObject.Find("Main Camera").transform.position - Player.transform.position;
        Console.WriteLine("camera offset " + offset);

        // A tap holds the key for exactly one frame, so GetKeyDown is true in that frame only.
        Host.Tap(KeyCode.LeftShift);
        Player player = Player;
        Console.WriteLine("LeftShift: zombie " + player.GetComponent<Zombie>().enabled + ", player script " + player.enabled
            + ", sound '" + player._audioSourceZombie.clip.name + "' playing " + player._audioSourceZombie.isPlaying + ", bar " + BarText);
        // Three waits of 2 seconds each, which is 100 frames apiece, with the bar's text, its
        // width and the player's Zombie flag printed after each wait.
        for (int i = 0; i < 3; i++)
        {
            Host.Seconds(2f);
            Console.WriteLine(string.Format("bar {0}, width {1:0.0}, zombie {2}", BarText, BarWidth, player.GetComponent<Zombie>().enabled));
        }
        Host.Seconds(4f);
        // This tap comes 10 seconds after the first one, and its result is printed together with
        // the bar's text at that moment.
        Host.Tap(KeyCode.LeftShift);
        Console.WriteLine(string.Format("LeftShift with bar {0}: zombie {1}", BarText, player.GetComponent<Zombie>().enabled));
        Host.Seconds(6f);
        Console.WriteLine(string.Format("10 s later: bar {0}, width {1:0.0}, charge {2}", BarText, BarWidth, Bar.existeCarga()));

        Host.Tap(KeyCode.Escape);
        GameObject menu = GameObject.Find("Menu Pausa");
        Console.WriteLine("Escape: time scale " + Time.timeScale + ", menu " + (menu != null) + ", music playing " + music.isPlaying);
        // The two Hover calls run left to right, so the pointer enters the button and then leaves
        // it, each after one more frame.
        Console.WriteLine("hover Opciones: '" + Hover("Opciones", true).name + "', leave: '" + Hover("Opciones", false).name + "'");
        Click("Opciones");
        Console.WriteLine("Opciones: panel " + (GameObject.Find("Panel Opciones") != null));
        Click("Volver");
        Console.WriteLine("Volver: panel " + (GameObject.Find("Panel Opciones") != null));
        Click("Reanudar");
        Console.WriteLine("Reanudar: time scale " + Time.timeScale + ", menu " + (GameObject.Find("Menu Pausa") != null) + ", music playing " + music.isPlaying);
        Host.Tap(KeyCode.Escape);
        // Escape is tapped again first, because Reanudar has just closed the menu.
        Click("Reiniciar");
        // A scene load requested through SceneManager happens only at the end of a Host.Frame.
        // This frame lets the reload finish before the player and the bar are looked up again.
        Host.Frame();
        // Loading a scene does not touch Time.timeScale, so the printed scale is whatever the
        // scripts left it at.
        Console.WriteLine("Reiniciar: time scale " + Time.timeScale + ", player at " + Player.transform.position + ", bar " + BarText);
        Host.Tap(KeyCode.Escape);
        Click("Salir");
        Console.WriteLine("Salir: quit " + Host.quitRequested);
    }
}
