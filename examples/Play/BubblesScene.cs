// The bubble game's scene, laid out as its scene file would be, and a scripted play through it: the
// cannon fires its colour queue at a fish's bubble until it pops, and the boot below catches the fish.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using static Layout;

public static class BubblesScene
{
    public static void Register()
    {
        Host.AddScene("bubbles", Lay);
    }

    private static void Lay()
    {
        GameObject audio = Obj("Audio Manager");
        Add<AudioManager>(audio,
            ("bubblePopSound", Add<AudioSource>(audio, ("playOnAwake", false), ("clip", Clip("bubble pop", 0.5f)))),
            ("bubbleHitSound", Add<AudioSource>(audio, ("playOnAwake", false), ("clip", Clip("bubble hit", 0.5f)))),
            ("fishCaughtSound", Add<AudioSource>(audio, ("playOnAwake", false), ("clip", Clip("fish caught", 0.5f)))));

        GameObject bullet = Obj("Bullet");
        bullet.tag = "Bullet";
        Add<SpriteRenderer>(bullet, ("color", Color.yellow));
        Add<BoxCollider2D>(bullet, ("isTrigger", true), ("size", new Vector2(0.3f, 0.3f)));
        Add<BulletBehaviour>(bullet, ("rb2D", Add<Rigidbody2D>(bullet, ("gravityScale", 0f))), ("bulletSpeed", 10f), ("Color", ColorType.Yellow));
        Host.Prefab(bullet);

        GameObject cannon = Obj("Cannon", new Vector2(0, -4));
        Add<AudioSource>(cannon, ("playOnAwake", false), ("clip", Clip("cannon shot", 0.3f)));
        Add<CannonBehaviour>(cannon, ("bullet", bullet),
            ("ammunition1", Add<SpriteRenderer>(Obj("Ammunition 1", cannon))),
            ("ammunition2", Add<SpriteRenderer>(Obj("Ammunition 2", cannon))),
            ("ammunition3", Add<SpriteRenderer>(Obj("Ammunition 3", cannon))));

        // The fish prefab: its body carries the bubble's collider too; the spawner sets its direction.
        GameObject fish = Obj("Fish");
        Rigidbody2D fishBody = Add<Rigidbody2D>(fish, ("gravityScale", 0f));
        Add<BoxCollider2D>(fish, ("isTrigger", true), ("size", new Vector2(1f, 0.6f)));
        FishBehaviour fishScript = Add<FishBehaviour>(fish, ("rb", fishBody), ("horizontalSpeed", 2f), ("vertikalSpeed", 0.5f),
            ("vertikalMinMoveRange", 0.3f), ("vertikalMaxMoveRange", 0.8f), ("directionValue", 1));
        GameObject bubble = Obj("Bubble", fish);
        Add<SpriteRenderer>(bubble);
        Add<BoxCollider2D>(bubble, ("isTrigger", true), ("size", new Vector2(1.2f, 1.2f)));
        Add<BubbleBehaviour>(bubble, ("fishRB", fishBody));
        Host.Prefab(fish);
        Add<BubbleSpawner>(Obj("Bubble Spawner", new Vector2(-8, 2)), ("fishScript", fishScript), ("fishBubble", fish),
            ("spawnRate", 3f), ("spawnRadius", 1f), ("directionalValue", 1));

        GameObject boot = Obj("Boot", new Vector2(0, -5));
        boot.tag = "Boot";
        Add<BoxCollider2D>(boot, ("isTrigger", true), ("size", new Vector2(20f, 1f)));
    }

    public static CannonBehaviour Cannon() { return UnityEngine.Object.FindObjectOfType<CannonBehaviour>(); }

    /// <summary>What a PlayerInput does on the fire action: calls Shoot with the phase; then a frame runs.</summary>
    public static void Fire(InputActionPhase phase = InputActionPhase.Started)
    {
        Cannon().Shoot(new InputAction.CallbackContext(phase));
        Host.Frame();
    }

    /// <summary>Runs frames until the spawner's next fish is out, and names it "Fish n" to tell it apart.</summary>
    public static FishBehaviour NextFish(int n, int maxFrames = 500)
    {
        for (int i = 0; i < maxFrames && GameObject.Find("Fish(Clone)") == null; i++) Host.Frame();
        GameObject fish = GameObject.Find("Fish(Clone)");
        if (fish == null) return null;
        fish.name = "Fish " + n;
        return fish.GetComponent<FishBehaviour>();
    }

