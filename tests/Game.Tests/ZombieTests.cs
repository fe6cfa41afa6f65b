/*
 * Drives the zombie scene through simulated frames, keys and clicks, and checks several
 * behaviours: the enemy's patrol and chase, the player's timed zombie form and its bar, the camera
 * offset, the music hand-off, the pause menu and ground detection. Each test calls Start.Scene,
 * which resets the shared host and loads "zombie". It then moves time forward with Host.Seconds or
 * Host.Frame and checks positions, component flags and UI text. Every test ends by requiring
 * Host.errors to be empty, so any logged error fails it.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Layout;

public class ZombieTests
{
    /// <summary>
    /// Parses bar text with the invariant culture, so a value such as "2.95" reads the same on any
    /// machine locale.
    /// </summary>
    private static float Shown(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    [Fact]
    public void ZombieTurnsAtTheLedgeTheWallAndAfterItsRandomTime()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        // The turns are checked in order: a turn to the right near x -4, a turn to the left near x
        // 3.4, then a turn between 7 and 9 seconds somewhere in the middle. The empty callback
        // does nothing each frame.
        var turns = ZombieScene.Watch(9f, _ => { });

        Assert.True(turns.Count >= 3);
        Assert.Equal(1, turns[0].dir);
        Assert.InRange(turns[0].x, -4f, -3.5f);
        Assert.Equal(-1, turns[1].dir);
        Assert.InRange(turns[1].x, 3.2f, 3.5f);
        Assert.Equal(1, turns[2].dir);
        Assert.InRange(turns[2].time, 7f, 9f);
        Assert.InRange(turns[2].x, -3f, 3f);
        Assert.Equal(0.5f, ZombieScene.Enemy.transform.position.y, 2);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ZombieFacesAndFollowsTheVisiblePlayerAndStopsWithinItsDistance()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        Zombie enemy = ZombieScene.Enemy;
        Host.Seconds(1f);
        Assert.Equal(-1, enemy.getDir());
        // Dropping the player gives the zombie something to see. Two seconds let it close in, and
        // the extra second shows it faces right and holds still, 1 to 3 units from the player.
        ZombieScene.DropToFloor();
        Host.Seconds(2f);
        float x = enemy.transform.position.x;
        Host.Seconds(1f);

        Assert.Equal(1, enemy.getDir());
        Assert.Equal(x, enemy.transform.position.x, 3);
        Assert.InRange(ZombieScene.Player.transform.position.x - x, 1f, 3f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LeftShiftByTheDetectorTurnsThePlayerZombieUntilTheBarRunsOut()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        ZombieScene.DropToFloor();
        Host.Seconds(2f);
        Player player = ZombieScene.Player;
        // This tap comes after DropToFloor and two seconds of settling, which bring the player
        // near the zombie. The same tap far away changes nothing, as
        // LeftShiftAwayFromZombiesChangesNothing shows.
        Host.Tap(KeyCode.LeftShift);
        Assert.True(player.GetComponent<Zombie>().enabled);
        Assert.False(player.enabled);

        Host.Seconds(2f);
        // The bar starts at "5.00", so about 3 left after two seconds means it drains roughly one
        // unit per second.
        Assert.InRange(Shown(ZombieScene.BarText), 2.9f, 3f);
        Assert.InRange(ZombieScene.BarWidth, 70f, 72f);
        Host.Seconds(3f);
        Assert.False(player.GetComponent<Zombie>().enabled);
        Assert.True(player.enabled);
        // Five more seconds after the form ends still leave no charge, so the next tap is ignored.
        // Six seconds later the bar has refilled to about 1, which is enough for the following tap
        // to work.
        Host.Seconds(5f);
        Assert.False(ZombieScene.Bar.existeCarga());
        Host.Tap(KeyCode.LeftShift);
        Assert.False(player.GetComponent<Zombie>().enabled);
        Assert.True(player.enabled);
        Host.Seconds(6f);
        Assert.InRange(Shown(ZombieScene.BarText), 1f, 1.2f);
        Assert.True(ZombieScene.Bar.existeCarga());
        Host.Tap(KeyCode.LeftShift);
        Assert.True(player.GetComponent<Zombie>().enabled);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LeftShiftAwayFromZombiesChangesNothing()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        Host.Tap(KeyCode.LeftShift);
        Host.Seconds(1f);

        Assert.False(ZombieScene.Player.GetComponent<Zombie>().enabled);
        Assert.True(ZombieScene.Player.enabled);
        Assert.Equal("5.00", ZombieScene.BarText);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CameraKeepsItsOffsetToThePlayer()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        ZombieScene.DropToFloor();

        Vector3 offset = GameObject.Find("Main Camera").transform.position - ZombieScene.Player.transform.position;
        // The camera stays 1 unit up and 10 units back from the player, even after the drop takes
        // the player below y 1.
        Assert.Equal(new Vector3(0f, 1f, -10f), offset);
        Assert.True(ZombieScene.Player.transform.position.y < 1f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MusicPlaysItsIntroThenTheLoop()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        AudioSource music = GameObject.Find("Musica").GetComponent<AudioSource>();
        Host.Seconds(1.9f);
        // The intro is still playing at 1.9 seconds, and 0.1 seconds later the source has switched
        // to the looping clip.
        Assert.Equal("intro", music.clip.name);
        Host.Seconds(0.1f);

        Assert.Equal("loop", music.clip.name);
        Assert.True(music.loop);
        Assert.True(music.isPlaying);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void EscapePausesAndReanudarResumes()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        AudioSource music = GameObject.Find("Musica").GetComponent<AudioSource>();
        Host.Tap(KeyCode.Escape);
        // The position taken right after pausing must match the one a second later, because a time
        // scale of 0 freezes movement.
        Vector3 zombieAt = ZombieScene.Enemy.transform.position;
        Host.Seconds(1f);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(zombieAt, ZombieScene.Enemy.transform.position);
        Assert.True(GameObject.Find("Menu Pausa"));
        Assert.False(music.isPlaying);
        Assert.True(Cursor.visible);
        Click("Reanudar");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameObject.Find("Menu Pausa"));
        Assert.True(music.isPlaying);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MenuButtonsHighlightOpenAndClosePanelsRestartAndQuit()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        Player first = ZombieScene.Player;
        Host.Tap(KeyCode.Escape);

        // Hover returns an object named "boton high" while the pointer is over the button and
        // "boton" once it leaves.
        Assert.Equal("boton high", ZombieScene.Hover("Opciones", true).name);
        Assert.Equal("boton", ZombieScene.Hover("Opciones", false).name);
        Click("Opciones");
        Assert.True(GameObject.Find("Panel Opciones"));
        Click("Volver");
        Assert.False(GameObject.Find("Panel Opciones"));
        // Salir only sets Host.quitRequested, so Reiniciar can still be clicked. Restarting
        // destroys the old player, so first tests false, and places the new player at (6, 3.5).
        Click("Salir");
        Assert.True(Host.quitRequested);
        Click("Reiniciar");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(first);
        Assert.Equal(new Vector3(6f, 3.5f, 0f), ZombieScene.Player.transform.position);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void GroundCheckIsGroundedOnThePlatformNotInTheAir()
    {
        Start.Scene(ZombieScene.Register, "zombie");
        GroundCheck check = GameObject.Find("GroundCheck").GetComponent<GroundCheck>();
        // A small trigger box at (6, 2.8) gives the ground check something to touch, and two
        // frames confirm the grounded state holds.
        GameObject grass = Obj("Grass", new Vector2(6f, 2.8f));
        Add<BoxCollider2D>(grass, ("isTrigger", true), ("size", new Vector2(0.4f, 0.3f)));
        Host.Frame();
        Assert.True(check.isGrounded);
        Host.Frame();
        Assert.True(check.isGrounded);

        Host.Hold(KeyCode.A);
        while (ZombieScene.Player.transform.position.x > 3.5f) Host.Frame();
        Host.Release(KeyCode.A);
        Host.Seconds(0.2f);
        Assert.False(check.isGrounded);
        Host.Seconds(1f);
        Assert.True(check.isGrounded);
        Assert.Empty(Host.errors);
    }
}
