// The platformer's level, laid out as its scene file would be, and a scripted play through it. Left of
// the start: teleporter A and the kill box at the level's end; right: a pit where the goomba walks.
// Teleporter B starts the second area, which runs left: the crusher (a platform going back and forth),
// the laser, the lift (a platform going round) and the level exit.
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using static Layout;
using Tags = CharacterController2D.ObjectTags;

/// <summary>
/// Registers a platformer level with Host, builds it in code, and plays a scripted run through it
/// that prints what happens. Register sets up the layers and friction materials and hands Lay to
/// Host as the scene's builder. Lay places the footing, triggers, platforms and characters through
/// Solid, Area, Platform and Character. Play resets Host, registers and loads the scene, then steps
/// frames while holding and tapping keys through Hold, Until, RunTo, Push and Fire. Those helpers
/// read the live scene by object name through the static lookups, so the scene must be loaded
/// before any of them runs.
/// </summary>
public static class PlatformerScene
{
    /// <summary>
    /// Layer indices: Solid puts every block of footing on layer 8, and Character puts the goomba
    /// on 9; the player is left on layer 0.
    /// </summary>
    public const int Footing = 8, Enemy = 9;

    public static void Register()
    {
        // Layers and resources are set before AddScene, so they already exist when the scene is
        // later loaded and Lay runs.
        Physics();
        Host.SetLayer(Enemy, "Enemy");
        Host.AddScene("platformer", Lay);
    }

    /// <summary>What a CharacterController2D needs of the project: the footing layer and the friction materials its Start loads.</summary>
    public static void Physics()
    {
        Host.SetLayer(Footing, "Footing");
        // The two materials differ only in friction, 0 and 5; their resource paths must match the
        // ones the controller loads, or it will not find them.
        Host.AddResource("Physics materials/Low Friction Player Material", new PhysicsMaterial2D { name = "Low Friction Player Material", friction = 0f });
        Host.AddResource("Physics materials/High Friction Player Material", new PhysicsMaterial2D { name = "High Friction Player Material", friction = 5f });
    }

