// The nails game's scenes, laid out as their scene files would be, and a scripted play through them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Layout;

public static class NailsScene
{
    /// <summary>The nails prefab: an asset, so the gravity the manager gives it outlives scene loads.</summary>
    public static GameObject Nails;

    public static void Register()
    {
        PlatformerScene.Physics();
        Nails = Host.Prefab(Obj("Nails"));
        Add<Rigidbody2D>(Nails);
        Add<BoxCollider2D>(Nails, ("isTrigger", true), ("size", new Vector2(0.5f, 0.5f)));
        Add<NailScript>(Nails, ("upForce", 10f));
        // In build order: the scripts load level 1 by 0, the menu by 1, levels 2 and 3 by 2 and 3.
        Host.AddScene("nails", Level);
        Host.AddScene("nails menu", Menu);
        Host.AddScene("nails level 2", Level);
        Host.AddScene("nails level 3", Level);
    }

    private static void Level()
    {
        Add<Camera>(Obj("Main Camera")).tag = "MainCamera";
        // The project's player, standing on the ground; the arrow keys move him.
        CharacterController2D player = PlatformerScene.Character<CharacterController2D>("Player", new Vector2(0, -4), "Player", 0, 12f);
        Add<Animator>(player.gameObject);
        Add<Player>(player.gameObject, ("movementSpeed", 3000f), ("jumpSpeed", 8f));
        PlatformerScene.Solid("Ground", new Vector2(0, -4.5f), new Vector2(20, 1)).tag = "Ground";
        Box("Zeppelin", new Vector2(0, 4.5f), new Vector2(16, 1));
        Transform[] spawnPoints = new Transform[3];
        for (int i = 0; i < 3; i++) spawnPoints[i] = Obj("Spawn Point " + (i + 1), new Vector2(-5 + 5 * i, 3)).transform;
        GameObject background = Obj("Background", new Vector2(0, 0));
        GameObject background2 = Obj("Background2", new Vector2(16, 0));
        Add<ScrollingBackground>(Obj("Scrolling Background"), ("Dir", Direction.Left), ("sprites", new List<SpriteRenderer>
        {
            Add<SpriteRenderer>(background, ("sprite", new Sprite("background", 16, 10))),
            Add<SpriteRenderer>(background2, ("sprite", new Sprite("background", 16, 10))),
        }));
        GameObject timer = Obj("Timer");
        Add<Text>(timer);
        Add<GameManagerScript>(Obj("GameManager"), ("nails", Nails), ("spawnRate", 3f), ("TextObject", timer),
            ("Background", background), ("Background2", background2), ("spawnPoints", spawnPoints));
    }

    /// <summary>A box collider tagged with its name.</summary>
    private static void Box(string name, Vector2 position, Vector2 size)
    {
        GameObject go = Obj(name, position);
        go.tag = name;
        Add<BoxCollider2D>(go, ("size", size));
    }

    private static void Menu()
    {
        GameObject menuObject = Obj("Menu");
        MenuScript menu = Add<MenuScript>(menuObject);
        Button("Level 1", menuObject, menu.playLevel1);
        Button("Level 2", menuObject, menu.playLevel2);
        Button("Level 3", menuObject, menu.playLevel3);
        Button("Quit", menuObject, menu.QuitGame);
    }

    /// <summary>
    /// Runs the seconds holding the arrow keys as a player would: towards the falling nail, faster
    /// the further it is, and the other way to stop under it. With a nail every 3 s, one falls at a time.
    /// </summary>
    public static void CatchNails(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Host.frameTime); i > 0; i--)
        {
            GameObject nail = GameObject.Find("Nails(Clone)");
            float gap = nail && nail.GetComponent<Rigidbody2D>().gravityScale > 0 ? nail.transform.position.x - PlayerX() : 0;
            float speed = GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.x;
            float wanted = Mathf.Clamp(gap * 6f, -10f, 10f);
            Host.Release(KeyCode.LeftArrow);
            Host.Release(KeyCode.RightArrow);
            if (Mathf.Abs(wanted - speed) > 1f) Host.Hold(wanted > speed ? KeyCode.RightArrow : KeyCode.LeftArrow);
            Host.Frame();
        }
        Host.Release(KeyCode.LeftArrow);
        Host.Release(KeyCode.RightArrow);
    }

    /// <summary>Holds the right arrow until the player is past the spawn points, so every nail lands.</summary>
    public static void StepAside() { PlatformerScene.Hold(KeyCode.RightArrow, () => PlayerX() >= 6.5f); }

    public static float PlayerX() { return GameObject.Find("Player").transform.position.x; }

    public static GameManagerScript Manager() { return UnityEngine.Object.FindObjectOfType<GameManagerScript>(); }

    public static string Timer() { return GameObject.Find("Timer").GetComponent<Text>().text; }

    public static int Scene() { return SceneManager.GetActiveScene().buildIndex; }

    /// <summary>Lets nails land until the lives are gone and the menu loads, saying each lost life.</summary>
    private static void LoseLives(Action<string> say)
    {
        StepAside();
        int lives = Manager().lives;
        for (int i = 0; i < 3000 && Scene() != 1; i++)
        {
            Host.Frame();
            if (Scene() == 1) break;
            if (Manager().lives != lives) say("a nail lands: lives " + (lives = Manager().lives));
        }
        say("no lives: scene " + Scene() + " '" + SceneManager.GetActiveScene().name + "', nail gravity " + Gravity());
    }

    private static float Gravity() { return Nails.GetComponent<Rigidbody2D>().gravityScale; }

    public static void Play()
    {
        Host.Reset();
        Register();
        Host.Load("nails");
        Host.Frame();
        Console.WriteLine("level 1: timer " + Timer() + ", lives " + Manager().lives);
        Host.Frames(5);
        GameObject nail = GameObject.Find("Nails(Clone)");
        Console.WriteLine("a nail spawns at " + (Vector2)nail.transform.position);
        CatchNails(1.5f);
        Console.WriteLine("it falls on the player, who ran under it on the arrow keys to x " + PlayerX().ToString("0.00") + ": gravity " + nail.GetComponent<Rigidbody2D>().gravityScale
            + ", velocity " + nail.GetComponent<Rigidbody2D>().velocity + "; timer " + Timer());
        CatchNails(1f);
        Console.WriteLine("it reaches the zeppelin: gone " + !nail + ", lives " + Manager().lives);
        CatchNails(17.7f);
        Console.WriteLine("20 s, every nail caught: timer " + Timer() + ", backgrounds "
            + GameObject.Find("Background").GetComponent<SpriteRenderer>().color + " and "
            + GameObject.Find("Background2").GetComponent<SpriteRenderer>().color + ", nail gravity " + Gravity());
        Console.WriteLine("background tiles at x " + GameObject.Find("Background").transform.position.x
            + " and " + GameObject.Find("Background2").transform.position.x);
        LoseLives(Console.WriteLine);
        Host.Tap(KeyCode.Space);
        Console.WriteLine("Space: scene " + Scene() + " '" + SceneManager.GetActiveScene().name + "', level " + MenuScript.level);
        foreach (string button in new[] { "Level 2", "Level 3" })
        {
            LoseLives(Console.WriteLine);
            Click(button);
            Console.WriteLine(button + " button: scene " + Scene() + " '" + SceneManager.GetActiveScene().name + "', level " + MenuScript.level);
        }
        LoseLives(Console.WriteLine);
        Click("Quit");
        Console.WriteLine("Quit button: quit requested " + Host.quitRequested);
    }
}
