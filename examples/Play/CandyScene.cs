// The candy game's scene, laid out as its scene file would be, and a play that watches Main spill the
// candies and the arm carry each one to the depot.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using static Layout;

public static class CandyScene
{
    public const int Candies = 40;
    public static readonly Vector3 DepotPosition = new Vector3(-2f, 2f, 6f);

    /// <summary>What the play saw of one candy: when and where it appeared, its largest move in a frame,
    /// where it was last and when it was gone.</summary>
    public class Candy
    {
        public float seenAt, goneAt = -1f, maxStep;
        public Vector3 spawn, last;
    }

    public static void Register()
    {
        Host.AddScene("candy", Lay);
    }

    private static void Lay()
    {
        GameObject target = At(Obj("ik_target"), new Vector3(0f, 5f, 6f));
        Obj("Cube_target");
        // The template Main copies: it stays in the scene, its constraint off and following the arm's target.
        GameObject candy = At(Obj("candy"), new Vector3(6f, 4f, 16f));
        Add<Rigidbody>(candy);
        PositionConstraint constraint = Add<PositionConstraint>(candy);
        constraint.enabled = false;
        constraint.AddSource(new ConstraintSource { sourceTransform = target.transform, weight = 1f });
        At(Obj("depot"), DepotPosition);
        Add<Main>(Obj("Main"));
    }

    private static GameObject At(GameObject go, Vector3 position)
    {
        go.transform.position = position;
        return go;
    }

    /// <summary>Runs frames until every candy that appeared is gone (or maxFrames ran), watching
    /// candy0 to candy39 each frame; calls gone as each one goes.</summary>
    public static Dictionary<int, Candy> Watch(int maxFrames, Action<int, Candy> gone = null)
    {
        Dictionary<int, Candy> seen = new Dictionary<int, Candy>();
        for (int frame = 0; frame < maxFrames; frame++)
        {
            int alive = 0;
            for (int i = 0; i < Candies; i++)
            {
                GameObject c = GameObject.Find("candy" + i);
                seen.TryGetValue(i, out Candy candy);
                if (c != null)
                {
                    alive++;
                    Vector3 p = c.transform.position;
                    if (candy == null) seen[i] = new Candy { seenAt = Time.time, spawn = p, last = p };
                    else
                    {
                        candy.maxStep = Mathf.Max(candy.maxStep, Vector3.Distance(p, candy.last));
                        candy.last = p;
                    }
                }
                else if (candy != null && candy.goneAt < 0f)
                {
                    candy.goneAt = Time.time;
                    gone?.Invoke(i, candy);
                }
            }
            if (alive == 0 && seen.Count > 0) break;
            Host.Frame();
        }
        return seen;
    }

    public static void Play()
    {
        Host.Reset();
        Register();
        Host.Load("candy");
        Host.Frame();
        Dictionary<int, Candy> candies = Watch(20000, (i, c) =>
        {
            if ((i + 1) % 5 == 0)
                Console.WriteLine("t=" + c.goneAt.ToString("0.00") + "s: candy" + i + " from " + c.spawn + " last seen at " + c.last + ", then gone");
        });
        Console.WriteLine("spilled " + candies.Count + " candies, one a frame: candy0 at t=" + candies[0].seenAt.ToString("0.00") + "s in "
            + candies[0].spawn + ", candy39 at t=" + candies[Candies - 1].seenAt.ToString("0.00") + "s in " + candies[Candies - 1].spawn);
        int left = 0;
        for (int i = 0; i < Candies; i++) if (GameObject.Find("candy" + i)) left++;
        Console.WriteLine("candies left: " + left + ", arm's target at " + GameObject.Find("ik_target").transform.position
            + ", errors: " + Host.errors.Count);
    }
}