    /// <summary>
    /// Builds the whole level when Host loads "platformer". Objects come in an order where each
    /// reference exists before it is handed on: teleporter A before B, the bullet before the gun,
    /// and the timer and screen before the level exit.
    /// </summary>
    private static void Lay()
    {
        Add<Camera>(Obj("Main Camera", new Vector2(0, 2))).tag = "MainCamera";

        // Ground A's top is y 0 from x -10 to 6, the pit floor's top is y -1 from 6 to 14, and
        // Ground B is back at y 0 from 14 to 20, so the pit is a one-unit drop with a wall at each
        // end; Ground C spans x 30 to 58.
        Solid("Ground A", new Vector2(-2, -0.5f), new Vector2(16, 1));
        Solid("Pit Floor", new Vector2(10, -1.5f), new Vector2(8, 1));
        Solid("Ground B", new Vector2(17, -0.5f), new Vector2(6, 1));
        Solid("Ground C", new Vector2(44, -0.5f), new Vector2(28, 1));
        // Area lifts the box by half its height, so the kill box covers x -12.5 to -11.5 and y -10
        // to 10; Play later waits for a bullet to pass x -11.5.
        Add<KillBox>(Area("Kill Box", new Vector2(-12, -10), new Vector2(1, 20)));

        // The teleporters refer to each other, so B gets A as its destination when it is added,
        // and A gets B once B exists.
        Teleporter a = Add<Teleporter>(Area("Teleporter A", new Vector2(-4, 0), Vector2.one));
        Teleporter b = Add<Teleporter>(Area("Teleporter B", new Vector2(56, 0), Vector2.one), ("destination", a));
        a.destination = b;

        GameObject laser = Obj("Laser", new Vector2(46, 5));
        laser.tag = "Laser";
        // A -90 degree turn about z points local +x down, so from y 5 the 10-unit beam can reach
        // the ground at y 0.
        laser.transform.rotation = Quaternion.Euler(0, 0, -90);
        Add<LineRenderer>(laser);
        // The laser is on and off for a second each; LaserOn tells the phases apart from the
        // LineRenderer's two points.
        Add<Laser>(laser, ("maxDistance", 10f), ("onDuration", 1f), ("offDuration", 1f));

        // With loops false the crusher moves back and forth between y 3.5 and 0.9 at x 51; at the
        // low stop its 0.5-high box has its underside at 0.9 - 0.25 = 0.65, lower than the top of
        // a one-unit character standing at y 0.
        Platform("Crusher", new Vector2(1.5f, 0.5f), false, new Vector2(51, 3.5f), new Vector2(51, 0.9f));
        // With loops true the lift goes round three points between x 41 and 43.
        Platform("Lift", new Vector2(1.5f, 0.3f), true, new Vector2(41, 2), new Vector2(43, 2), new Vector2(42, 3.5f));

        // One bullet is built and registered as a prefab for the gun; gravity scale 0 keeps each
        // shot on a straight line, and Fire finds the copies by the name "Bullet(Clone)".
        GameObject bullet = Obj("Bullet");
        bullet.tag = "PlayerProjectile";
        Add<Rigidbody2D>(bullet, ("gravityScale", 0f));
        Add<BoxCollider2D>(bullet, ("size", new Vector2(0.2f, 0.2f)));
        Add<Bullet>(bullet);
        Host.Prefab(bullet);

        // Objects tagged Enemy or Laser kill the player, and his respawn point is an object at the
        // origin, where he starts.
        CharacterController2D hero = Character<CharacterController2D>("Player", Vector2.zero, "Player", 0, 5f, Tags.Enemy, Tags.Laser);
        hero.respawnPoint = Obj("Respawn Point", Vector2.zero).transform;
        Add<Animator>(hero.gameObject);
        Add<Player>(hero.gameObject, ("movementSpeed", 1500f), ("jumpSpeed", 8f));
        Add<ParticleSystem>(Obj("Dissolve Particles", hero.gameObject));
        // The gun sits 0.5 above the feet, the middle of the one-unit character, and the barrel
        // end is 0.7 out along the barrel's local x.
        GameObject gun = Obj("Gun", hero.gameObject);
        gun.transform.localPosition = new Vector3(0, 0.5f);
        GameObject barrel = Obj("Barrel", gun);
        GameObject barrelEnd = Obj("Barrel End", barrel);
        barrelEnd.transform.localPosition = new Vector3(0.7f, 0);
        Add<Gun>(gun, ("bulletPrefab", bullet), ("barrelStart", barrel.transform), ("barrelEnd", barrelEnd.transform),
            ("bulletSpeed", 10f), ("fireRate", 2f));

        // The goomba starts at x 10, on the pit floor whose top is y -1. Only player projectiles
        // kill it, and it gets no respawn point, so Play later sees it removed after dying.
        CharacterController2D goomba = Character<AI_CharacterController2D>("Goomba", new Vector2(10, -1), "Enemy", Enemy, 2f, Tags.PlayerProjectile);
        Add<GoombaAI>(goomba.gameObject, ("movementSpeed", 500f));

        GameObject timerObject = Obj("Timer");
        Add<TextMeshProUGUI>(timerObject);
        Timer timer = Add<Timer>(timerObject);
        // The complete screen starts inactive; LevelExit is handed the screen, and the screen's
        // Restart button calls RestartLevel.
        GameObject screen = Obj("Level Complete Screen", null, false);
        LevelCompleteScreen complete = Add<LevelCompleteScreen>(screen, ("timer", timer));
        Text("Title", screen).text = "Level complete";
        Button("Restart Button", screen, complete.RestartLevel);
        Text("Time", screen);
        // The exit trigger covers x 33.5 to 34.5 and y 0 to 2 on Ground C. It lies left of the
        // laser at x 46, so the route through the second area runs left from B at x 56.
        Add<LevelExit>(Area("Level Exit", new Vector2(34, 0), new Vector2(1, 2)), ("levelCompleteScreen", screen));
    }

