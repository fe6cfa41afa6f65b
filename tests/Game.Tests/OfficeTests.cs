/*
 * Checks the office scene's interactive pieces, plus the menu and credits scenes, by driving the
 * UI with Click, Host.Seconds and the OfficeScene helpers. Each fact reloads its scene with
 * Start.Scene first. Timed facts advance time in chunks and assert between chunks, so both the
 * in-progress and the final state are checked. Most facts finish by requiring Host.errors to be
 * empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Layout;

public class OfficeTests
{
    [Fact]
    public void AccessibilityKindOfShowsTheVideoAndMovesItToTheDestination()
    {
        Start.Scene(OfficeScene.Register, "office");
        // Of the three answers, only "Kind Of" brings up the video player. After the other two and
        // a second of play, there is no player and the Accessibility Manager is still at x 0.
        Click("Not Really");
        Click("Very Much So");
        Host.Seconds(1);
        Assert.Null(GameObject.Find("Video Player"));
        Assert.Equal(0f, OfficeScene.Position("Accessibility Manager").x);

        Click("Kind Of");
        Assert.NotNull(GameObject.Find("Video Player"));
        Host.Seconds(3);
        // After 3 s the player is partway to x 8. After 6 s it has reached x 8, to three decimal
        // places.
        Assert.InRange(OfficeScene.Position("Video Player").x, 1f, 7.9f);
        Host.Seconds(3);
        Assert.Equal(8f, OfficeScene.Position("Video Player").x, 3);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CoinFlipJumpsPlaysItsClipAndLands()
    {
        Start.Scene(OfficeScene.Register, "office");
        Click("Flip Coin");
        GameObject coin = GameObject.Find("Coin");
        Assert.NotNull(coin);
        // The click alone must record exactly one clip, "coin flip".
        Assert.Equal(new[] { "coin flip" }, OfficeScene.Sounds());
        Host.Seconds(1);
        // One second in, the coin is above y 1 and "landed" is still false. By 2.5 s it rests at y
        // -3 with "landed" set.
        Assert.True(coin.transform.position.y > 1f);
        Assert.False(coin.GetComponent<Animator>().GetBool("landed"));
        Host.Seconds(1.5f);
        Assert.Equal(-3f, coin.transform.position.y, 2);
        Assert.True(coin.GetComponent<Animator>().GetBool("landed"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WaterCoolerAnswersReachTheDeathGuysActivity()
    {
        Start.Scene(OfficeScene.Register, "office");
        // Only the absence of errors is checked: both answers must reach their handler without
        // throwing.
        Click("Yes");
        Click("No");
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SpotTheDifferenceHidesOnlyItsPanel()
    {
        Start.Scene(OfficeScene.Register, "office");
        // The Done click hides its own panel, while the Spot The Difference object stays in the
        // scene.
        Click("Spot Done");
        Assert.Null(GameObject.Find("Spot Panel"));
        Assert.NotNull(GameObject.Find("Spot The Difference"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FireEmployeePlaysItsClipFourSecondsLater()
    {
        Start.Scene(OfficeScene.Register, "office");
        Click("Fire");
        // The clip is due at 4 s. At 3.9 s nothing has played, and 0.1 s later exactly "fired"
        // has.
        Host.Seconds(3.9f);
        Assert.Empty(OfficeScene.Sounds());
        Host.Seconds(0.1f);
        Assert.Equal(new[] { "fired" }, OfficeScene.Sounds());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void DrawingShowsCanvasAndClearsLinesOnDoneAndOnEnd()
    {
        Start.Scene(OfficeScene.Register, "office");
        // The loop runs twice so the drawing is closed once with the Done button and once by
        // ending drawing mode directly. Both paths must remove the line, the canvas and the
        // generator. Ending drawing mode again at the bottom makes the next pass start from off.
        foreach (bool byButton in new[] { true, false })
        {
            OfficeScene.Drawing(true);
            Assert.NotNull(GameObject.Find("Drawing Canvas"));
            Assert.NotNull(GameObject.Find("Line Generator"));
            // Three screen points give three line positions. The third point, (900, 600), must map
            // to (1, 1, 0) in world space.
            OfficeScene.Draw(new Vector2(800, 500), new Vector2(900, 500), new Vector2(900, 600));
            LineRenderer line = Object.FindObjectOfType<LineRenderer>();
            Assert.Equal(3, line.positionCount);
            Assert.Equal(new Vector3(1, 1, 0), line.GetPosition(2));

            if (byButton) Click("Drawing Done");
            else { OfficeScene.Drawing(false); Host.Frame(); }
            Assert.Null(GameObject.Find("Line"));
            Assert.Null(GameObject.Find("Drawing Canvas"));
            Assert.Null(GameObject.Find("Line Generator"));
            OfficeScene.Drawing(false);
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TestScriptMovesItsObjectTo20And20InFiveSeconds()
    {
        Start.Scene(OfficeScene.Register, "office");
        Host.Seconds(2.5f);
        // Halfway through the five seconds, x lies between 1 and 19. At five seconds the object is
        // exactly at (20, 20, 0).
        Assert.InRange(OfficeScene.Position("Test Object").x, 1f, 19f);
        Host.Seconds(2.5f);
        Assert.Equal(new Vector3(20, 20, 0), OfficeScene.Position("Test Object"));
    }

    [Fact]
    public void TypingPlaysOneOfTheThreeTypingClipsAtRandom()
    {
        Start.Scene(OfficeScene.Register, "office");
        // Thirteen letters must give thirteen sounds, one per key, and all three typing clips must
        // appear among them.
        OfficeScene.Type("thequickbrown");
        string[] sounds = OfficeScene.Sounds();
        Assert.Equal(13, sounds.Length);
        Assert.Equal(new[] { "typing 1", "typing 2", "typing 3" }, sounds.Distinct().OrderBy(s => s));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MainMenuStartLoadsTheOfficeAndExitQuits()
    {
        Start.Scene(OfficeScene.Register, "menu");
        // Exit only requests a quit, so the menu still responds afterwards. Start then makes
        // "office" the active scene and removes the Main Menu object.
        Click("Exit Button");
        Assert.True(Host.quitRequested);
        Click("Start Button");
        Assert.Equal("office", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Main Menu"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CreditsMainMenuLoadsTheMenuAndExitQuits()
    {
        // Credits mirror the menu: Exit requests a quit, and Main Menu Button makes "menu" the
        // active scene, which contains the Main Menu object.
        Start.Scene(OfficeScene.Register, "credits");
        Click("Exit Button");
        Assert.True(Host.quitRequested);
        Click("Main Menu Button");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Main Menu"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void StartNoiseClicksOnStartAndOutlivesTheLoad()
    {
        Start.Scene(OfficeScene.Register, "menu");
        // Start Noise must still exist after "office" loads. Its AudioSource must hold exactly one
        // one-shot, named "click".
        Click("Start Button");
        Assert.Equal("office", SceneManager.GetActiveScene().name);
        GameObject noise = GameObject.Find("Start Noise");
        Assert.NotNull(noise);
        Assert.Equal("click", Assert.Single(noise.GetComponent<AudioSource>().oneShots).name);
        Assert.Empty(Host.errors);
    }
}
