// The prison game's scene, laid out as its scene file would be, and a scripted play through it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Layout;

/// <summary>
/// Builds the prison game's scene in code and plays it scripted, printing what each step changes.
/// Lay creates the pages, the sound manager, the prisoners from the Prisoners table, the manager,
/// the pistol, the blood effect pools and the buttons, and fills the scripts' fields by name. Play
/// reloads the scene three times; each run passes through OpenToDay2, then clicks buttons from a
/// step table through Run, or through SpendDays. Step compares a State snapshot taken before and
/// after its clicks. State reads manager.Instance, SoundManager.Instance and the pooler, so the
/// scene must be loaded first.
/// </summary>
public static class PrisonScene
{
    /// <summary>The prisoners by id, which is their index in manager.prisoners.</summary>
    public static readonly (Type type, string name, string age, string occupation, string crime)[] Prisoners =
    {
        (typeof(IvanTrivett), "Ivan Trivett", "24", "Factory worker", "Assault"),
        (typeof(CharlesRowse), "Charles Rowse", "31", "Cook", "Robbery"),
        (typeof(GaylordMorrison), "Gaylord Morrison", "52", "Sheriff", "Abuse of office"),
        (typeof(ToddCrawford), "Todd Crawford", "35", "Butcher", "Murder of three women"),
        (typeof(MorrisSchneider), "Morris Schneider", "40", "Factory worker", "Murder"),
        (typeof(HerbertHolt), "Herbert Holt", "61", "Factory owner", "Hiring a hitman"),
        (typeof(JeffreyPearson), "Jeffrey Pearson", "29", "Clerk", "Murder of the Trivetts"),
        (typeof(MartyCrawford), "Marty Crawford", "27", "Mechanic", "Accessory to murder"),
        (typeof(HannibalCox), "Hannibal Cox", "48", "Detective", "Murder"),
    };

    public static void Register()
    {
        Host.AddScene("prison", Lay);
    }