    /// <summary>Runs frames until a bullet fired now would meet the fish's bubble above the cannon.</summary>
    public static void AwaitInLine(FishBehaviour fish, int maxFrames = 500)
    {
        Vector3 muzzle = Cannon().transform.position;
        float speed = Get<float>(Get<GameObject>(Cannon(), "bullet").GetComponent<BulletBehaviour>(), "bulletSpeed");
        Rigidbody2D body = fish.GetComponent<Rigidbody2D>();
        for (int i = 0; i < maxFrames; i++)
        {
            Vector3 at = fish.transform.position;
            if (at.x + body.linearVelocityX * (at.y - muzzle.y) / speed >= muzzle.x - 0.3f) return;
            Host.Frame();
        }
    }

    /// <summary>Fires a shot every five frames until the fish's bubble pops, naming each bullet "Shot n" and
    /// telling each hit: a bullet is gone when it hit the bubble.</summary>
    public static void VolleyAt(FishBehaviour fish, Action<string> say, int maxFrames = 100)
    {
        BubbleBehaviour bubble = fish.GetComponentInChildren<BubbleBehaviour>();
        List<BulletBehaviour> shots = new List<BulletBehaviour>();
        int hp = bubble.HP, score = Scoreboard.Score, fired = 0;
        for (int i = 0; i < maxFrames && bubble != null; i++)
        {
            if (i % 5 == 0)
            {
                Fire();
                BulletBehaviour shot = GameObject.Find("Bullet(Clone)").GetComponent<BulletBehaviour>();
                shot.name = "Shot " + ++fired;
                shots.Add(shot);
                say(shot.name + ": " + shot.Color + ", queue now " + string.Join(" ", Cannon().ammunitionColors)
                    + (Cannon().GetComponent<AudioSource>().isPlaying ? ", cannon sound" : ""));
            }
            else Host.Frame();
            foreach (BulletBehaviour shot in shots.ToArray())
            {
                if (shot != null) continue;
                shots.Remove(shot);
                say("  " + shot.name + " hit: bubble HP " + hp + " -> " + (bubble != null ? bubble.HP + " " + bubble.GetComponent<SpriteRenderer>().color : "popped")
                    + ", score " + score + " -> " + Scoreboard.Score + ", sound " + LastSound());
            }
            if (bubble != null) hp = bubble.HP;
            score = Scoreboard.Score;
        }
    }

    /// <summary>Runs frames until the fish is gone (caught) or the frames run out.</summary>
    public static void AwaitCatch(FishBehaviour fish, int maxFrames = 300)
    {
        for (int i = 0; i < maxFrames && fish != null; i++) Host.Frame();
    }

    /// <summary>The AudioManager's source that started last, of those playing.</summary>
    public static string LastSound()
    {
        AudioManager m = AudioManager.Instance;
        AudioSource last = null;
        foreach (AudioSource s in new[] { m.bubblePopSound, m.bubbleHitSound, m.fishCaughtSound })
            if (s.isPlaying && (last == null || s.time < last.time)) last = s;
        return last == null ? "none" : last.clip.name;
    }

    public static void Play()
    {
        Host.Reset();
        Register();
        Host.Load("bubbles");
        FishBehaviour fish = NextFish(1);
        BubbleBehaviour bubble = fish.GetComponentInChildren<BubbleBehaviour>();
        Host.Frame();
        Console.WriteLine("fish 1: " + fish.FishColor + " at " + fish.transform.position + ", bubble HP " + bubble.HP);
        FishBehaviour next = NextFish(2);
        Console.WriteLine("fish 2 at t=" + Time.time.ToString("0.00") + ": " + next.FishColor + " at " + next.transform.position);
        AwaitInLine(fish);
        Console.WriteLine("fish 1 in line at " + fish.transform.position);
        VolleyAt(fish, Console.WriteLine);
        Rigidbody2D body = fish.GetComponent<Rigidbody2D>();
        Console.WriteLine("fish 1 drops: gravity " + body.gravityScale + ", velocity " + body.velocity);
        int score = Scoreboard.Score;
        AwaitCatch(fish);
        Console.WriteLine("boot: fish 1 " + (fish == null ? "caught" : "still out") + ", score " + score + " -> " + Scoreboard.Score + ", sound " + LastSound());
    }
}