    /// <summary>A block of footing: a box collider, on a body of the given type unless it stands still.</summary>
    public static GameObject Solid(string name, Vector2 center, Vector2 size, RigidbodyType2D type = RigidbodyType2D.Static)
    {
        GameObject go = Obj(name, center);
        go.layer = Footing;
        // A static block gets no Rigidbody2D at all, since a collider without a body already stays
        // put in Unity.
        if (type != RigidbodyType2D.Static) Add<Rigidbody2D>(go, ("bodyType", type));
        Add<BoxCollider2D>(go, ("size", size));
        return go;
    }

    /// <summary>A trigger box standing on the object's position.</summary>
    private static GameObject Area(string name, Vector2 at, Vector2 size)
    {
        GameObject go = Obj(name, at);
        // The offset raises the box by half its height, so 'at' is its bottom edge: the exit at y
        // 0 with height 2 spans y 0 to 2.
        Add<BoxCollider2D>(go, ("isTrigger", true), ("size", size), ("offset", new Vector2(0, size.y / 2)));
        return go;
    }

    /// <summary>A kinematic block of footing that MovingObject takes along the path, from its first point.</summary>
    private static void Platform(string name, Vector2 size, bool loops, params Vector2[] path)
    {
        // path[0] is both the starting centre and the first point of the path, so the path needs
        // at least one point. The list handed on is a copy of the array.
        Add<MovingObject>(Solid(name, path[0], size, RigidbodyType2D.Kinematic), ("movementSpeed", 2f),
            ("movementPath", new List<Vector2>(path)), ("loops", loops), ("waitAtGoalDuration", 1f));
    }

    /// <summary>A character whose pivot is at its feet: its box is offset up by half its height.</summary>
    public static T Character<T>(string name, Vector2 at, string tag, int layer, float maxSpeed, params Tags[] killedBy) where T : CharacterController2D, new()
    {
        GameObject go = Obj(name, at);
        go.tag = tag;
        go.layer = layer;
        Add<SpriteRenderer>(go, ("sprite", new Sprite(name)));
        Add<Rigidbody2D>(go);
        // The 0.8 by 1 box with offset 0.5 reaches from the pivot up to y 1, the characterHeight
        // passed below.
        Add<BoxCollider2D>(go, ("size", new Vector2(0.8f, 1f)), ("offset", new Vector2(0, 0.5f)));
        return Add<T>(go, ("killedBy", new List<Tags>(killedBy)), ("maxMoveSpeed", maxSpeed), ("characterHeight", 1f));
    }

    /// <summary>
    /// Hero and Goomba return null once their object is gone, because ?. stops before GetComponent;
    /// Gun, Beam and At need their object to exist.
    /// </summary>
    public static CharacterController2D Hero { get { return GameObject.Find("Player")?.GetComponent<CharacterController2D>(); } }
    public static AI_CharacterController2D Goomba { get { return GameObject.Find("Goomba")?.GetComponent<AI_CharacterController2D>(); } }
    public static Gun Gun { get { return GameObject.Find("Gun").GetComponent<Gun>(); } }
    public static LineRenderer Beam { get { return GameObject.Find("Laser").GetComponent<LineRenderer>(); } }
    public static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>Runs frames until the condition holds; false if it never did.</summary>
    public static bool Until(Func<bool> condition, int maxFrames = 1000)
    {
        // The condition is checked before each frame and once more after the last, so a condition
        // that already holds costs no frame, and at most maxFrames frames run.
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }

    /// <summary>Holds the key until the condition holds, then lets go.</summary>
    public static void Hold(KeyCode key, Func<bool> until, int maxFrames = 1000)
    {
        Host.Hold(key);
        // Until's result is ignored, so the key is released whether or not the condition came
        // true.
        Until(until, maxFrames);
        Host.Release(key);
    }

    /// <summary>Runs left or right until past x, then lets go and waits until the player stands still.</summary>
    public static void RunTo(float x)
    {
        float from = Hero.transform.position.x;
        // The direction is chosen once, from the start: going from x 0 to 4 holds D until x >= 4;
        // going from 56 to 52 holds A until x <= 52.
        Hold(x > from ? KeyCode.D : KeyCode.A, () => x > from ? Hero.transform.position.x >= x : Hero.transform.position.x <= x);
        // Waits up to 200 frames for the player to have footing and a speed under 0.01, so the x
        // read after RunTo is where he came to rest.
        Until(() => Hero.hasFooting && Mathf.Abs(Hero.GetXVelocity()) < 0.01f, 200);
    }