    private static void Lay()
    {
        Add<Camera>(Obj("Main Camera")).tag = "MainCamera";

        GameObject front = Obj("Front Page");
        GameObject intro = Obj("Intro Page");
        GameObject boss = Obj("Boss Page");
        // Only the front, intro and boss pages start active; the game, end and horror pages start
        // off.
        GameObject game = Obj("Game Page", null, false);
        GameObject end = Obj("End Page", null, false);
        GameObject horror = Obj("Horror Page", null, false);

        GameObject managerObject = Obj("Manager");
        GameObject sound = Obj("Sound Manager");
        // Every clip but the looping 60-second bgm lasts 2 seconds or less, which is what Step's
        // two-second wait outlasts.
        Add<SoundManager>(sound,
            ("gunFire", Clip("gun fire", 1f)), ("reload", Clip("reload", 1f)), ("speak", Clip("speak", 2f)),
            ("monsterSpeak", Clip("monster speak", 2f)), ("san", Clip("san", 1.5f)), ("jumpScare", Clip("jump scare", 2f)),
            ("audioSource", Add<AudioSource>(sound, ("playOnAwake", false))),
            ("bgm", Add<AudioSource>(sound, ("playOnAwake", false), ("loop", true), ("clip", Clip("bgm", 60f)))),
            ("horrorSource", Add<AudioSource>(sound, ("playOnAwake", false))));

        // Front page: the three icons animate on start; their clips end by switching them off.
        Animator[] icons = new Animator[3];
        string[] iconNames = { "Icon", "Icon Bullet", "Icon Blood" };
        for (int i = 0; i < 3; i++)
        {
            GameObject icon = Obj(iconNames[i], front);
            icons[i] = Add<Animator>(icon);
            // Each icon gets AniDisable; OpenToDay2 calls its DisableAni in place of the clip's
            // end event.
            Add<AniDisable>(icon);
        }
        // The intro script is made before opening because opening takes it as its introPage.
        intro introScript = Add<intro>(intro, ("mainText", Text("Intro Text", intro)));
        opening openingScript = Add<opening>(front, ("iconAni", icons[0]), ("iconBulletAni", icons[1]), ("iconBloodAni", icons[2]),
            ("frontPage", front), ("introPage", introScript));
        Button("Start Button", front, openingScript.StartButton);
        Button("Intro Next", intro, introScript.GotoGameScene);

        Boss bossScript = Add<Boss>(boss, ("mainText", Text("Boss Text", boss)), ("gamePage", game));
        // The intro needs the boss script, which exists only from here, so that field is set
        // afterwards.
        Set(introScript, "bossPage", bossScript);
        Button("Boss Next", boss, bossScript.KeepTalking);

        // Game page: the profile, the two text boxes, the sanity bar and the prisoners.
        TMP_Text textbox2 = Text("Textbox 2", game);
        prisoner[] prisoners = new prisoner[Prisoners.Length];
        HannibalCox hannibal = null;
        for (int id = 0; id < Prisoners.Length; id++)
        {
            var p = Prisoners[id];
            GameObject o = Obj(p.name, game);
            // AddComponent is called through reflection because the type is known only as a Type
            // from the table; the cast requires every listed type to derive from prisoner.
            prisoner script = (prisoner)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(p.type).Invoke(o, null);
            // The id is the table index, matching each prisoner's place in the array handed to the
            // manager.
            Set(script, "id", id);
            Set(script, "p_name", p.name);
            Set(script, "p_age", p.age);
            Set(script, "p_sex", "M");
            Set(script, "p_occup", p.occupation);
            Set(script, "p_crime", p.crime);
            Set(script, "mainText", textbox2);
            Set(script, "face", Add<SpriteRenderer>(Obj("Face", o)));
            foreach (string mood in new[] { "idle", "angry", "happy", "sad", "annoyed", "surprised", "die" })
                Set(script, mood, new Sprite(p.name + " " + mood));
            if (script is HannibalCox hc)
            {
                hannibal = hc;
                Set(hc, "hair", Add<SpriteRenderer>(Obj("Hair", o)));
                Set(hc, "beard", Add<SpriteRenderer>(Obj("Beard", o)));
                // The Head button's object starts inactive.
                Set(hc, "Head", Add<Button>(Obj("Head", o, false)));
            }
            prisoners[id] = script;
        }
        foreach (prisoner p in prisoners)
            if (p is JeffreyPearson || p is MartyCrawford || p is ToddCrawford) Set(p, "hc", hannibal);

        Image sanityBar = Add<Image>(Obj("Sanity Bar", game));
        // The sanity bar starts empty, at fill 0.
        sanityBar.fillAmount = 0f;
        Add<manager>(managerObject,
            ("sanityBar", sanityBar), ("HorrorPage", horror),
            ("date", Text("Date", game)), ("round", Text("Round", game)), ("prisoners", prisoners),
            ("bossPage", bossScript), ("gamePage", game), ("endPage", end),
            ("p_name", Text("Name", game)), ("p_age", Text("Age", game)), ("p_sex", Text("Sex", game)),
            ("p_occup", Text("Occupation", game)), ("p_crime", Text("Crime", game)),
            ("textbox1", Text("Textbox 1", game)), ("textbox2", textbox2));

        // The pistol with its bullet icons, the pools of its three blood effects (their prefabs
        // inactive, as a pooled prefab is), the dialogue manager and the game page's buttons.
        manager m = managerObject.GetComponent<manager>();
        GameObject gun = Obj("Pistol", game);
        Image[] bullets = new Image[7];
        for (int i = 0; i < bullets.Length; i++) bullets[i] = Add<Image>(Obj("Bullet " + i, gun));
        // Seven bullet icons, matching bulletLeft 7.
        pistol pistolScript = Add<pistol>(gun, ("bulletLeft", 7), ("bullets", bullets), ("animator", Add<Animator>(gun)));
        List<ObjectPoolItem> pools = new List<ObjectPoolItem>();
        for (int i = 0; i < 3; i++)
        {
            GameObject blood = Obj("Blood Effect " + i, null, false);
            Add<bloodEffect>(blood, ("ani", Add<Animator>(blood)));
            // Each blood effect is inactive and registered as a prefab. The pool starts with 3 of
            // each, 9 in all, and may grow.
            pools.Add(new ObjectPoolItem { objectToPool = Host.Prefab(blood), amountToPool = 3, shouldExpand = true });
        }
        Add<ObjectPooler>(Obj("Object Pooler"), ("itemsToPool", pools));
        DialogueManager dialogue = Add<DialogueManager>(Obj("Dialogue Manager"));
        Button("Right", game, m.SwitchPrisonerRight);
        Button("Left", game, m.SwitchPrisonerLeft);
        for (int i = 0; i <= 10; i++)
        {
            // Copying i gives each lambda its own topic; capturing the loop variable would give
            // every button its final value.
            int topic = i;
            Button("Talk " + i, game, () => dialogue.PlayerTalk(topic));
        }
        Button("Ask", game, dialogue.PlayerAsk);
        for (int i = 0; i <= 8; i++)
        {
            int gift = i;
            // Gift 0 to Gift 8, one per prisoner index, each with its own copied value.
            Button("Gift " + i, game, () => m.GiftCurrentPrisoner(gift));
        }
        Button("Shoot", gun, pistolScript.Shoot);
    }

