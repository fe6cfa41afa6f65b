/*
 * Plays the prison scene's day-by-day game through the PrisonScene step helpers, and reads the
 * manager's private fields with Get. The facts cover the opening, switching prisoners, talking and
 * asking, gifts, the pistol, sanity and both endings. Apart from the opening fact, every fact
 * starts from Day2, which loads the scene and plays the opening up to day two. The private
 * properties re-read the manager singleton each time they are used, so they always see the live
 * scene. Round counts the turns left, starting at 10 on day two.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;
using static Layout;

public class PrisonTests
{
    [Fact]
    public void OpeningIntroAndBriefingLeadToDayTwo()
    {
        Start.Scene(PrisonScene.Register, "prison");
        PrisonScene.OpenToDay2(_ => { });

        Assert.False(GameObject.Find("Front Page"));
        Assert.False(GameObject.Find("Boss Page"));
        // After the opening, the date, the turn count and the first prisoner's profile fields are
        // checked.
        Assert.Equal("19XX-1-2", PrisonScene.Find("Date"));
        Assert.Equal("10", PrisonScene.Find("Round"));
        Assert.Equal("Ivan Trivett", PrisonScene.Find("Name"));
        Assert.Equal("Factory worker", PrisonScene.Find("Occupation"));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// manager.Instance is read again on every access, so it follows each reload done by
    /// Start.Scene.
    /// </summary>
    private static manager M { get { return manager.Instance; } }
    private static prisoner[] Prisoners { get { return Get<prisoner[]>(M, "prisoners"); } }
    private static string Says { get { return Get<TMP_Text>(M, "textbox2").text; } }
    private static int Sanity { get { return Get<int>(M, "sanity"); } }
    private static AudioSource Sound(string source) { return Get<AudioSource>(SoundManager.Instance, source); }
    /// <summary>
    /// Line looks up a prisoner's dialogue by key and returns its message. The keys used here are 0
    /// for Ask, 1 for the Talk 1 option, 11 for the laugh reply and 12 for the death line.
    /// </summary>
    private static string Line(prisoner p, int key) { return Get<string>(Get<Dictionary<int, Dialogue>>(p, "dialogues")[key], "message"); }
    private static string Face(prisoner p) { return Get<SpriteRenderer>(p, "face").sprite.name; }

    private static void Day2()
    {
        Start.Scene(PrisonScene.Register, "prison");
        PrisonScene.OpenToDay2(_ => { });
    }

    [Fact]
    public void SwitchingWrapsBothWaysAndClearsTheTextBoxes()
    {
        Day2();
        PrisonScene.Step("Talk 7");
        // textbox1 is filled by hand so the test can see that switching clears it as well as the
        // reply box.
        Get<TMP_Text>(M, "textbox1").text = "asked";
        PrisonScene.Step("Left");
        Assert.Equal("Hannibal Cox, 48, M, Detective, Murder", PrisonScene.Profile());
        Assert.Equal("", Says);
        Assert.Equal("", Get<TMP_Text>(M, "textbox1").text);
        // Left from the first prisoner wraps round to Hannibal Cox. Two Rights then wrap past the
        // end to Charles Rowse, whose object is the only one left active.
        PrisonScene.Step("Right", 2);
        Assert.Equal("Charles Rowse, 31, M, Cook, Robbery", PrisonScene.Profile());
        Assert.Equal(new[] { "Charles Rowse" }, Prisoners.Where(p => p.gameObject.activeSelf).Select(p => p.p_name));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TalkSpendsATurnAskDoesNotAndWithNoTurnsLeftTheDayEnds()
    {
        Day2();
        PrisonScene.Step("Left");
        PrisonScene.Step("Talk 1");
        Assert.Equal(Line(M.currentPrisoner, 1), Says);
        Assert.Equal("9", PrisonScene.Find("Round"));
        PrisonScene.Step("Ask");
        Assert.Equal(Line(M.currentPrisoner, 0), Says);
        Assert.Equal("9", PrisonScene.Find("Round"));
        // Nine more talks bring the count to 0 with the game page still open. The next talk ends
        // the day: the game page hides, the Boss Page shows, the round text reads "0" and the
        // reply box is cleared.
        PrisonScene.Step("Talk 0", 9);
        Assert.True(Get<GameObject>(M, "gamePage").activeSelf);
        PrisonScene.Step("Talk 0");
        Assert.False(Get<GameObject>(M, "gamePage").activeSelf);
        Assert.True(GameObject.Find("Boss Page"));
        Assert.Equal("0", Get<TMP_Text>(M, "round").text);
        Assert.Equal("", Says);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void EachPrisonerLaughsOnlyAtHisOwnGift()
    {
        Day2();
        PrisonScene.Step("Gift 0");
        Assert.Equal("It won't make me laugh...", Says);
        Assert.False(Prisoners[0].laugh);
        int[] own = { 3, 5, 6, 7, 1, 8, 4, 0 };
        for (int id = 0; id < own.Length; id++)
        {
            PrisonScene.Step("Gift " + own[id]);
            Assert.Equal(Line(Prisoners[id], 11), Says);
            Assert.True(Prisoners[id].laugh);
            Assert.EndsWith(" happy", Face(Prisoners[id]));
            PrisonScene.Step("Right");
        }
        // No gift makes prisoner 8 laugh. The ten gifts given in this test use up all ten turns.
        PrisonScene.Step("Gift 2");
        Assert.Equal("It won't make me laugh...", Says);
        Assert.False(Prisoners[8].laugh);
        Assert.Equal("0", PrisonScene.Find("Round"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AShotSpendsATurnAndKillsAndAnEmptyMagazineReloads()
    {
        Day2();
        // Gift 3 makes Ivan laugh first, so the shot that follows is not the no-laugh case.
        PrisonScene.Step("Gift 3");
        prisoner ivan = M.currentPrisoner;
        pistol gun = Object.FindObjectOfType<pistol>();
        Click("Shoot");
        Assert.Equal("8", PrisonScene.Find("Round"));
        // One shot leaves six of the seven bullet images active and plays the shoot animation with
        // the "gun fire" clip.
        Assert.Equal(6, Get<Image[]>(gun, "bullets").Count(b => b.gameObject.activeSelf));
        Assert.Equal("shoot", Get<Animator>(gun, "animator").stateName);
        Assert.Equal("gun fire", Sound("audioSource").clip.name);
        // Exactly one pooled object must be active, the blood effect. The pool's object at index 2
        // is checked by name.
        GameObject blood = Assert.Single(ObjectPooler.SharedInstance.pooledObjects, o => o.activeSelf);
        Assert.Equal("blood", blood.GetComponent<Animator>().stateName);
        Assert.Equal("Blood Effect 2(Clone)", ObjectPooler.SharedInstance.GetPooledObject(2).name);
        Assert.True(ivan.dead);
        Assert.Equal(Line(ivan, 12), Says);
        Assert.EndsWith(" die", Face(ivan));
        blood.GetComponent<bloodEffect>().Dead();
        PrisonScene.Step("Shoot", 6);
        Assert.Equal(0, Get<Image[]>(gun, "bullets").Count(b => b.gameObject.activeSelf));
        PrisonScene.Step("Shoot");
        // Count the turns: 10, minus the gift, minus seven live shots, minus one shot on the empty
        // magazine, leaves 1. That last shot reloads all seven bullets and plays the empty
        // animation and the "reload" clip.
        Assert.Equal("1", PrisonScene.Find("Round"));
        Assert.Equal(7, Get<Image[]>(gun, "bullets").Count(b => b.gameObject.activeSelf));
        Assert.Equal("empty", Get<Animator>(gun, "animator").stateName);
        Assert.Equal("reload", Sound("audioSource").clip.name);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AnExecutionWithoutALaughCostsSanityADayGivesOneBackAndFiveIsHorror()
    {
        Day2();
        PrisonScene.Step("Gift 3");
        PrisonScene.Step("Shoot");
        // Ivan laughed, so his execution leaves sanity at 0. The next prisoner did not laugh, so
        // shooting him raises sanity to 1, which fills 0.2 of the bar and plays "san".
        Assert.Equal(0, Sanity);
        PrisonScene.Step("Right");
        PrisonScene.Step("Shoot");
        Assert.Equal(1, Sanity);
        Assert.Equal(0.2f, M.sanityBar.fillAmount, 3);
        Assert.Equal("san", Sound("horrorSource").clip.name);
        // Passing one day brings sanity back to 0.
        PrisonScene.SpendDays(1, _ => { });
        Assert.Equal(0, Sanity);
        Assert.Equal(0f, M.sanityBar.fillAmount);
        PrisonScene.Step("Right", 2);
        // Five executions without a laugh bring sanity to 5. The bar is then full, the Horror Page
        // replaces the game page, the jump scare plays and the background music stops.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(Get<GameObject>(M, "gamePage").activeSelf);
            PrisonScene.Step("Shoot");
            if (i < 4) PrisonScene.Step("Right");
        }
        Assert.Equal(1f, M.sanityBar.fillAmount);
        Assert.True(GameObject.Find("Horror Page"));
        Assert.False(Get<GameObject>(M, "gamePage").activeSelf);
        Assert.Equal("jump scare", Sound("horrorSource").clip.name);
        Assert.True(Sound("horrorSource").isPlaying);
        Assert.False(Sound("bgm").isPlaying);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HannibalLaughsOnceHisThreeAreDeadAndKillingEveryoneEndsTheGame()
    {
        Day2();
        // After the day-two script, prisoners 3 and 6 are dead but Hannibal, index 8, does not
        // laugh yet. The shot two places to the left completes his condition, and he then laughs
        // with a happy face.
        PrisonScene.Run(PrisonScene.Day2, _ => { });
        Assert.True(Prisoners[3].dead && Prisoners[6].dead);
        Assert.False(Prisoners[8].laugh);
        PrisonScene.Step("Left", 2);
        PrisonScene.Step("Shoot");
        Assert.True(Prisoners[8].laugh);
        Assert.EndsWith(" happy", Face(Prisoners[8]));
        // The rest of the day-three script, minus its first two steps, kills everyone left. That
        // ends on the End Page with sanity at 0.
        PrisonScene.Run(PrisonScene.Day3.Skip(2).ToArray(), _ => { });
        Assert.All(Prisoners, p => Assert.True(p.dead));
        Assert.Equal(0, Sanity);
        Assert.True(GameObject.Find("End Page"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheGameEndsAfterDaySeven()
    {
        Day2();
        // Five days bring the date to day seven. One more day ends the game: the End Page shows
        // and the Game Page is gone.
        PrisonScene.SpendDays(5, _ => { });
        Assert.Equal("19XX-1-7", PrisonScene.Find("Date"));
        PrisonScene.SpendDays(1, _ => { });
        Assert.True(GameObject.Find("End Page"));
        Assert.False(GameObject.Find("Game Page"));
        Assert.Empty(Host.errors);
    }
}