    /// <summary>
    /// The laser counts as on when the line's end point differs from its start.
    /// </summary>
    public static bool LaserOn { get { return Beam.GetPosition(1) != Beam.GetPosition(0); } }

    /// <summary>Waits out a death: until the character is removed, or respawned and moving again.</summary>
    public static void Respawn(CharacterController2D c) { Until(() => c == null || c.alive && c.GetComponent<Rigidbody2D>().simulated, 200); }

    /// <summary>Runs left into teleporter A, which sends the player to B in the second area.</summary>
    public static void ToSecondArea()
    {
        // The first area ends at x 20, so x passing 30 means teleporter A has moved the player to
        // B at x 56 on Ground C.
        Hold(KeyCode.A, () => Hero.transform.position.x > 30);
        Until(() => Mathf.Abs(Hero.GetXVelocity()) < 0.01f, 200);
    }

    /// <summary>Waits for the crusher at its top, then runs under it to stop before the laser.</summary>
    public static void PassCrusher()
    {
        // Waits for the crusher's top stop, then runs from B to x 48.5. That passes under the
        // crusher while it is up and stops short of the laser at x 46.
        Until(() => At("Crusher").y >= 3.5f);
        RunTo(48.5f);
    }

    /// <summary>From the start through the second area to the level exit.</summary>
    public static void ToExit()
    {
        ToSecondArea();
        PassCrusher();
        // Waiting for an on phase to start and then end puts the player at the start of a full
        // one-second off phase. Holding A then crosses under the laser and ends once
        // Player.inputEnabled reads false.
        Until(() => LaserOn);
        Until(() => !LaserOn);
        Hold(KeyCode.A, () => !Player.inputEnabled);
    }