    /// <summary>From the front page through the intro and the boss briefing to day 2.</summary>
    public static void OpenToDay2(Action<string> say)
    {
        // One frame runs before the first click.
        Host.Frame();
        Click("Start Button");
        say("start: icon animation '" + GameObject.Find("Icon").GetComponent<Animator>().stateName + "', sound '"
            + Get<AudioSource>(SoundManager.Instance, "audioSource").clip.name + "'");
        // The opening clip ends: its animation events switch the icons off and go to the intro.
        foreach (string icon in new[] { "Icon", "Icon Bullet", "Icon Blood" })
            GameObject.Find(icon).GetComponent<AniDisable>().DisableAni();
        // Called directly, as the opening clip's end would call it.
        UnityEngine.Object.FindObjectOfType<opening>().GotoIntroScene();
        say("intro: " + Typed(GameObject.Find("Intro Text").GetComponent<TMP_Text>()));
        Click("Intro Next");
        TMP_Text bossText = GameObject.Find("Boss Text").GetComponent<TMP_Text>();
        // Nine boss lines are typed and clicked through, which brings up the game page for day 2.
        for (int line = 0; line < 9; line++)
        {
            say("boss: " + Typed(bossText));
            Click("Boss Next");
        }
    }

    /// <summary>Day 2: switching round both ends, talk, ask, gifts and shots until the turns run out.</summary>
    public static readonly (string button, int times)[] Day2 =
    {
        ("Right", 1), ("Left", 1), ("Left", 1), ("Right", 1), ("Right", 1), ("Ask", 1), ("Talk 1", 1), ("Gift 0", 1),
        ("Gift 5", 1), ("Shoot", 1), ("Right", 1), ("Shoot", 1), ("Right", 1), ("Gift 7", 1), ("Shoot", 1),
        ("Right", 3), ("Gift 4", 1), ("Shoot", 1), ("Right", 1), ("Gift 0", 1), ("Shoot", 1), ("Boss Next", 1),
    };

    /// <summary>Day 3: Marty's death makes Hannibal laugh; the magazine runs empty; the last death ends the game.</summary>
    public static readonly (string button, int times)[] Day3 =
    {
        ("Left", 2), ("Shoot", 1), ("Right", 1), ("Shoot", 1), ("Right", 1), ("Gift 3", 1), ("Shoot", 1),
        ("Right", 4), ("Gift 1", 1), ("Shoot", 1), ("Shoot", 1), ("Right", 1), ("Gift 8", 1), ("Shoot", 1),
    };

    /// <summary>Five executions of prisoners who did not laugh.</summary>
    public static readonly (string button, int times)[] Horror =
    {
        ("Shoot", 1), ("Right", 1), ("Shoot", 1), ("Right", 1), ("Shoot", 1), ("Right", 1), ("Shoot", 1), ("Right", 1), ("Shoot", 1),
    };

    public static void Run((string button, int times)[] steps, Action<string> say)
    {
        // Prints one line per table entry; an entry with times above 1 still gives a single line.
        foreach (var (button, times) in steps) say(Step(button, times));
    }

    /// <summary>Talks until the day ends, then clicks the briefing on to the next day, for the given days.</summary>
    public static void SpendDays(int days, Action<string> say)
    {
        for (int day = 0; day < days; day++)
        {
            // Clicks Talk 0 as many times as the Round text reads, without printing, to use up the
            // day's turns; that text must parse as an integer. The extra Talk 0 then prints the
            // day's end, and Boss Next moves on.
            Step("Talk 0", int.Parse(Find("Round")));
            say(Step("Talk 0"));
            say(Step("Boss Next"));
        }
    }

