/*
 * Checks the bubbles scene by driving the host's frame loop. It covers firing from the cannon's
 * ammunition queue, fish spawning and bobbing, bubbles that lose HP, score and colour when hit,
 * pops that drop the fish, and the boot catching it. Each test reloads the scene with Start.Scene,
 * works through the BubblesScene helpers, and ends by requiring an empty Host.errors. Scores are
 * read just before the action and checked as a difference, so they don't depend on the starting
 * value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Layout;

public class BubblesTests
{
    /// <summary>
    /// Maps each ColorType to the Color a sprite renderer must show for it, so colour checks can
    /// compare a renderer's colour with a colour type.
    /// </summary>
    private static readonly Dictionary<ColorType, Color> Shown = new Dictionary<ColorType, Color>
    {
        { ColorType.Red, Color.red }, { ColorType.Blue, Color.blue }, { ColorType.Green, Color.green }, { ColorType.Yellow, Color.yellow },
    };

    /// <summary>The scene's own AudioManager, not one a singleton might have kept.</summary>
    private static AudioManager Sound() { return Object.FindObjectOfType<AudioManager>(); }

    /// <summary>
    /// The prefab the cannon clones, reached through Get with the name bullet; its colour is
    /// checked again after firing.
    /// </summary>
    private static BulletBehaviour BulletPrefab() { return Get<GameObject>(BubblesScene.Cannon(), "bullet").GetComponent<BulletBehaviour>(); }

    [Fact]
    public void PressShiftsTheQueueFiresAndTheBulletRises()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        CannonBehaviour cannon = BubblesScene.Cannon();
        // Slot 1 holds the colour the next shot carries, as the Red bullet check below shows;
        // after the shot, slots 1 and 2 move down to 0 and 1.
        cannon.ammunitionColors[1] = ColorType.Red;
        ColorType[] before = (ColorType[])cannon.ammunitionColors.Clone();
        ColorType carried = BulletPrefab().Color;

        BubblesScene.Fire();

        Assert.Equal(new[] { before[1], before[2] }, new[] { cannon.ammunitionColors[0], cannon.ammunitionColors[1] });
        for (int i = 0; i < 3; i++)
            Assert.True(Shown[cannon.ammunitionColors[i]] == Get<SpriteRenderer>(cannon, "ammunition" + (i + 1)).color);
        // The prefab keeps its colour, so the shot's colour goes only onto the clone.
        Assert.Equal(carried, BulletPrefab().Color);
        Assert.True(cannon.GetComponent<AudioSource>().isPlaying);
        BulletBehaviour bullet = GameObject.Find("Bullet(Clone)").GetComponent<BulletBehaviour>();
        Assert.Equal(ColorType.Red, bullet.Color);
        Assert.True(Color.red == bullet.GetComponent<SpriteRenderer>().color);
        float y = bullet.transform.position.y;
        // Ten frames make 0.2 s, so each frame is 0.02 s; at 10 units per second the bullet rises
        // exactly 2 units, and its velocity stays 10, so nothing slows it.
        Host.Frames(10);
        Assert.Equal(10f, bullet.GetComponent<Rigidbody2D>().linearVelocityY);
        Assert.Equal(y + 10f * 0.2f, bullet.transform.position.y, 3);
        Assert.Equal(cannon.transform.position.x, bullet.transform.position.x);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OnlyThePressFires()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        ColorType[] before = (ColorType[])BubblesScene.Cannon().ammunitionColors.Clone();

        // Every phase except the one Fire() uses by default; none of them may spawn a bullet,
        // shift the queue or play the cannon's sound.
        foreach (InputActionPhase phase in new[] { InputActionPhase.Performed, InputActionPhase.Canceled, InputActionPhase.Waiting })
            BubblesScene.Fire(phase);

        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Assert.Equal(before, BubblesScene.Cannon().ammunitionColors);
        Assert.False(BubblesScene.Cannon().GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SpawnerReleasesAFishWithABubbleEverySpawnRate()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        Assert.NotNull(BubblesScene.NextFish(1, 0));

        // No second fish at 2.9 s but one by 3.1 s puts the spawn rate between the two, so 3 s
        // passes.
        Host.Seconds(2.9f);
        Assert.Null(BubblesScene.NextFish(2, 0));
        Host.Seconds(0.2f);
        FishBehaviour fish = BubblesScene.NextFish(2, 0);

        Assert.NotNull(fish);
        Assert.InRange(fish.transform.position.y, 2f - 1f, 2f + 1f);
        Assert.Equal(1, fish.directionValue);
        BubbleBehaviour bubble = fish.GetComponentInChildren<BubbleBehaviour>();
        Assert.Equal(ColorIntMap.ColorToIntValue[fish.FishColor], bubble.HP);
        Assert.True(Shown[fish.FishColor] == bubble.GetComponent<SpriteRenderer>().color);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FishBobsBetweenItsBordersAndSwimsItsWay()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        FishBehaviour fish = BubblesScene.NextFish(1);
        float top = Get<Vector3>(fish, "topBorderVertikalPosition").y, bottom = Get<Vector3>(fish, "bottomBorderVertikalPosition").y;
        float x = fish.transform.position.x, low = float.MaxValue, high = float.MinValue;

        // 250 frames of 0.02 s make 5 s. At the 2 units per second the check implies, that is 10
        // units along x. The vertical bounds allow one frame's overshoot of 0.011 past each
        // border.
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            low = Mathf.Min(low, fish.transform.position.y);
            high = Mathf.Max(high, fish.transform.position.y);
        }

        Assert.InRange(low, bottom - 0.011f, bottom);
        Assert.InRange(high, top, top + 0.011f);
        Assert.Equal(x + 2f * 5f, fish.transform.position.x, 2);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AWeakShotTakesHpScoresAndRecoloursTheBubble()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        FishBehaviour fish = BubblesScene.NextFish(1);
        BubbleBehaviour bubble = fish.GetComponentInChildren<BubbleBehaviour>();
        BubblesScene.AwaitInLine(fish);
        BubblesScene.Cannon().ammunitionColors[1] = ColorType.Yellow;
        int score = Scoreboard.Score;

        BubblesScene.Fire();
        BulletBehaviour bullet = GameObject.Find("Bullet(Clone)").GetComponent<BulletBehaviour>();
        // Runs at most 60 frames; the loop stops once the bullet is destroyed, because its != null
        // check is false for a destroyed object.
        for (int i = 0; i < 60 && bullet != null; i++) Host.Frame();

        // As laid out, the first fish is green (HP 2); the shot is yellow (1).
        Assert.Equal(ColorType.Green, fish.FishColor);
        Assert.False(bullet);
        Assert.Equal(2 - 1, bubble.HP);
        Assert.Equal(score + 1, Scoreboard.Score);
        Assert.True(Color.yellow == bubble.GetComponent<SpriteRenderer>().color);
        Assert.True(Sound().bubbleHitSound.isPlaying);
        Assert.False(Sound().bubblePopSound.isPlaying);
        // A weak shot leaves gravityScale at 0, so the fish keeps swimming rather than falling.
        Assert.Equal(0f, fish.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AStrongShotScoresOnlyTheHpLeftPopsAndDropsTheFish()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        FishBehaviour fish = BubblesScene.NextFish(1);
        BubbleBehaviour bubble = fish.GetComponentInChildren<BubbleBehaviour>();
        BubblesScene.AwaitInLine(fish);
        BubblesScene.Cannon().ammunitionColors[1] = ColorType.Yellow;
        BubblesScene.Cannon().ammunitionColors[2] = ColorType.Red;
        int score = Scoreboard.Score;

        // Green has HP 2. The yellow shot takes 1. The second shot carries red, which moved from
        // slot 2 to slot 1 after the first. That pops the bubble but scores only the 1 HP left,
        // giving score + 2.
        BubblesScene.Fire();
        Host.Frames(4);
        BubblesScene.Fire();
        for (int i = 0; i < 60 && bubble != null; i++) Host.Frame();

        Assert.False(bubble);
        Assert.Equal(score + 1 + 1, Scoreboard.Score);
        Assert.True(Sound().bubblePopSound.isPlaying);
        float y = fish.transform.position.y;
        Host.Frames(50);
        // After the pop, gravityScale is 1 and the fish falls more than 1 unit in 50 frames (1 s).
        Assert.Equal(1f, fish.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(fish.transform.position.y < y - 1f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheBootCatchesTheDroppedFishForItsColour()
    {
        Start.Scene(BubblesScene.Register, "bubbles");
        FishBehaviour fish = BubblesScene.NextFish(1);
        BubblesScene.AwaitInLine(fish);
        // Fires until the bubble pops, with nothing extra to do per shot, so the fish drops
        // towards the boot.
        BubblesScene.VolleyAt(fish, _ => { });
        int score = Scoreboard.Score;

        BubblesScene.AwaitCatch(fish);

        Assert.False(fish);
        // A caught green fish is destroyed and adds its colour's value to the score.
        Assert.Equal(score + ColorIntMap.ColorToIntValue[ColorType.Green], Scoreboard.Score);
        Assert.True(Sound().fishCaughtSound.isPlaying);
        Assert.Empty(Host.errors);
    }
}