    public static void Play()
    {
        // Reset comes first, so Register runs again before the scene is loaded. The one frame
        // after Load comes before Hero is read.
        Host.Reset();
        Register();
        Host.Load("platformer");
        Host.Frame();
        CharacterController2D hero = Hero;
        Func<Vector3, string> x = p => p.x.ToString("0.00");

        Host.Hold(KeyCode.D);
        Host.Frames(5);
        float speed = hero.GetXVelocity();
        // LeftShift is tapped mid-run, and the speed and Host's error count are printed before and
        // after.
        Host.Tap(KeyCode.LeftShift);
        Console.WriteLine("LeftShift while running: speed " + speed.ToString("0.00") + " -> " + hero.GetXVelocity().ToString("0.00") + ", errors " + Host.errors.Count);
        Host.Frames(24);
        Console.WriteLine("run right: x " + x(hero.transform.position) + ", speed " + hero.GetXVelocity().ToString("0.00") + ", facing " + hero.facingDirection);
        Host.Release(KeyCode.D);
        int frames = 0;
        // Counts the frames, after the key is released, until the speed is no longer positive.
        for (; hero.GetXVelocity() > 0; frames++) Host.Frame();
        Console.WriteLine("let go: high friction, stands still after " + frames + " frames at x " + x(hero.transform.position));
        // Push measures the speed gained in 5 frames of A, once on the ground and once just after
        // a jump. The second Space, tapped in the air, is judged by the vertical speed before and
        // after it.
        float ground = Push(KeyCode.A, 5);
        // Waits for an exact stop before the jump, so the second push also starts from rest.
        Until(() => hero.GetXVelocity() == 0);
        Host.Tap(KeyCode.Space);
        float air = Push(KeyCode.A, 5);
        float rise = hero.GetYVelocity();
        Host.Tap(KeyCode.Space);
        Console.WriteLine("left, 5 frames: speed " + ground.ToString("0.00") + " on the ground, " + air.ToString("0.00") + " after a jump; facing " + hero.facingDirection
            + "; Space in the air: rise " + rise.ToString("0.00") + " -> " + hero.GetYVelocity().ToString("0.00"));
        float peak = Peak(hero, 100);
        Console.WriteLine("jump peak " + peak.ToString("0.00") + ", back on the ground: " + hero.hasFooting);

        AI_CharacterController2D goomba = Goomba;
        RunTo(4f);
        // From the pit's left edge, the goomba facing right and then left is taken as its turn at
        // the pit's right wall, where Ground B starts at x 14.
        Until(() => goomba.facingDirection == Vector2.right);
        Until(() => goomba.facingDirection == Vector2.left);
        Console.WriteLine("player at the pit's edge, x " + x(hero.transform.position) + "; the goomba turns at the right wall, x " + x(goomba.transform.position)
            + ", and sees him: " + goomba.PlayerLineOfSightCheck(45));
        Until(() => goomba.facingDirection == Vector2.right);
        Console.WriteLine("goomba turns at the left wall, x " + x(goomba.transform.position) + ": sees him " + goomba.PlayerLineOfSightCheck(45)
            + ", ground in front " + goomba.HasGroundInFront() + ", obstacle height ahead " + goomba.FrontObstacleHeight() + ", behind " + HeightBehind(goomba));
        goomba.TimeSwitch(0);
        // Prints the switch right after TimeSwitch(0), then whether it turns true within 15
        // frames.
        Console.WriteLine("TimeSwitch(0): switch " + goomba.timedSwitches[0] + ", 0.3 s later " + Until(() => goomba.timedSwitches[0], 15));
        float floor = goomba.transform.position.y;
        goomba.JumpSpecificHeight(1, 0.5f, 0.3f);
        // The peak over 15 frames minus the foot height before the jump gives the height reached,
        // for comparison with the 0.5 asked for.
        peak = Peak(goomba, 15) - floor;
        Console.WriteLine("JumpSpecificHeight 0.5 in 0.3 s: peak " + peak.ToString("0.00") + ", ground in front up there " + goomba.HasGroundInFront());

        // Holding D until footing is lost walks the player off the edge into the pit, where the
        // goomba, tagged Enemy, kills him.
        Hold(KeyCode.D, () => !hero.hasFooting);
        Until(() => !hero.alive);
        // The material is read once and read again after respawn, so both _Dissolve values come
        // from the same material.
        Material look = hero.GetComponent<SpriteRenderer>().material;
        Console.WriteLine("into the pit: the goomba touches the player at x " + x(hero.transform.position) + ", particles playing " + hero.GetComponentInChildren<ParticleSystem>().isPlaying);
        Host.Seconds(0.5f);
        Console.WriteLine("dissolving: _Dissolve " + look.GetFloat("_Dissolve").ToString("0.00"));
        Respawn(hero);
        Console.WriteLine("respawned at " + hero.transform.position + ", _Dissolve " + look.GetFloat("_Dissolve").ToString("0.00"));

        RunTo(4f);
        // The goomba must be standing past x 9 before the gun aims 0.5 above its feet, the middle
        // of its box.
        Until(() => goomba.hasFooting && goomba.transform.position.x > 9);
        Gun.PointAt(goomba.transform.position + new Vector3(0, 0.5f));
        Rigidbody2D shot = Fire();
        Host.Frame();
        Console.WriteLine("gun aimed at the goomba fires: bullet at " + shot.transform.position + ", speed " + shot.velocity.magnitude.ToString("0.00")
            + "; pulled again at once: " + (Fire() == null ? "no bullet" : "a bullet"));
        Until(() => shot == null, 100);
        Console.WriteLine("the bullet hits the goomba and is removed; goomba alive " + goomba.alive);
        Respawn(goomba);
        Console.WriteLine("the goomba dissolves and, with no respawn point, is removed: " + (Goomba == null));
        // Turning the aim by 180 degrees from the goomba on the right points the gun left, toward
        // the kill box.
        Gun.RotateByAngle(180);
        shot = Fire();
        // Stops when the bullet is removed or has passed x -11.5, the kill box's right edge.
        Until(() => shot == null || shot.transform.position.x < -11.5f);
        Console.WriteLine("a bullet fired left enters the kill box at x " + x(shot.transform.position) + " and is removed: " + Until(() => shot == null, 2));

        ToSecondArea();
        Host.Seconds(1f);
        Console.WriteLine("teleporter A sends the player to B, x 56: a second later he is at x " + x(hero.transform.position));
        RunTo(52f);
        // The crusher's box spans x 50.25 to 51.75; the line tells whether he dies within 1000
        // frames of stopping there.
        Console.WriteLine("he stops under the crusher at x " + x(hero.transform.position) + (Until(() => !hero.alive) ? "; it comes down to y "
            + At("Crusher").y.ToString("0.00") + " and squashes him" : ""));
        Respawn(hero);

        ToSecondArea();
        PassCrusher();
        Console.WriteLine("back through the teleporter, under the crusher while it is up, to x " + x(hero.transform.position));
        // Waiting for off and then on lines up with the start of an on phase, so the two times
        // printed are one phase apart.
        Until(() => !LaserOn);
        Until(() => LaserOn);
        Console.WriteLine("the laser switches on at " + Time.time.ToString("0.00") + " s: its beam stops on the ground at " + Beam.GetPosition(1));
        Until(() => !LaserOn);
        Console.WriteLine("off at " + Time.time.ToString("0.00") + " s");
        Until(() => LaserOn);
        // Walking left while the beam is on reaches the beam, which kills him because Laser is one
        // of his killedBy tags.
        Hold(KeyCode.A, () => !hero.alive);
        Console.WriteLine("he walks into the beam: it stops on his head at " + Beam.GetPosition(1) + ", and he dissolves");
        Respawn(hero);

        ToExit();
        Console.WriteLine("level exit at " + Time.time.ToString("0.00") + " s: time scale " + Time.timeScale + ", input " + Player.inputEnabled
            + ", the screen shows " + Find("Time"));
        // Holding right for a second after the exit shows whether the player still moves once
        // input reads false.
        Host.Hold(KeyCode.D);
        Host.Seconds(1f);
        Host.Release(KeyCode.D);
        Console.WriteLine("a second later, holding right: player at x " + x(hero.transform.position) + ", timer " + Find("Timer"));
        Click("Restart Button");
        Host.Frames(10);
        Console.WriteLine("restart: player at " + Hero.transform.position + ", goomba back " + (Goomba != null) + ", time scale " + Time.timeScale + ", timer " + Find("Timer"));
    }