    /// <summary>
    /// Waits out the last step's sounds, then clicks a button (times over), each time letting the typed
    /// line finish and then ending the blood clip (its event switches the effect off). Returns what
    /// the step changed.
    /// </summary>
    public static string Step(string button, int times = 1)
    {
        // Two seconds outlast every clip but the music, so sounds from the last step no longer
        // show as changes.
        Host.Seconds(2f);
        List<string> before = State(), after = null;
        for (int i = 0; i < times; i++)
        {
            Click(button);
            Typed(Get<TMP_Text>(manager.Instance, "textbox2"));
            after = State();
            // Calling Dead on each active blood effect ends it, as its clip's event would, before
            // the next click.
            foreach (GameObject blood in ObjectPooler.SharedInstance.pooledObjects)
                if (blood.activeSelf) blood.GetComponent<bloodEffect>().Dead();
        }
        // Lines are compared by index with the snapshot before; only changed, non-empty lines are
        // joined, e.g. "Right: profile ..., face ...".
        return button + (times > 1 ? " x" + times : "") + ": " + string.Join(", ", after.Where((line, i) => line != before[i] && line != ""));
    }

    /// <summary>What the pages show and the scripts hold, one labelled line each ("" for nothing).</summary>
    public static List<string> State()
    {
        manager m = manager.Instance;
        SoundManager sound = SoundManager.Instance;
        // Passing true finds the pistol even while the game page is inactive.
        pistol gun = Get<GameObject>(m, "gamePage").GetComponentInChildren<pistol>(true);
        string says = Get<TMP_Text>(m, "textbox2").text;
        List<string> s = new List<string>
        {
            "page " + (Get<GameObject>(m, "gamePage").activeSelf ? "game" : Get<Boss>(m, "bossPage").gameObject.activeSelf ? "boss"
                : Get<GameObject>(m, "endPage").activeSelf ? "end" : Get<GameObject>(m, "HorrorPage").activeSelf ? "horror" : "-"),
            "date " + Get<TMP_Text>(m, "date").text, "turns " + Get<TMP_Text>(m, "round").text, "profile " + Profile(),
            "says '" + (says.Length > 40 ? says.Substring(0, 40) + "..." : says) + "'",
            "sanity " + Get<int>(m, "sanity") + " (bar " + m.sanityBar.fillAmount + ")",
            "bullets " + Get<Image[]>(gun, "bullets").Count(b => b.gameObject.activeSelf), "pistol " + Get<Animator>(gun, "animator").stateName,
        };
        foreach (prisoner p in Get<prisoner[]>(m, "prisoners"))
        {
            s.Add("face " + Get<SpriteRenderer>(p, "face").sprite?.name);
            // Empty strings keep one slot per flag, so positions stay the same between snapshots,
            // and a flag going off becomes "", which Step leaves out.
            s.Add(p.laugh ? p.p_name + " laughs" : "");
            s.Add(p.dead ? p.p_name + " dead" : "");
        }
        foreach (string source in new[] { "audioSource", "horrorSource" })
        {
            AudioSource a = Get<AudioSource>(sound, source);
            s.Add(a.isPlaying ? "sound " + a.clip.name : "");
        }
        s.Add("music " + (Get<AudioSource>(sound, "bgm").isPlaying ? "on" : "off"));
        // One line per pooled object.
        foreach (GameObject blood in ObjectPooler.SharedInstance.pooledObjects)
            s.Add(blood.activeSelf ? "blood effect " + blood.GetComponent<Animator>().stateName : "");
        return s;
    }

    private static void Load()
    {
        Host.Reset();
        Register();
        Host.Load("prison");
    }

    public static void Play()
    {
        // Each of the three runs starts from a fresh load; the later two pass OpenToDay2 a say
        // that prints nothing.
        Load();
        OpenToDay2(Console.WriteLine);
        Console.WriteLine("date " + Find("Date") + ", turns " + Find("Round"));
        Console.WriteLine("profile: " + Profile());
        Run(Day2, Console.WriteLine);
        Run(Day3, Console.WriteLine);

        Console.WriteLine("-- again from day 2: executions of prisoners who did not laugh");
        Load();
        OpenToDay2(_ => { });
        Run(Horror, Console.WriteLine);

        Console.WriteLine("-- again from day 2: days spent talking");
        Load();
        OpenToDay2(_ => { });
        SpendDays(6, Console.WriteLine);
    }

    public static string Find(string textName) { return GameObject.Find(textName).GetComponent<TMP_Text>().text; }

    public static string Profile()
    {
        manager m = manager.Instance;
        // The five profile fields of the manager's text boxes, joined with commas.
        return string.Join(", ", new[] { "p_name", "p_age", "p_sex", "p_occup", "p_crime" }.Select(f => Get<TMP_Text>(m, f).text));
    }
}
