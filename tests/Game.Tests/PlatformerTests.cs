/*
 * Drives the platformer scene with keyboard holds, taps and frame steps, checking player movement,
 * the goomba enemy and its AI probes, the crusher and laser hazards, the gun, moving platforms,
 * the teleporter and the level exit screen. The PlatformerScene helpers are imported statically.
 * Where a condition must come true, the boolean returned by Until is asserted; where Until only
 * waits for a state, its result is ignored. Stops reduces per-frame position samples to a
 * platform's resting points, and Seconds parses the on-screen clock text. Every fact reloads the
 * scene with Start.Scene and ends by requiring Host.errors to be empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Layout;
using static PlatformerScene;

public class PlatformerTests
{
    [Fact]
    public void PlayerRunsJumpsFromFootingFacesAndStandsStill()
    {
        Start.Scene(Register, "platformer");
        Host.Hold(KeyCode.A);
        // Holding A for 20 frames moves the player left of x -1 and turns it to face left. After
        // release, the player must stop within 30.
        Host.Frames(20);
        Host.Release(KeyCode.A);
        Assert.True(Hero.transform.position.x < -1f);
        Assert.Equal(Vector2.left, Hero.facingDirection);
        Assert.True(Until(() => Hero.GetXVelocity() == 0f, 30));

        // The value Push gives for five frames of D in the air must be half the value it gives on
        // the ground.
        float ground = Push(KeyCode.D, 5);
        Until(() => Hero.GetXVelocity() == 0f, 30);
        Host.Tap(KeyCode.Space);
        float air = Push(KeyCode.D, 5);
        Assert.Equal(Vector2.right, Hero.facingDirection);
        Assert.Equal(ground / 2, air, 3);
        float rise = Hero.GetYVelocity();
        // A second Space while rising lowers the vertical velocity. The jump still peaks between 3
        // and 3.3, and the player has footing again afterwards.
        Host.Tap(KeyCode.Space);
        Assert.True(Hero.GetYVelocity() < rise);
        Assert.InRange(Peak(Hero, 100), 3f, 3.3f);
        Assert.True(Hero.hasFooting);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LeftShiftWhileRunningLogsNoErrorAndThePlayerStillMoves()
    {
        Start.Scene(Register, "platformer");
        Host.Hold(KeyCode.D);
        Host.Frames(5);
        float speed = Hero.GetXVelocity();
        // A LeftShift tap during the run must raise the x velocity above its value before the tap.
        Host.Tap(KeyCode.LeftShift);
        Assert.True(Hero.GetXVelocity() > speed);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TouchedByTheGoombaThePlayerDissolvesAndRespawns()
    {
        Start.Scene(Register, "platformer");
        // Running right until footing is lost brings the player onto the goomba. The player must
        // die within 0.9 of it on x, with the death particles playing.
        Hold(KeyCode.D, () => !Hero.hasFooting);
        Assert.True(Until(() => !Hero.alive));
        Assert.True(Mathf.Abs(Goomba.transform.position.x - Hero.transform.position.x) < 0.9f);
        Assert.True(Hero.GetComponentInChildren<ParticleSystem>().isPlaying);
        Material look = Hero.GetComponent<SpriteRenderer>().material;
        Host.Seconds(0.5f);
        // Half a second into the death, _Dissolve is near 0.5. After respawn it is back at 1 and
        // the player is at the origin.
        Assert.InRange(look.GetFloat("_Dissolve"), 0.4f, 0.6f);

        Assert.True(Until(() => Hero.alive, 100));
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Assert.Equal(1f, look.GetFloat("_Dissolve"));
        Host.Hold(KeyCode.D);
        Host.Seconds(0.5f);
        // Until the body is simulated again, holding D leaves the player at the origin. Once it is
        // simulated, five frames of D give an x speed between 1 and 5.5.
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Until(() => Hero.GetComponent<Rigidbody2D>().simulated);
        Host.Frames(5);
        Host.Release(KeyCode.D);
        Assert.InRange(Hero.GetXVelocity(), 1f, 5.5f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheCrusherSquashesAndTheLaserRayKills()
    {
        Start.Scene(Register, "platformer");
        // The first pass runs into the crusher. At death, the crusher's y minus 0.25 must be about
        // one unit above the player's y.
        ToSecondArea();
        RunTo(52f);
        Assert.True(Until(() => !Hero.alive));
        Assert.InRange(At("Crusher").y - 0.25f - Hero.transform.position.y, 0.99f, 1.02f);
        Respawn(Hero);

        ToSecondArea();
        PassCrusher();
        Assert.True(Hero.alive);
        // Waiting for the laser to switch off and then on again starts the walk back at the start
        // of an on phase. Holding A therefore ends in death by the beam, whose end then stops at
        // (46, 1).
        Until(() => !LaserOn);
        Until(() => LaserOn);
        Hold(KeyCode.A, () => !Hero.alive);
        Assert.True(Beam.GetPosition(1) == new Vector3(46, 1));
        Respawn(Hero);
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void GoombaTurnsAtWallsAndTheAIProbesWork()
    {
        Start.Scene(Register, "platformer");
        AI_CharacterController2D goomba = Goomba;
        RunTo(4f);
        // The goomba turns left past x 13, where PlayerLineOfSightCheck(45) sees the player. It
        // then turns right again before x 7, where the check fails.
        Until(() => goomba.facingDirection == Vector2.right);
        Assert.True(Until(() => goomba.facingDirection == Vector2.left));
        Assert.True(goomba.transform.position.x > 13f);
        Assert.True(goomba.PlayerLineOfSightCheck(45));
        Assert.True(Until(() => goomba.facingDirection == Vector2.right));
        Assert.True(goomba.transform.position.x < 7f);
        Assert.False(goomba.PlayerLineOfSightCheck(45));
        Assert.True(goomba.HasGroundInFront());
        // The ground ahead is flat, so the obstacle height in front is 0, while the height behind
        // is 1.
        Assert.Equal(0, goomba.FrontObstacleHeight());
        Assert.Equal(1, HeightBehind(goomba));

        // TimeSwitch(0) clears switch 0, which must still be clear at 0.2 s and set again by 0.3
        // s.
        goomba.TimeSwitch(0);
        Assert.False(goomba.timedSwitches[0]);
        Host.Seconds(0.2f);
        Assert.False(goomba.timedSwitches[0]);
        Host.Seconds(0.1f);
        Assert.True(goomba.timedSwitches[0]);

        float floor = goomba.transform.position.y;
        // The jump must peak 0.5 above the floor, to one decimal place. Mid-air, no ground is
        // found in front.
        goomba.JumpSpecificHeight(1, 0.5f, 0.3f);
        Assert.Equal(0.5f, Peak(goomba, 15) - floor, 1);
        Assert.False(goomba.HasGroundInFront());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void GunFiresAimedAtItsRateBulletsGoOnFirstCollisionAndTheKillBoxRemoves()
    {
        Start.Scene(Register, "platformer");
        AI_CharacterController2D goomba = Goomba;
        RunTo(4f);
        Until(() => goomba.hasFooting && goomba.transform.position.x > 9);
        Vector3 target = goomba.transform.position + new Vector3(0, 0.5f);
        // Starting the gun at 30 degrees makes PointAt actually re-aim it. The shot must spawn at
        // Barrel End and travel at speed 10 along the line from Barrel to the target.
        PlatformerScene.Gun.transform.rotation = Quaternion.Euler(0, 0, 30);
        PlatformerScene.Gun.PointAt(target);
        Vector3 barrelEnd = GameObject.Find("Barrel End").transform.position;
        Rigidbody2D shot = Fire();
        Assert.Equal(barrelEnd, shot.transform.position);
        Assert.Equal(10f, shot.velocity.magnitude, 3);
        Assert.True(Vector2.Angle(shot.velocity, target - At("Barrel")) < 0.1f);
        Host.Seconds(0.4f);
        // Firing again 0.4 s later gives no bullet, so the gun's fire interval is longer than 0.4
        // s.
        Assert.Null(Fire());

        // The bullet is destroyed on its first hit, which kills the goomba. Respawn then leaves no
        // goomba at all.
        Assert.True(Until(() => shot == null, 100));
        Assert.False(goomba.alive);
        Respawn(goomba);
        Assert.Null(Goomba);

        // Turned by 180 degrees, the gun fires along -x at speed 10. The bullet's last position
        // before removal, between -11.6 and -11.2, is where the kill box takes it.
        PlatformerScene.Gun.RotateByAngle(180);
        shot = Fire();
        Assert.NotNull(shot);
        Assert.True(shot.velocity == new Vector2(-10, 0));
        float last = 0;
        Assert.True(Until(() => { if (shot != null) last = shot.transform.position.x; return shot == null; }));
        Assert.InRange(last, -11.6f, -11.2f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LaserSwitchesTeleporterSendsOncePlatformsFollowTheirPaths()
    {
        Start.Scene(Register, "platformer");
        // The laser cycles on and off: on at 0.5 s with its beam ending at (46, 0), off at 1.5 s,
        // and on again at 2.5 s.
        Host.Seconds(0.5f);
        Assert.True(LaserOn);
        Assert.True(Beam.GetPosition(1) == new Vector3(46, 0));
        Host.Seconds(1f);
        Assert.False(LaserOn);
        Host.Seconds(1f);
        Assert.True(LaserOn);

        // After the teleport, the player is still between x 52 and 56 a second later, so it was
        // sent only once.
        ToSecondArea();
        Host.Seconds(1f);
        Assert.InRange(Hero.transform.position.x, 52f, 56f);

        // The scene is reloaded so both platforms start their paths from the beginning. The 350
        // frames sampled here cover seven seconds at 50 frames a second.
        Start.Scene(Register, "platformer");
        List<Vector2> crusher = new List<Vector2>(), lift = new List<Vector2>();
        for (int i = 0; i < 350; i++)
        {
            crusher.Add(At("Crusher"));
            lift.Add(At("Lift"));
            Host.Frame();
        }
        // The crusher rests up, then down, then up again. The lift rests at three points and then
        // returns to its start.
        Assert.Equal(new[] { new Vector2(51, 3.5f), new Vector2(51, 0.9f), new Vector2(51, 3.5f) }, Stops(crusher));
        Assert.Equal(new[] { new Vector2(41, 2), new Vector2(43, 2), new Vector2(42, 3.5f), new Vector2(41, 2) }, Stops(lift));
        Assert.Empty(Host.errors);
    }

    /// <summary>The places a platform stayed at for a second (50 frames), in order.</summary>
    private static List<Vector2> Stops(List<Vector2> track)
    {
        // run counts consecutive equal samples. A stop is added only on the 50th frame of a run,
        // so a longer rest is counted once and a shorter one not at all. Example: 60 frames at A,
        // 10 at B and 50 at C give [A, C].
        List<Vector2> stops = new List<Vector2>();
        for (int i = 0, run = 1; i < track.Count; i++, run++)
        {
            if (i > 0 && track[i] != track[i - 1]) run = 1;
            if (run == 50) stops.Add(track[i]);
        }
        return stops;
    }

    /// <summary>
    /// Parses "mm:ss.ff" text into seconds; for example, "01:02.50" gives 62.5.
    /// </summary>
    private static float Seconds(string text) { return (float)System.TimeSpan.ParseExact(Find(text), @"mm\:ss\.ff", null).TotalSeconds; }

    [Fact]
    public void LevelExitPausesAndShowsTheTimeRestartReloads()
    {
        Start.Scene(Register, "platformer");
        // At the exit, timeScale is 0, input is off and the Level Complete Screen shows. Its Time
        // must match Time.time within 0.06.
        ToExit();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Player.inputEnabled);
        Assert.True(GameObject.Find("Level Complete Screen"));
        Assert.InRange(Time.time - Seconds("Time"), 0f, 0.06f);
        Vector3 at = Hero.transform.position;
        string shown = Find("Timer");
        // While paused, holding A for a second changes neither the player's position nor the timer
        // text.
        Host.Hold(KeyCode.A);
        Host.Seconds(1f);
        Assert.Equal(at, Hero.transform.position);
        Assert.Equal(shown, Find("Timer"));

        // Restart sets timeScale back to 1, hides the screen, returns the player to the origin and
        // restores the goomba.
        Click("Restart Button");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameObject.Find("Level Complete Screen"));
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Assert.NotNull(Goomba);
        Host.Release(KeyCode.A);
        float restart = Time.time;
        // After 3050 frames, the timer must match the time since the restart within 0.06, so the
        // clock was reset by the restart.
        Host.Frames(3050);
        Assert.InRange(Time.time - restart - Seconds("Timer"), 0f, 0.06f);
        Assert.Empty(Host.errors);
    }
}