    /// <summary>Holds the key for the frames given; the gain in the player's speed.</summary>
    public static float Push(KeyCode key, int frames)
    {
        float from = Hero.GetXVelocity();
        Host.Hold(key);
        Host.Frames(frames);
        Host.Release(key);
        // Returns the absolute change, so a push to the left also comes out positive.
        return Mathf.Abs(Hero.GetXVelocity() - from);
    }

    /// <summary>The highest the character's feet get in the frames given.</summary>
    public static float Peak(CharacterController2D c, int frames)
    {
        // Starts from the current height, so if the character only falls, Peak returns the
        // starting height.
        float peak = c.transform.position.y;
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            peak = Mathf.Max(peak, c.transform.position.y);
        }
        return peak;
    }

    /// <summary>The obstacle height behind the goomba, as an AI turning round would measure it.</summary>
    public static int HeightBehind(AI_CharacterController2D ai)
    {
        // Flipping twice leaves the goomba facing as before; the front reading taken in between
        // measures what is behind it.
        ai.FlipCharacter();
        int height = ai.FrontObstacleHeight();
        ai.FlipCharacter();
        return height;
    }

    /// <summary>Pulls the gun's trigger; the bullet it fired, if any (named apart from those fired before).</summary>
    public static Rigidbody2D Fire()
    {
        Gun.PullTrigger();
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        if (bullet == null) return null;
        // Renaming takes this bullet out of the "Bullet(Clone)" search, so the next Fire finds
        // only a bullet its own trigger pull made.
        bullet.name = "Bullet " + Host.log.Count;
        return bullet.GetComponent<Rigidbody2D>();
    }

    public static string Find(string textName) { return GameObject.Find(textName).GetComponent<TMP_Text>().text; }
}
