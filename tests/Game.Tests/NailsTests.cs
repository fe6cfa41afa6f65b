/*
 * Runs the nails scene and its level menu through xUnit facts, checking nail spawning and
 * bouncing, lives lost on the ground, the countdown timer, the recolour and faster fall at zero,
 * menu navigation and the scrolling background. Each fact reloads its scene with Start.Scene
 * before acting, so none relies on another's state. Each fact ends by requiring Host.errors to be
 * empty, so any error logged during play fails it.
 */
using UnityEngine;
using Xunit;
using static Layout;

public class NailsTests
{
    [Fact]
    public void NailsSpawnBounceOffThePlayerAndCostALifeOnTheGround()
    {
        Start.Scene(NailsScene.Register, "nails");
        // The timer text starts at "20", and a later check compares it with 20 minus Time.time.
        Assert.Equal("20", NailsScene.Timer());

        NailsScene.CatchNails(1.5f);
        GameObject first = GameObject.Find("Nails(Clone)");
        // A new nail appears at one of three x positions, -5, 0 or 5, and is launched straight up
        // at speed 10.
        Assert.Contains(first.transform.position.x, new[] { -5f, 0f, 5f });
        Assert.Equal(new Vector2(0, 10), first.GetComponent<Rigidbody2D>().velocity);

        // Once the player steps aside, the first nail is gone and lives are still 3. The next nail
        // spawns near y 3 and is destroyed within 1.5 s, costing a life.
        NailsScene.StepAside();
        Assert.False(first);
        Assert.Equal(3, NailsScene.Manager().lives);
        Assert.True(PlatformerScene.Until(() => GameObject.Find("Nails(Clone)")));
        GameObject second = GameObject.Find("Nails(Clone)");
        Assert.InRange(second.transform.position.y, 2.9f, 3f);
        Host.Seconds(1.5f);
        Assert.False(second);
        Assert.Equal(2, NailsScene.Manager().lives);
        // The shown timer must equal 20 minus elapsed time to one decimal place.
        Assert.Equal(20 - Time.time, float.Parse(NailsScene.Timer()), 1);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtTimerZeroBackgroundsRecolourAndNewNailsFallFasterUntilNoLivesLoadScene1()
    {
        Start.Scene(NailsScene.Register, "nails");
        // 20.2 s runs past the 20-second timer. Both background tiles must then share one
        // non-white colour, and the nail prefab's gravityScale must be 1.2.
        NailsScene.CatchNails(20.2f);
        Color c = GameObject.Find("Background").GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(Color.white, c);
        Assert.Equal(c, GameObject.Find("Background2").GetComponent<SpriteRenderer>().color);
        Assert.Equal(1.2f, NailsScene.Nails.GetComponent<Rigidbody2D>().gravityScale, 4);

        NailsScene.StepAside();
        Host.Seconds(1f);
        Assert.Equal(1.2f, GameObject.Find("Nails(Clone)").GetComponent<Rigidbody2D>().gravityScale, 4);
        // Eight more seconds use up the remaining lives and load scene 1. The prefab's
        // gravityScale must be back at 1 there, so the faster fall does not carry over to the next
        // run.
        Host.Seconds(8f);
        Assert.Equal(1, NailsScene.Scene());
        Assert.Equal(1f, NailsScene.Nails.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MenuKeysAndButtonsPickLevelsAndQuit()
    {
        Start.Scene(NailsScene.Register, "nails menu");
        Click("Level 2");
        // Each level button loads the scene of that number and stores the same number in
        // MenuScript.level.
        Assert.Equal((2, 2), (NailsScene.Scene(), MenuScript.level));
        Host.Load("nails menu");
        Click("Level 3");
        Assert.Equal((3, 3), (NailsScene.Scene(), MenuScript.level));
        foreach (KeyCode key in new[] { KeyCode.KeypadEnter, KeyCode.Space })
        {
            Host.Load("nails menu");
            // level is reset to 0 first, so the check shows that each key sets it to 1 while the
            // active scene number stays 0.
            MenuScript.level = 0;
            Host.Tap(key);
            Assert.Equal((0, 1), (NailsScene.Scene(), MenuScript.level));
        }
        Host.Load("nails menu");
        Click("Quit");
        Assert.True(Host.quitRequested);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BackgroundScrollsAndRecyclesTilesInAllFourDirections()
    {
        foreach (Direction dir in new[] { Direction.Left, Direction.Right, Direction.Down, Direction.Up })
        {
            Start.Scene(NailsScene.Register, "nails");
            // d is the unit vector for the direction. size is the tile length along it: 16 for
            // horizontal scrolling and 10 for vertical.
            Vector2 d = dir == Direction.Left ? Vector2.left : dir == Direction.Right ? Vector2.right : dir == Direction.Down ? Vector2.down : Vector2.up;
            float size = d.x != 0 ? 16 : 10;
            ScrollingBackground scroller = Object.FindObjectOfType<ScrollingBackground>();
            scroller.Dir = dir;
            scroller.Speed = 10;
            Transform a = GameObject.Find("Background").transform, b = GameObject.Find("Background2").transform;
            a.position = Vector2.zero;
            // b starts one tile behind a, so the two tiles touch.
            b.position = -d * size;
            // At speed 10 for 1.8 s a tile moves 18, more than one tile length, so a leaves the
            // view and is recycled.
            Host.Seconds(1.8f);
            // b has moved 18 along the direction; a left the view and now follows b.
            Assert.Equal(0f, Vector2.Distance(b.position, -d * size + d * 18), 2);
            // Example for Left: d is (-1, 0), so b ends at 16 - 18 = -2. a must then sit at -2 +
            // 16 = 14, one tile further along.
            Assert.Equal(0f, Vector2.Distance(a.position, (Vector2)b.position - d * size), 2);
        }
        Assert.Empty(Host.errors);
    }
}
